/*
 * Each frame slides this sprite with SmoothDamp toward rightPosition when the joystick's last
 * input points left, and toward leftPosition otherwise. It also picks an arrow sprite for that
 * input and copies the player's sorting order.
 */
using UnityEngine;

public class Yahweh : MonoBehaviour
{

    /// <summary>
    /// Needs four sprites: 0 up, 1 down, 2 sideways while x is negative, and 3 sideways otherwise.
    /// </summary>
    public Sprite[] arrow;
    public Transform leftPosition;
    public Transform rightPosition;
    public float smoothTime;
    public float maxSpeed;
    // Kept between frames, so SmoothDamp carries its speed over.
    Vector2 velocity;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (JoyStickSetting.instance.lastVector.x < 0)
        {
            transform.position = Vector2.SmoothDamp(transform.position, rightPosition.position, ref velocity, smoothTime, maxSpeed);

            // The larger axis wins, and equal magnitudes count as vertical. For example, input
            // (-0.8, 0.3) heads for rightPosition and shows arrow[2].
            if (Mathf.Abs(JoyStickSetting.instance.lastVector.y) < Mathf.Abs(JoyStickSetting.instance.lastVector.x))
            {
                GetComponent<SpriteRenderer>().sprite = arrow[2];
            }

            else
            {
                if (JoyStickSetting.instance.lastVector.y > 0)
                {
                    GetComponent<SpriteRenderer>().sprite = arrow[0];
                }

                else if(JoyStickSetting.instance.lastVector.y < 0)
                {
                    GetComponent<SpriteRenderer>().sprite = arrow[1];
                }
            }
        }

        else if (JoyStickSetting.instance.lastVector.x >= 0)
        {
            transform.position = Vector2.SmoothDamp(transform.position, leftPosition.position, ref velocity, smoothTime, maxSpeed);

            // A zero input lands here and leaves the sprite unchanged.
            if(Mathf.Abs(JoyStickSetting.instance.lastVector.y) < Mathf.Abs(JoyStickSetting.instance.lastVector.x))
            {
                GetComponent<SpriteRenderer>().sprite = arrow[3];
            }

            else
            {
                if(JoyStickSetting.instance.lastVector.y >0)
                {
                    GetComponent<SpriteRenderer>().sprite = arrow[0];
                }

                else if (JoyStickSetting.instance.lastVector.y < 0)
                {
                    GetComponent<SpriteRenderer>().sprite = arrow[1];
                }
            }
        }

        // Matching the player's order keeps this sprite drawn at the same depth as the player.
        GetComponent<SpriteRenderer>().sortingOrder = JoyStickSetting.instance.playerTrans.GetComponent<SpriteRenderer>().sortingOrder;
    }
}
