/*
 * Holds the per-segment state of a light path: the line drawn, its Reflect, the mirror struck, the
 * direction, and flags. NextLineCheck has no members.
 */
using UnityEngine;

[System.Serializable]
public class NextLine
{
    public LineRenderer createdLine;
    public Reflect createdReflect;

    public Mirror currnetMirror;

    public Vector2 currectDirection;

    public MirrorKind mirror;
    public bool isLife;
    public int point;



    /// <summary>
    /// A new segment starts with no line or Reflect and is not live.
    /// </summary>
    public NextLine()
    {
        createdLine = null;
        createdReflect = null;
        isLife = false;
    }
}
public class NextLineCheck
{
}
