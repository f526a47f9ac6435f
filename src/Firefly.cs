/*
 * Makes a firefly pulse by repeatedly shrinking and dimming its sprite, then restoring it, and
 * runs a second loop that picks a random value at a fixed interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Firefly : MonoBehaviour
{
    Rigidbody2D myRb;

    public float moveSpeed;
    public float moveInterval;
    public float MoveDelayTime;

    float xMove, yMove;

    public float speedRangeMin;
    public float speedRangeMax;

    public float delayTime;

    Vector2 defaultScale;


    private void Start()
    {
        defaultScale = transform.localScale;
        // Both coroutines loop forever and are started by name, so they run until the object is
        // disabled or destroyed.
        StartCoroutine("ActionFirefly");
        StartCoroutine("MoveAI");
    }


    IEnumerator ActionFirefly()
    {
        while (true)
        {
            // Each tween lasts two seconds regardless of delayTime, so a delayTime under two
            // starts the next tween before the previous one ends.
            transform.DOScale(defaultScale / 2, 2f);
            transform.GetComponent<SpriteRenderer>().DOFade(0.5f, 2f);

            yield return new WaitForSeconds(delayTime);

            transform.DOScale(defaultScale, 2f);
            transform.GetComponent<SpriteRenderer>().DOFade(1, 2f);

            yield return new WaitForSeconds(delayTime);
        }
    }

    IEnumerator MoveAI()
    {
        int randomPath = 0;

        while (true)
        {
            // The integer overload excludes the upper bound, so this yields 1 or 2.
            randomPath = Random.Range(1, 3);


            yield return new WaitForSeconds(MoveDelayTime);

        }
    }
}
