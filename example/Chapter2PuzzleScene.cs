// The Chapter2Puzzle scene's builder.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds a camera, scene manager, three nodes, a follower object with a Particle child, and a
    /// separate follower manager.
    /// </summary>
    static void Chapter2Puzzle()
    {
        MainCamera();
        SceneMng();
        // Nodes whose inNode is a tile with sand, a tile without, and none.
        Sprite("SandNode", null, -2, 0, typeof(NodeScript), typeof(ads)).GetComponent<NodeScript>().inNode = Tile("SandTile", -2, true);
        Sprite("Node", null, 2, 0, typeof(NodeScript), typeof(ads)).GetComponent<NodeScript>().inNode = Tile("Tile", 2, false);
        Sprite("EmptyNode", null, 0, 2, typeof(NodeScript), typeof(ads));
        // The follower sits at (0, -2), and its particle child sits on it at local (0, 0).
        GameObject follower = Obj("Follower", null, 0, -2, typeof(particleFollower));
        Obj("Particle", follower.transform, 0, 0, typeof(ParticleSystem));
        Obj("particleFollowerManager", null, 0, 0, typeof(particleFollowerManager));
    }

    /// <summary>
    /// Places a draggable tile on y 0 at the same x as its node and sets its sand flag. The
    /// returned object becomes that node's inNode.
    /// </summary>
    static GameObject Tile(string name, float x, bool sand)
    {
        GameObject tile = Sprite(name, null, x, 0, typeof(DragAndDrop), typeof(BoxCollider2D));
        tile.GetComponent<DragAndDrop>().ishaSand = sand;
        return tile;
    }
}
