/*
 * Serializable record of one puzzle box, including its links to other boxes.
 */
using System;
using UnityEngine;

[Serializable]
public class Box
{
    public GameObject box;
    public int arr;
    public int linkCount;
    public int color;

    public bool isGoal;

    public LinkArr[] linkArr;
}
