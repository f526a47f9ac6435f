using UnityEngine;

/// <summary>
/// Spins this object around its own position while the left mouse button or a touch is held,
/// turning by the pointer's movement since the previous frame.
/// </summary>
public class RotateEarth : MonoBehaviour
{

    Transform myTrans;

    Vector2 position;
    Vector2 com_position;

    Vector3 first_position;
    Quaternion first_rotation;


    void Start()
    {
        myTrans = GetComponent<Transform>();

        position = com_position = Vector2.zero;

        first_position = myTrans.transform.position;
        first_rotation = myTrans.transform.rotation;
    }

    void Update()
    {
        // GetMouseButtonDown is checked first so the press frame only records the start point;
        // rotation begins on the next held frame, avoiding a jump from a stale position.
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
        first_position = myTrans.transform.position;
        first_rotation = myTrans.transform.rotation;
        position = Input.mousePosition;
    }

    private void Moved(Vector2 touchPosition)
    {
        com_position = touchPosition;

        // Each pixel of drag gives 0.1 degree: a 50 pixel move left turns the globe 5 degrees
        // about world up.
        myTrans.transform.RotateAround(transform.position, Vector3.up, (position.x - com_position.x) / 10);
        myTrans.transform.RotateAround(transform.position, Vector3.left, (position.y - com_position.y) / 10);
        // Storing the current point makes each frame rotate by its own delta rather than the total
        // drag.
        position = com_position;
    }

    private void Up()
    {
    }
}
