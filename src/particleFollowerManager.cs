/*
 * Ties one stored follower to a target, given as a raycast hit or a GameObject; both Test2
 * overloads act the same. A target with DragAndDrop gets the follower as its LinkOBJ. The follower
 * is then sent toward the target, or its first child is hidden if it already sits there.
 */
using UnityEngine;

public class particleFollowerManager : MonoBehaviour
{
    int ClickNum;
    Transform follower;

    void Start()
    {
        ClickNum = 0;
    }

    /// <summary>
    /// Stores the follower that later calls to Test2 move; Test1 must run before Test2, or
    /// follower is null.
    /// </summary>
    public void Test1(Transform _follower)
    {
        follower = _follower;
    }

    public void Test2(RaycastHit2D hit)
    {
        if (hit.transform.GetComponent<DragAndDrop>() != null)
        {
            hit.transform.GetComponent<DragAndDrop>().LinkOBJ = follower.gameObject;
        }
        // Unity's Vector3 inequality uses a small tolerance, so positions almost equal count as
        // the same and hide the child rather than move.
        if (hit.transform.position != follower.position)
        {
            follower.GetComponent<particleFollower>().GoPos = hit.transform.gameObject;
        }
        else
        {
            follower.GetChild(0).gameObject.SetActive(false);
        }

    }

    public void Test2(GameObject target)
    {
        if (target.transform.GetComponent<DragAndDrop>() != null)
        {
            target.transform.GetComponent<DragAndDrop>().LinkOBJ = follower.gameObject;
        }
        if (target.transform.position != follower.position)
        {
            follower.GetComponent<particleFollower>().GoPos = target;
        }
        else
        {
            follower.GetChild(0).gameObject.SetActive(false);
        }

    }
}
