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
        Vector2 mousePos = Input.mousePosition;
        float dx = mousePos.x - transform.position.x;
        float dy = mousePos.y - transform.position.y;
        return Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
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
