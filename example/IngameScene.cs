// The Ingame scene's builder.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Ingame()
    {
    }
}
