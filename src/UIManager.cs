/*
 * Shows a number in the linked UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Text CountText;
    public int nCount;

    public void SetCountText(int count)
    {
        CountText.text = count.ToString();
    }
}
