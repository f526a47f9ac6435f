/*
 * Spins an object with the left mouse button. Horizontal drags turn it about the world up axis and
 * vertical drags about the left axis, at one degree per ten pixels of pointer movement. Down
 * records the start pointer, and each Moved rotates by the change since the last frame.
 */
using UnityEngine;

public class RotateEarth : MonoBehaviour
{

    Transform myTrans;

    Vector2 lastPointerPos;
    Vector2 pointerPos;

    Vector3 first_position;
    Quaternion first_rotation;


    void Start()
    {
        myTrans = GetComponent<Transform>();

        lastPointerPos = pointerPos = Vector2.zero;

        first_position = myTrans.position;
        first_rotation = myTrans.rotation;
    }

    void Update()
    {
        // On the press frame only Down runs, so the first Moved measures from the pressed position
        // instead of the stale one.
        if (Input.GetMouseButtonDown(0))
        {
            Down();
        }
        else if (Input.GetMouseButton(0))
        {
            Moved(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Up();
        }
    }

    private void Down()
    {
        first_position = myTrans.position;
        first_rotation = myTrans.rotation;
        lastPointerPos = Input.mousePosition;
    }

    private void Moved(Vector2 touchPosition)
    {
        pointerPos = touchPosition;

        // Dragging 50 pixels right gives (last - current) = -50, a -5 degree turn; pivoting on the
        // object's own position keeps it in place.
        myTrans.RotateAround(transform.position, Vector3.up, (lastPointerPos.x - pointerPos.x) / 10);
        myTrans.RotateAround(transform.position, Vector3.left, (lastPointerPos.y - pointerPos.y) / 10);
        lastPointerPos = pointerPos;
    }

    private void Up()
    {
    }
}
