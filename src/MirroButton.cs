/*
 * A UI button that hands out a limited stock of mirrors. Pressing it while stock remains
 * instantiates the Mirror prefab, lowers the count, updates the label and drags the new mirror
 * with the pointer. For the linked kind, presses alternate between creating a first mirror and
 * creating its partner, which is stored in the first one's linkMirror, with sprites swapped to
 * show which half comes next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MirroButton : MonoBehaviour, IPointerDownHandler
{
    public enum MirrorKind
    {
        Default,
        Two,
        MirrorLink
    }
    public MirrorKind kind;
    public GameObject Mirror;
    public GameObject currentMirror;
    private Mirror DragScript;
    public Text mirrorRe;
    public int mirror;

    public int doubleMirrorLink;

    public Sprite[] doubleMirrorImage;

    void Start()
    {
        RenewText();
    }

    public void OnPointerDown(PointerEventData eventData) //  이벤트 시스템 인터페이스를 구현 시킵니다.
    {
        // With no stock left a press does nothing except the log line.
        if (mirror > 0)
        {
            if (kind == MirrorKind.Default || kind == MirrorKind.Two)
            {
                currentMirror = Instantiate(Mirror);
                mirror--;
                StartCoroutine("DragMouse");
                RenewText();
            }
            else if(kind == MirrorKind.MirrorLink)
            {
                // doubleMirrorLink is 0 before the first half of a pair is placed and 1 while its
                // partner is still owed.
                if(doubleMirrorLink == 0)
                {
                    currentMirror = Instantiate(Mirror);
                    doubleMirrorLink = 1;
                    currentMirror.GetComponent<SpriteRenderer>().sprite = doubleMirrorImage[0];
                    transform.GetChild(1).GetComponent<Image>().sprite = doubleMirrorImage[1];
                }
                else if(doubleMirrorLink == 1)
                {
                    // The partner is attached to the previous currentMirror, so that field must
                    // still hold the first half from the earlier press.
                    currentMirror.GetComponent<Mirror>().linkMirror = Instantiate(Mirror);
                    currentMirror = currentMirror.GetComponent<Mirror>().linkMirror;

                    doubleMirrorLink = 0;
                    currentMirror.GetComponent<SpriteRenderer>().sprite = doubleMirrorImage[1];
                    transform.GetChild(1).GetComponent<Image>().sprite = doubleMirrorImage[0];
                }
                mirror--;
                StartCoroutine("DragMouse");
                RenewText();
            }
        }
        Debug.Log("!!!!");
    }

    private IEnumerator DragMouse()
    {
        // Follows the pointer each frame until the button is released or the puzzle is cleared,
        // converting screen to world coordinates with the main camera.
        while (Input.GetMouseButton(0) && !Chap1GameMng.Instance.isClear)
        {
            Vector2 mouseDragPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            Vector2 worldObjectPos = Camera.main.ScreenToWorldPoint(mouseDragPos);

            currentMirror.transform.position = worldObjectPos;

            yield return null;
        }
    }

    private void RenewText()
    {
        mirrorRe.text = mirror.ToString();
    }


}
