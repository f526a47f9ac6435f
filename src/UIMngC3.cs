/*
 * Writes a palette's remaining use count into its text label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMngC3 : MonoBehaviour
{
    public void SetPaletteCount(Palette palette)
    {
        palette.myText.text = palette.useCount.ToString();
    }
}
