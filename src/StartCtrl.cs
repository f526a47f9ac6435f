using System.Collections;
using UnityEngine;

/// <summary>
/// Lets the player drag the light source, the same way Mirror drags a mirror.
/// </summary>
public class StartCtrl : MonoBehaviour
{
    IEnumerator DragMouse()
    {
        while (Input.GetMouseButton(0))
        {
            Vector2 mouseDragPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Vector2 worldObjectPos = Camera.main.ScreenToWorldPoint(mouseDragPos);
            // Once the puzzle is clear the light stays where it is.
            if (!Chap1GameMng.Instance.isClear)
            {
                transform.position = worldObjectPos;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void ExecuteDragMouse() //public 코루틴 함수
    {
        StartCoroutine("DragMouse");
    }
}
