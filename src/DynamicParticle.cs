using UnityEngine;

/// <summary>
/// One water particle. WaterCreator pools these and revives dead ones; BoxOb.BoxBurst sends them
/// to the goal with PlayMoveTarget.
/// </summary>
public class DynamicParticle : MonoBehaviour
{
    public SpriteRenderer particle;     // 색을 입히는 자식 스프라이트
    public int color;                   // DefaultColor 색 번호
    public bool life;
    public float startTime;
    public float particleLifeTime;
    public float moveSpeed = 10f;        // 목표로 날아가는 속도

    private Transform target;

    private void Awake()
    {
        particle = transform.GetChild(0).GetComponent<SpriteRenderer>();
        life = true;
        startTime = Time.time;
    }

    private void Update()
    {
        if (target != null)
        {
            MoveTarget();
        }
        else if (life && Time.time - startTime >= particleLifeTime)
        {
            // Dead particles stay inactive in WaterCreator's pool until it revives them.
            life = false;
            gameObject.SetActive(false);
        }
    }

    public void PlayMoveTarget(Transform _target)
    {
        target = _target;
    }

    void MoveTarget()
    {
        // The push from BoxBurst dies down while the particle homes in on the target.
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.velocity *= 1 - Time.deltaTime * 2;
        transform.position = Vector3.MoveTowards(transform.position, target.position, moveSpeed * Time.deltaTime);

        if (Vector2.Distance(transform.position, target.position) < 0.1f)
        {
            // A particle of the goal colour clears the puzzle.
            if (color == BoxCon.Instance.goalColor)
            {
                Mng.Instance.gameClear.SetActive(true);
            }
            Destroy(gameObject);
        }
    }
}
