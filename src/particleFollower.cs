using UnityEngine;

/// <summary>
/// Flies to GoPos once particleFollowerManager sets it.
/// </summary>
public class particleFollower : MonoBehaviour
{
    public GameObject GoPos;
    public float moveSpeed = 5f;

    void Update()
    {
        if (GoPos != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, GoPos.transform.position, moveSpeed * Time.deltaTime);
        }
    }
}
