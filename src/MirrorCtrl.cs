/*
 * Routes mouse presses on the playfield. On a press it raycasts at the pointer: on a mirror, a
 * press near its centre starts dragging and one farther out starts rotating; on a Start object
 * only a press near the centre starts a drag. On release, a linked mirror either becomes
 * saveMirror or, once the button has placed the pair's second half, is locked together with
 * saveMirror through isSet.
 */
using UnityEngine;

public class MirrorCtrl : MonoBehaviour
{
    public static MirrorCtrl Instance;

    public MirroButton mirrorButton;

    public Mirror saveMirror;

    public bool isClear;

    private RaycastHit2D hit;
    private Transform mirrorTrans;


    private Vector2 mousePos;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero direction makes the ray a point test, returning the collider under the
            // pointer if any.
            hit = Physics2D.Raycast(mousePos, Vector2.zero);
            if (hit)
            {
                if (hit.transform.CompareTag("mirror"))
                {
                    Debug.Log(11111);
                    float sqrDistance = GetRange(hit.transform.position);
                    // 0.16 is a squared distance, so the drag zone is a circle of radius 0.4 world
                    // units; a press 0.3 units away (0.09) drags, one 0.5 away (0.25) rotates.
                    if (sqrDistance <= 0.16f)
                    {
                        hit.transform.GetComponent<Mirror>().ExecuteDragMouse();
                    }
                    else
                    {
                        hit.transform.GetComponent<Mirror>().ExecuteRotateMirror();
                    }
                }
                if (hit.transform.CompareTag("Start"))
                {
                    float sqrDistance = GetRange(hit.transform.position);
                    if (sqrDistance <= 0.16f)
                    {
                        Debug.Log(11);
                        hit.transform.GetComponent<StartCtrl>().ExecuteDragMouse();
                    }
                }
            }
        }
        if(Input.GetMouseButtonUp(0))
        {
            Debug.Log(51233123213123);
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // hit still holds the result from the press, so the release acts on the object
            // pressed, not the one under the pointer now.
            if (hit && hit.transform.CompareTag("mirror"))
            {
                // doubleMirrorLink returns to 0 only after the button creates a pair's second
                // half, so this branch locks both that half and the saved first half.
                if(hit.transform.GetComponent<Mirror>().mirrorKind == MirrorKind.MirrorLink && mirrorButton.doubleMirrorLink == 0)
                {
                    hit.transform.GetComponent<Mirror>().isSet = true;
                    saveMirror.isSet = true;
                }
                else if (hit.transform.GetComponent<Mirror>().mirrorKind == MirrorKind.MirrorLink)
                {
                    // Otherwise a linked mirror is remembered as the pair's first half, to be
                    // locked together with its partner later.
                    saveMirror = hit.transform.GetComponent<Mirror>();
                }

            }
        }
    }

    /// <summary>
    /// Squared distance avoids a square root; thresholds compared with it must be squared too.
    /// </summary>
    float GetRange(Vector2 center)
    {
        Vector2 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float xMove = mouseWorldPos.x - center.x; //  마우스 x - 거울 x
        float yMove = mouseWorldPos.y - center.y; //  마우스 y - 거울 y
        return xMove * xMove + yMove * yMove; //  범위 계산
    }
}
