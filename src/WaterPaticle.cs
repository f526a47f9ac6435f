/*
 * Keeps the particle system's start color matching its box: when the box sprite's color differs,
 * it rereads the box's color index and applies that index's color.
 */
using DG.Tweening;
using UnityEngine;

public class WaterPaticle : MonoBehaviour
{
    public Box myBox;
    private int color;
    // Use this for initialization
    void Start()
    {
        color = myBox.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (myBox.box != null)
        {
            if (myBox.box.GetComponent<SpriteRenderer>().color != GetComponent<ParticleSystem>().startColor)
            {
                color = myBox.color;
                GetComponent<ParticleSystem>().startColor = DefaultColor.GetColor(color);
            }
        }
    }
}
