// The Chapter1Puzzle scene's builder.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Chapter1Puzzle()
    {
    }
}
