/*
 * Holds a water zone's placed flag and the direction code that overlapping boxes read.
 */
using UnityEngine;

public class BackWater : MonoBehaviour
{
    private bool isBoundary;
    public bool isInstall;

    public int direcWater;

    public bool IsBoundary
    {
        get { return isBoundary; }
    }
}
