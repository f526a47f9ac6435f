/*
 * Holds a palette slot's color index and use count; SetUseCount refreshes its label through
 * UIMngC3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Palette : MonoBehaviour
{
    public int myColor;
    public int useCount;
    public Text myText;
    public UIMngC3 uiMng;

    public void SetUseCount()
    {
        uiMng.SetPaletteCount(this);
    }
}
