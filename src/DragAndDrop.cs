using UnityEngine;

/// <summary>
/// A tile: whether it holds sand, and the follower linked to it.
/// </summary>
public class DragAndDrop : MonoBehaviour
{
    public bool ishaSand;
    public GameObject LinkOBJ;
}
