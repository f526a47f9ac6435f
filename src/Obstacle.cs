/*
 * Fades its sprite out step by step and destroys the object once fully transparent.
 */
using UnityEngine;
using DG.Tweening;

public class Obstacle : MonoBehaviour
{
    private SpriteRenderer mySprite;
    void Start()
    {
        mySprite = GetComponent<SpriteRenderer>();
    }

    public void DestroyObject()
    {
        // Each call lowers alpha by about Time.deltaTime, so it must be called every frame; at 60
        // fps a full fade takes about a second.
        mySprite.DOFade(mySprite.color.a - 1 * Time.deltaTime , Time.deltaTime);
        if(mySprite.color.a <= 0)
        {
            Destroy(gameObject);
        }
    }
}
