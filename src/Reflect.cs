using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chapter-1 light. Each frame it traces a ray from the source along transform.right, bounces
/// it off mirrors and draws the path with the LineRenderer. Reaching a goal sets isClear.
/// </summary>
public class Reflect : MonoBehaviour
{
    public bool isClear;

    public int maxReflect = 20;         // 거울에 반사되는 최대 횟수
    public float maxDistance = 100f;    // 아무것도 맞지 않을 때 선의 길이

    private LineRenderer line;
    private List<Vector3> points = new List<Vector3>();

    private void Awake()
    {
        line = GetComponent<LineRenderer>();
    }

    // Goals read lastLight in their own Update, so this has to run before them.
    private void Update()
    {
        isClear = false;
        points.Clear();

        Vector2 pos = transform.position;
        Vector2 dir = transform.right;
        points.Add(pos);

        for (int i = 0; i <= maxReflect; i++)
        {
            RaycastHit2D hit = CastLight(pos, dir);
            if (!hit)
            {
                points.Add(pos + dir * maxDistance);
                break;
            }
            points.Add(hit.point);

            if (hit.transform.CompareTag("mirror") && i < maxReflect)
            {
                // The hit's normal is the face's, on a mirror's side or its end. The next ray starts
                // a little past the hit point, outside, so it does not hit the same mirror again.
                dir = Vector2.Reflect(dir, hit.normal);
                pos = hit.point + dir * 0.01f;
                continue;
            }

            Goal goal = hit.transform.GetComponent<Goal>();
            if (goal != null)
            {
                goal.lastLight = this;
                isClear = true;
            }
            break;
        }

        line.positionCount = points.Count;
        for (int i = 0; i < points.Count; i++)
        {
            line.SetPosition(i, points[i]);
        }
    }

    // The nearest hit, skipping the light source's own collider that the ray starts in.
    RaycastHit2D CastLight(Vector2 pos, Vector2 dir)
    {
        foreach (RaycastHit2D hit in Physics2D.RaycastAll(pos, dir))
        {
            if (hit.transform != transform)
            {
                return hit;
            }
        }
        return new RaycastHit2D();
    }
}
