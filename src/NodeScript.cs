using UnityEngine;

/// <summary>
/// A node on the board; inNode is the tile sitting in it (ads reads it).
/// </summary>
public class NodeScript : MonoBehaviour
{
    public GameObject inNode;
}
