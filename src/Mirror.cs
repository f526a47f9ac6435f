using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mirror : MonoBehaviour
{
    public GameObject touchRange;

    private Transform myTrans;

    private float currectZ;
    private float currectAngle;
    public float scrollSpeed; //  회전 배율

    public float mouseDistance; //  회전 중심과 마우스 클릭간의 거리

    public MirrorKind mirrorKind;

    public GameObject linkMirror;
    public GameObject linkDirection;
    public int doubleMirrorCount;

    public int doubleMirrorLink;

    private bool isMove; //움직이는 상태
    private bool isStart;

    public bool isCreate;
    
    public int lightCount;
    public bool isSet;


    private void Awake()
    {
        isMove = false;
        isStart = false;
        myTrans = GetComponent<Transform>();
    }
    private void Update()
    {
        SetLinkMirror();
    }

    /// <summary>
    /// The linked mirror copies this mirror's rotation every frame, so rotating either one ends up
    /// following whichever mirror holds the link.
    /// </summary>
    public void SetLinkMirror()
    {
        if(linkMirror != null)
        {
            linkMirror.transform.eulerAngles = myTrans.eulerAngles;
        }
    }

    float GetAngle()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float xMove = mousePos.x - myTrans.position.x; //  마우스 x - 거울 x
        float yMove = mousePos.y - myTrans.position.y; //  마우스 y - 거울 y
        return Mathf.Atan2(yMove, xMove) * Mathf.Rad2Deg; //  각도계산
    }

    float GetRange()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float xMove = mousePos.x - touchRange.transform.position.x; //  마우스 x - 거울 x
        float yMove = mousePos.y - touchRange.transform.position.y; //  마우스 y - 거울 y
        // This returns the squared distance with no square root, so any threshold it is compared
        // to must be squared too.
        return xMove * xMove + yMove * yMove; //  범위 계산
    }

    IEnumerator DragMouse()
    {
        isMove = true;
        isStart = true;

        // A mirror with isSet true can no longer be moved or rotated.
        if(isSet == false)
        {
            while (Input.GetMouseButton(0))
            {
                Debug.Log(111);
                Vector2 mouseDragPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                Vector2 worldObjectPos = Camera.main.ScreenToWorldPoint(mouseDragPos);
                if (!Chap1GameMng.Instance.isClear)
                {
                    myTrans.position = worldObjectPos;
                }
                yield return new WaitForEndOfFrame();
            }
        }
        isMove = false;
        isStart = false;
    }

    IEnumerator RotateMirror()
    {
        if(isSet == false)
        {
            currectZ = myTrans.eulerAngles.z; //  GameObject Mirror의 z축 회전값 가져오기

            currectAngle = GetAngle();
            while (Input.GetMouseButton(0) && !Chap1GameMng.Instance.isClear) //  마우스 버튼이 안 눌렸을 때까지
            {
                float angle = GetAngle();
                if (!Chap1GameMng.Instance.isClear)
                {
                    // Each frame adds the pointer's turn since the last one, the short way round,
                    // so crossing the ±180 line of Atan2 does not jump. For example, with
                    // scrollSpeed 2, moving the mouse 90 degrees around the mirror turns it 45
                    // degrees.
                    currectZ += Mathf.DeltaAngle(currectAngle, angle) / scrollSpeed; //  (직전 프레임의 angle- 마우스 드래그 중일 때의 angle) / 배율 = 회전값 //  - 하면 반대 방향
                    currectAngle = angle;
                    myTrans.eulerAngles = new Vector3(0, 0, currectZ);
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public void ExecuteDragMouse() //public 코루틴 함수
    {
        StartCoroutine("DragMouse");
    }

    public void ExecuteRotateMirror() //public 코루틴 함수
    {
        StartCoroutine("RotateMirror");
    }
}
