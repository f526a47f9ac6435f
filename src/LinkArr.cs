/*
 * Serializable link entry: an index, a 2D vector and arrow values.
 */
using System;
using UnityEngine;

[Serializable]
public class LinkArr
{
    public int linkArr;
    public Vector2 linkVec2;

    public int horArrow;
    public int verArrow;
}
