/*
 * Gives an object an ItemKind and, in Start, copies its SpriteRenderer's sprite into uiImage, so
 * the object needs a SpriteRenderer.
 */
using UnityEngine;

//아이템 종류 및 정보를 담고있음
public class Item : MonoBehaviour
{
    public ItemKind itemKind;
    public enum ItemKind
    {
        Puzzle, Hammer, Stick, Plank,Hand
    }

    public Sprite uiImage;
    void Start()
    {
        uiImage = GetComponent<SpriteRenderer>().sprite;
    }
}
