/*
 * Points a boundary line at the zone made with it and at the next zone made after it.
 */
using UnityEngine;

public class BoundaryLine : MonoBehaviour {
    public GameObject boundaryLine;
    public GameObject currectBackWater;
    public GameObject upBackWater;

    // Use this for initialization
    void Start () {
        boundaryLine = gameObject;
	}
}
