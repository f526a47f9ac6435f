/*
 * Maps the game's color indices to colors and back; GetIndex compares a color against GetColor's
 * results for 1 to 5.
 */
using UnityEngine;

public class DefaultColor : MonoBehaviour
{
    public static Color GetColor(int index)
    {
        // An index with no case keeps this all-zero color and so comes out opaque black once alpha
        // is set.
        Color _color = new Color();

        switch (index)
        {
            case -1:
                _color = new Color(255, 135, 18); break;
            case 1:
                _color = new Color(18, 99, 206); break;
            case 2:
                _color = new Color(123, 227, 230); break;
            case 3:
                _color = new Color(255, 255, 255); break;
            case 4:
                _color = new Color(249, 255, 207); break;
            case 5:
                _color = new Color(255, 241, 18); break;
            case -2:
                _color = new Color(255, 0, 0); break;
        }
        // Channels are written on a 0–255 scale and divided into Unity's 0–1 range: 255 becomes 1,
        // 18 about 0.07.
        _color = _color / 255;
        _color.a = 1;
        return _color;
    }

    public static int GetIndex(Color _color)
    {
        if (GetColor(1) == _color)
        {
            return 1;
        }
        if (GetColor(2) == _color)
        {
            return 2;
        }
        if (GetColor(3) == _color)
        {
            return 3;
        }
        if (GetColor(4) == _color)
        {
            return 4;
        }
        if (GetColor(5) == _color)
        {
            return 5;
        }
        // Negative indices and unmatched colors both give 0.
        return 0;
    }
}
