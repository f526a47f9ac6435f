/*
 * Makes the camera follow the player, kept inside a rectangle given by the min and max fields.
 * Start loads saved game data first, which moves the player. It then places the camera at the
 * player plus a -10 z offset, so the camera starts on the restored position. Each frame the player
 * position is clamped to the bounds and the camera is eased toward it.
 */
using DG.Tweening;
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    public DataLoadMng dataLoadMng;
    
    //카메라 추적 변수들
    public float smoothTime;
    public float maxSpeed;
    private Vector3 offset;

    public float minXcameara;
    public float maxXcameara;
    public float minYcameara;
    public float maxYcameara;

    public Transform playerTrans;
    private void Start()
    {
        //게임 데이터 로드
        DataLoadMng.Instance.DataLoad();

        //카메라와 플레이어 떨어진 정도.
        offset = new Vector3(0,0,-10);
        transform.position = playerTrans.position + offset;

        if (SingleTon.GetInstance().CurrentStage == 5)
        {
            // On stage 5 this value replaces whatever maxXcameara was set to in the scene.
            maxXcameara = 50.2f;
        }
        
    }

    private void Update()
    {
        // Velocity is a fresh zero vector on every frame, so each SmoothDamp call begins from rest
        // and no speed is carried between frames.
        Vector3 velocity = new Vector3();
        Vector3 ppos = playerTrans.position;


        //플레이어 위치가 일정 범위면 x,y값 변경
        if (minXcameara > playerTrans.position.x)
        {
            // Clamping happens on the target point, not on the player, so the player can walk past
            // the edge while the camera stops at it.
            ppos.x = minXcameara;
        }
        else if (maxXcameara < playerTrans.position.x)
        {
            ppos.x = maxXcameara;
        }

        if (minYcameara > playerTrans.position.y)
        {
            ppos.y = minYcameara;
        }
        if (maxYcameara < playerTrans.position.y)
        {
            ppos.y = maxYcameara;
        }

        //카메라 이동 함수
        transform.position = Vector3.SmoothDamp(transform.position, ppos + offset, ref velocity, smoothTime, maxSpeed);
    }
}
