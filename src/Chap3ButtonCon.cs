/*
 * Button handlers for the water stage. Choosing a direction arms WaterCon to place a zone on the
 * next click, and OK installs the last placed zone; others set the palette or reload scenes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Chap3ButtonCon : MonoBehaviour
{
    public WaterCon waterCon;
    public BackWater backWater;
    public BoxCon boxCon;

    public void SelectBackWater(int _index)
    {
        waterCon.DirecWater = _index;
        waterCon.IsButton = true;
    }

    public void PressOk()
    {
        if (backWater != null)
        {
            backWater.isInstall = true;
            // The next zone stacks above this one with a 0.1 gap: at height 0, a zone of y scale
            // 2.4 moves the height to 2.5. Clearing lastTransform ends resizing of this zone.
            waterCon.backWaterHeight += backWater.GetComponent<Transform>().localScale.y + 0.1f;
            waterCon.lastTransform = null;
        }
    }

    public void SetBoxColor(Palette _palette)
    {
        boxCon.currectPalette = _palette;
    }

    public void SceneReload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void SceneStageLoad()
    {
        SceneManager.LoadScene("Ingame");
    }
}
