/*
 * Draws a line from the left-click point toward the held cursor, capping its length at maxRadius
 * by projecting onto a circle around the click point; when the end would fall left of the start,
 * it only follows the cursor's height. Expects a LineRenderer with at least two positions on this
 * object.
 */
using UnityEngine;
public class LineRenderTestScript : MonoBehaviour
{
    Camera mainCam;
    LineRenderer lineRenderer;
    float dis;
    float angle;
    Vector3 firstClickPos;
    Vector3 dragPos;
    Vector3 SecondPos;
    public float maxRadius;

    // Start is called before the first frame update
    void Start()
    {
        mainCam = Camera.main;
        lineRenderer = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            firstClickPos = mainCam.ScreenToWorldPoint(Input.mousePosition);
            firstClickPos.z = 0;
            lineRenderer.SetPosition(0,firstClickPos);
        }
        if(Input.GetMouseButton(0))
        {
            dragPos = mainCam.ScreenToWorldPoint(Input.mousePosition);
            dragPos.z = 0;
            dis = Vector3.Distance(firstClickPos,dragPos);

            if(dis <maxRadius)
            {
                SecondPos = dragPos;
            }
            else
            {
                // Beyond the radius the end keeps the drag direction: click (0,0), maxRadius 2,
                // drag (3,4) gives atan2(4,3) and an end at (1.2,1.6).
                angle = Mathf.Atan2(dragPos.y - firstClickPos.y, dragPos.x - firstClickPos.x);
                        SecondPos.x = maxRadius * Mathf.Cos(angle) + firstClickPos.x;
                        SecondPos.y = maxRadius * Mathf.Sin(angle) + firstClickPos.y;
                        SecondPos.z = 0;
                
            }
            // An end left of the start keeps the start's x, so the line turns vertical.
            if(lineRenderer.GetPosition(0).x - SecondPos.x > 0)
            {
               lineRenderer.SetPosition(1,new Vector3(lineRenderer.GetPosition(0).x,SecondPos.y,0));
            }
            else
            {
                lineRenderer.SetPosition(1,SecondPos);
            }

        }
        if(Input.GetMouseButtonUp(0))
        {
            SecondPos = Vector3.zero;
            dragPos = Vector3.zero;
        }
    }
}
