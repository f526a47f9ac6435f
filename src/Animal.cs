/*
 * Wanders a 2D rigidbody at random in an endless coroutine loop started from Start. Each cycle
 * draws a new velocity, turns the sprite to face the direction of travel, and moves for
 * moveInterval seconds. It then slows to a tenth of that speed for a random pause before starting
 * the next cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Animal : MonoBehaviour
{
    Rigidbody2D myRb;

    public float moveSpeed;
    public float moveInterval; //이동 시 정지 간격
    float delayTime; //정지 후 이동 딜레이
    float xMove; //x축 이동
    float yMove; //y축 이동

    public float speedRangeMin;
    public float speedRangeMax;

    void Start()
    {
        myRb = GetComponent<Rigidbody2D>();

        //자동 움직임 함수
        StartCoroutine("MoveAI");
    }

    IEnumerator MoveAI()
    {
        while(true)
        {
            // Both axes draw from the same range, so speedRangeMin should be negative for leftward
            // and downward moves to happen; e.g. a range of -1 to 1 with moveSpeed 2 gives a
            // velocity of up to 2 on each axis.
            xMove = Random.Range(speedRangeMin, speedRangeMax);
            yMove = Random.Range(speedRangeMin, speedRangeMax);

            //동물의 진행 방향에 따라 방향 바꿈
            if (xMove < 0)
            {
                // Only the sign of scale.x changes, never its size: a negative x move leaves
                // scale.x positive, and any other move leaves it negative.
                Vector3 scale = transform.localScale;
                if (scale.x > 0) //왼쪽
                {
                    transform.localScale = scale;
                }
                else //오른쪽
                {
                    scale.x *= -1;
                    transform.localScale = scale;
                }
            }
            else
            {
                Vector3 scale = transform.localScale;
                if (scale.x < 0) //왼쪽
                {
                    transform.localScale = scale;
                }
                else //오른쪽
                {
                    scale.x *= -1;
                    transform.localScale = scale;
                }
            }
            
            myRb.velocity = new Vector2(xMove, yMove) * moveSpeed;

            yield return new WaitForSeconds(moveInterval);

            // The velocity is divided rather than zeroed, so the animal keeps drifting through the
            // pause; e.g. a velocity of (2, -1) becomes (0.2, -0.1).
            myRb.velocity /= 10;

            // The float overload of Random.Range includes both ends, so the pause is anywhere from
            // 0.25 to 0.75 seconds.
            delayTime = Random.Range(0.25f, 0.75f);

            yield return new WaitForSeconds(delayTime);
        }
    }
}
