/*
 * Animates this object's scale and position toward a target, returning to a default pose first on
 * every run but the first. Start aims at the first target. Later mouse releases set a new target
 * and restart the animation, and each restart stops the run in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OverlayMove : MonoBehaviour
{
    public float moveSpeed;
    private Transform myTrans;
    private Vector3 defaultScale;
    private Vector3 defaultPos;
    private Vector3 endScale;
    private Vector3 endPosition;

    /// <summary>
    /// Counts mouse releases: the first sets no target, the second and third pick the next two, and
    /// any after that change nothing.
    /// </summary>
    private int ClickCount;

    // Use this for initialization
    void Start()
    {
        defaultScale = new Vector3(33, 33);
        defaultPos = new Vector3(50, -2);

        myTrans = GetComponent<Transform>();
        SetValue(9.5f, 9.5f, 57.5f, 4);
        StartCoroutine("SetScale");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            switch (ClickCount)
            {
                case 1:
                    PlaySetScale(10, 10, 42, 4);
                    break;
                case 2:
                    PlaySetScale(7.5f, 7.5f, 49.5f, 4.75f);
                    break;
            }
            ClickCount++;
        }
    }

    IEnumerator SetScale()
    {
        // Each step is a sixtieth of the starting gap times moveSpeed, one step per frame, so with
        // moveSpeed 1 each leg takes 60 frames and with 2 it takes 30.
        float scaleDis = Vector2.Distance(myTrans.localScale, defaultScale);
        float posDis = Vector2.Distance(myTrans.position, defaultPos);

        // The first run, from Start, goes straight to the target; later runs pass through the
        // default pose.
        if (ClickCount != 0)
        {
            while (myTrans.localScale != defaultScale || myTrans.position != defaultPos)
            {
                myTrans.localScale = Vector3.MoveTowards(myTrans.localScale, defaultScale, scaleDis / 60 * moveSpeed);
                // Vector2.MoveTowards drops z, so the position's z becomes 0 on each step.
                myTrans.position = Vector2.MoveTowards(myTrans.position, defaultPos, posDis / 60 * moveSpeed);
                yield return new WaitForEndOfFrame();
            }
        }

        scaleDis = Vector2.Distance(myTrans.localScale, endScale);
        posDis = Vector2.Distance(myTrans.position, endPosition);
        while (myTrans.localScale != endScale || myTrans.position != endPosition)
        {
            myTrans.localScale = Vector3.MoveTowards(myTrans.localScale, endScale, scaleDis / 60 * moveSpeed);
            myTrans.position = Vector2.MoveTowards(myTrans.position, endPosition, posDis / 60 * moveSpeed);
            yield return new WaitForEndOfFrame();
        }
    }

    void SetValue(float scaleX, float scaleY, float posX, float posY)
    {
        endScale = new Vector3(scaleX, scaleY);
        endPosition = new Vector3(posX, posY);
    }

    void PlaySetScale(float scaleX, float scaleY, float posX, float posY)
    {
        SetValue(scaleX, scaleY, posX, posY);
        // Both calls use the name string, since a coroutine started by name can only be stopped by
        // name.
        StopCoroutine("SetScale");
        StartCoroutine("SetScale");
    }
}
