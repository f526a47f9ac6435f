using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// On-screen joystick: turns drags into a direction of length at most 1 and shows a marker when an
/// interactable object is ahead of the player.
/// </summary>
public class JoyStickSetting : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public static JoyStickSetting instance;
    public GameObject checkObjectMark;

    RaycastHit2D hit;
    
    //조이스틱 바닥 이미지
    Image bgImg;
    //조이스틱 몸체 이미지
    Image joystickImg;

    //마우스의 움직이는 방향벡터
    public Vector3 inputVector;
    //플레이어를 향하는 마지막 방향벡터
    public Vector3 lastVector;

    public Transform playerTrans;
    public float leftRight;
    
    void Start()
    {
        // Instance is set in Start, so it is unset during other objects' Awake.
        instance = this;
        bgImg = GetComponent<Image>(); //조이스틱 조절 배경 이미지
        joystickImg = transform.GetChild(0).GetComponent<Image>(); //조이스틱 조절 배경의 자식 (조절기) 이미지
        playerTrans = GameObject.Find("Player").GetComponent<Transform>();
    }
    private void Update()
    {
        Debug.DrawRay(playerTrans.position+lastVector.normalized/3, lastVector.normalized);
        
        //긁을 수 있는 물건이  있는지 체크함
        if(hit = Physics2D.Raycast(playerTrans.position + lastVector.normalized / 3, lastVector.normalized, 1))
        {
            // The marker shows only for a collider with ObjectKind.
            checkObjectMark.SetActive(hit.transform.GetComponent<ObjectKind>() != null);
        }
        else
        {
            checkObjectMark.SetActive(false);
        }
    }

    //드래그 시 호출되는 함수
    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;
        //마우스 위치 계산
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // Position is scaled by half the background size, so the background's edge is 1 on
            // each axis.
            pos.x = pos.x / (bgImg.rectTransform.sizeDelta.x / 2);
            pos.y = pos.y / (bgImg.rectTransform.sizeDelta.y / 2);


                //조이스틱 바깥으로 마우스가 나가지 못하도록 (2차원 방정식 구하려면 코드가 더 길어짐.)
                if(leftRight == 1)
                {
                    inputVector = new Vector3(pos.x, pos.y, 0);
                    // Any vector longer than 1 is clamped to length 1, so the knob stops at the
                    // edge.
                    inputVector = (inputVector.magnitude > 1f) ? inputVector.normalized : inputVector;

                    //마지막 방향을 저장하여 플레이어가 보는 방향 지정.
                    lastVector = inputVector;

                    // Scales back to pixels using half the size: an input of 1 on x puts the knob
                    // at half the background width.
                    joystickImg.rectTransform.anchoredPosition = new Vector2(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 2), inputVector.y * (bgImg.rectTransform.sizeDelta.y / 2));

                    //조이스틱 누른 정도에 따라 애니메이션 속도 변경
                    playerTrans.GetComponent<Animator>().speed = Vector2.Distance(inputVector, Vector2.zero);
                }
        }
    }

    //처음 누르는 함수
    public virtual void OnPointerDown(PointerEventData ped)
    {
        if(leftRight == 1)
        {
            OnDrag(ped);
            // Move is set and Idle reset (and the reverse on release) so a stale trigger does not
            // fire the wrong transition.
            playerTrans.GetComponent<Animator>().SetTrigger("Move");
            playerTrans.GetComponent<Animator>().ResetTrigger("Idle");
        }
    }

    //마우스를 땔 때
    public virtual void OnPointerUp(PointerEventData ped)
    {
        if(leftRight == 1)
        {
            playerTrans.GetComponent<Animator>().SetTrigger("Idle");
            playerTrans.GetComponent<Animator>().ResetTrigger("Move");
            // lastVector is kept on release so the player keeps facing, and raycasting, the last
            // direction.
            inputVector = Vector3.zero;
            joystickImg.rectTransform.anchoredPosition = Vector3.zero;
        }
    }
    
   
    public float getHorizontalValue()
    {
        return inputVector.x;
    }
    public float getVerticalValue()
    {
        return inputVector.y;
    }
}
