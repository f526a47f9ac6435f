/*
 * Spins the object at a random speed. It fades out while the linked box has a nonzero color and
 * fades back in when the color returns to 0; isDead makes each fade start once per change.
 */
using DG.Tweening;
using UnityEngine;

public class Circle : MonoBehaviour
{
    private Transform myTrans;
    public BoxOb myBox;
    public float rotateSpeedMin;
    public float rotateSpeedMax;
    private float rotateSpeed;
    private bool isDead;

    // Use this for initialization
    void Start()
    {
        // Draws repeat until the speed is at least 20 either way; the max check keeps the loop
        // from running forever, leaving speed 0 when the max is 20 or less.
        while (Mathf.Abs(rotateSpeed) < 20 && rotateSpeedMax > 20)
        {
            rotateSpeed = UnityEngine.Random.Range(rotateSpeedMin, rotateSpeedMax);
        }
        myTrans = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        myTrans.eulerAngles += new Vector3(0, 0, rotateSpeed * Time.deltaTime);

        if (myBox.myBox.color != 0 && !isDead)
        {
            isDead = true;
            GetComponent<SpriteRenderer>().DOFade(0, 1);
        }
        else if (myBox.myBox.color == 0 && isDead)
        {
            isDead = false;
            GetComponent<SpriteRenderer>().DOFade(1, 1);
        }
    }
}
