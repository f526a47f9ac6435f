/*
 * Fills the palette slots from two digit strings. The i-th digit of the first string gives child
 * i's color, and the same digit of the second gives its use count. Children past the string's end
 * are disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaletteWater : MonoBehaviour
{
    public Sprite[] newWaterSpr;

    private Transform myTrans;

    private string useColor;
    private string useColorCount;
    private char[] cUseColor;
    private char[] cUseColorCount;
    // Use this for initialization
    void Start()
    {
        myTrans = GetComponent<Transform>();

        switch(SingleTon.GetInstance().CurrentPuzzle)
        {
            case 1:
                SetPalette("12345", "22333");
                break;
            case 2:
                SetPalette("12345", "33333");
                break;
        }
        SetPalette("12367", "33333");
    }

    void SetPalette(string _useColor,string _useColorCount)
    {
        useColor = _useColor;
        useColorCount = _useColorCount;
        cUseColor = useColor.ToCharArray();
        cUseColorCount = useColorCount.ToCharArray();

        // The count string must be at least as long as the color string, or indexing it fails.
        for (int i = 0; i < myTrans.childCount; i++)
        {
            Debug.Log(cUseColor.Length);
            if (i < cUseColor.Length)
            {
                int _color = int.Parse(cUseColor[i].ToString());
                int _count = int.Parse(cUseColorCount[i].ToString());

                // The sprite is chosen by the raw digit, so digit 1 uses newWaterSpr[0] and digit
                // 7 uses newWaterSpr[6].
                myTrans.GetChild(i).GetChild(0).GetComponent<Image>().sprite = newWaterSpr[_color - 1];
                if (_color > 5)
                {
                    // Digits above 5 become negative indices: 6 becomes -1 and 7 becomes -2, the
                    // two negative cases in DefaultColor.
                    _color = -1 * (_color - 5);
                }
                myTrans.GetChild(i).GetComponent<Palette>().myColor = _color;
                myTrans.GetChild(i).GetComponent<Palette>().useCount = _count;
                myTrans.GetChild(i).GetComponent<Palette>().myText.text = _count.ToString();
            }
            else
            {
                myTrans.GetChild(i).GetComponent<Toggle>().interactable = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
