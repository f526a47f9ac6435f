using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This turns the object with a drag. The angle is taken at press, and each drag frame adds the
/// change in pointer angle since the last one, divided by speed, to the rotation.
/// </summary>
public class RatateUI : MonoBehaviour,IDragHandler
{
    public float speed;
    public float currectAngle;
    float angle;
    private Transform myTrans;
    // Use this for initialization
    void Start()
    {
        myTrans = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Both the press angle and the rotation are taken on any click, so each drag is
            // measured from where it began.
            currectAngle = myTrans.rotation.eulerAngles.z;
            angle = GetAngle();
        }
    }

    float GetAngle()
    {
        Vector2 normVec2 = (Vector2)Input.mousePosition;
        // The names are swapped, but Atan2(dx, dy) is still atan2 of the y offset over the x
        // offset.
        float dy = normVec2.x - transform.position.x;
        float dx = normVec2.y - transform.position.y;
        float result = Mathf.Atan2(dx, dy) * Mathf.Rad2Deg;
        return result;
    }

    public void OnDrag(PointerEventData data)
    {
        float _angle = GetAngle();
        // The change is taken the short way round, so crossing the ±180 line of Atan2 does not
        // jump.
        currectAngle += Mathf.DeltaAngle(angle, _angle) / speed;
        angle = _angle;
        myTrans.eulerAngles = new Vector3(0, 0, currectAngle);
    }

}
