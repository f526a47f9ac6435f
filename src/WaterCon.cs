/*
 * Places and sizes stacked water zones with the mouse. After a direction is chosen, the next click
 * left of screen x 880 spawns that direction's prefab at the stack height and links a new boundary
 * line to it. Dragging then sets the zone's height and the line's place to the pointer. PressOk
 * raises the stack height and clears lastTransform, which ends resizing.
 */
using UnityEngine;

public class WaterCon : MonoBehaviour
{
    Vector2 defaultVec2;

    public Chap3ButtonCon buttonCon;
    public BoxCon boxCon;
    public GameObject[] backWater;
    public GameObject boundaryLine;
    public GameObject momBackWater;
    GameObject lastGameObject;
    public Transform lastTransform;
    public Transform lineTransform;
    int direcWater;
    public float backWaterHeight;
    bool isButton;
    bool isRange;

    public int DirecWater
    {
        set { direcWater = value; }
    }
    public bool IsButton
    {
        set { isButton = value; }
    }

    // Use this for initialization
    void Start()
    {
        defaultVec2 = new Vector2(-9, -5);
    }

    // Update is called once per frame
    void Update()
    {
        CreateWater();
    }

    void CreateWater()
    {
        if (Input.mousePosition.x < 880)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (isButton)
                {
                    // direcWater is 1-based, so direction 1 uses backWater[0]; the zone spawns at
                    // y -5 plus the height of the zones already stacked.
                    lastGameObject = Instantiate(backWater[direcWater - 1], defaultVec2 + new Vector2(0, backWaterHeight), Quaternion.identity);
                    lastGameObject.transform.parent = momBackWater.transform;
                    lastGameObject.GetComponent<BackWater>().direcWater = direcWater;
                    if(lineTransform != null)
                    {
                        // The previous line now points at this new zone as well, so each line
                        // knows the zone made with it and the next one.
                        lineTransform.GetComponent<BoundaryLine>().upBackWater = lastGameObject;
                    }
                    lineTransform = Instantiate(boundaryLine, defaultVec2 + new Vector2(0, backWaterHeight), Quaternion.identity).transform;
                    lineTransform.GetComponent<BoundaryLine>().currectBackWater = lastGameObject;
                    BoxCon.BackWaterKind temp = new BoxCon.BackWaterKind();
                    temp._backWater = lastGameObject;
                    temp._direcWater = direcWater;
                    boxCon.backWater.Add(temp);
                    buttonCon.backWater = lastGameObject.GetComponent<BackWater>();
                    lastTransform = lastGameObject.transform;
                    isButton = false;
                }
                // Distance from screen point (1, 700): a press at (300, 700) is 299 pixels away
                // and allows resizing; one at (100, 500) is about 223 away and does not.
                if (GetRange() >= 275)
                {
                    isRange = true;
                }
            }
            if (!isButton && Input.GetMouseButton(0) && lastTransform != null && isRange)
            {
                Vector2 _mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 _heightScale = lastTransform.localScale;
                // -5 + backWaterHeight is the zone's spawn y, so the y scale is the pointer's
                // world height above it: stack height 2.5 and pointer at y 0 give 2.5. Below that
                // point the scale is clamped to 0.
                _heightScale.y = _mousePosition.y + 5 - backWaterHeight;
                lineTransform.position = new Vector2(defaultVec2.x, _mousePosition.y + 5 - 5);
                if (_heightScale.y >= 0)
                {
                    lastTransform.localScale = _heightScale;
                }
                else
                {
                    _heightScale.y = 0;
                    lastTransform.localScale = _heightScale;
                }
            }
        }
        // This sits outside the x check, so releasing anywhere ends the drag.
        if(Input.GetMouseButtonUp(0))
        {
            isRange = false;
        }
    }

    float GetRange()
    {
        float dx = Input.mousePosition.x - 1;
        float dy = Input.mousePosition.y - 700;
        float dv = dx * dx + dy * dy;
        Debug.Log(Camera.main.ScreenToWorldPoint(Input.mousePosition) - new Vector3(50, 0));

        return Mathf.Sqrt(dv);
    }
}
