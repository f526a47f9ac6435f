/*
 * Drag-and-drop matching for a UI puzzle, where each component is either a slot or a piece and
 * both work through the scene's PuzzleGroundMng. A dragged piece follows the pointer, registers
 * itself as the manager's current piece and stops catching raycasts, so the slot under it gets the
 * enter event. When the pointer enters a slot whose puzzleCount equals the carried piece's, the
 * piece snaps to the slot's size and position, both are marked set and the manager's answer count
 * rises.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PuzzleGround : MonoBehaviour, IPointerEnterHandler , IPointerExitHandler, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    RectTransform myTrans;
    Image myImage;
    PuzzleGroundMng puzzleGroundMng;
    public int puzzleCount;
    /// <summary>
    /// Size of the rect at Start, before any snap changes it.
    /// </summary>
    public Vector2 defaultScale;
    public Kind kind;
    public enum Kind
    {
        PuzzleGround,
        PuzzlePiece,
    }

    public bool isSet;
    // Use this for initialization
    void Start()
    {
        myImage = GetComponent<Image>();
        myTrans = GetComponent<RectTransform>();
        defaultScale = myTrans.sizeDelta;
        // Needs an active object named PuzzleGroundMng in the scene. Otherwise Find returns null
        // and GetComponent throws.
        puzzleGroundMng = GameObject.Find("PuzzleGroundMng").GetComponent<PuzzleGroundMng>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log(11);
        if (kind == Kind.PuzzleGround)
        {
            // Clearing currentPuzzlePiece afterwards means one carried piece can fill a slot only
            // once. isEnter then blocks dragging until the pointer leaves the slot.
            if (puzzleGroundMng.currentPuzzlePiece != null && puzzleGroundMng.currentPuzzlePiece.puzzleCount == puzzleCount)
            {
                isSet = true;
                puzzleGroundMng.answerCount++;
                puzzleGroundMng.currentPuzzlePiece.isSet = true;

                puzzleGroundMng.isEnter = true;
                puzzleGroundMng.currentPuzzlePiece.myTrans.sizeDelta = myTrans.sizeDelta;
                puzzleGroundMng.currentPuzzlePiece.myTrans.position = myTrans.position;
                puzzleGroundMng.currentPuzzlePiece = null;
            }

        }

        else
        {
            // Stopping by name first keeps only one copy of the loop running.
            StopCoroutine("AutoRayCastTargetTrue");
            StartCoroutine("AutoRayCastTargetTrue");
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log(111);
        if (kind == Kind.PuzzleGround)
        {
            puzzleGroundMng.isEnter = false;
        }
    }

    /// <summary>
    /// Every half second after it starts, turns raycasts back on, undoing what OnDrag turned off.
    /// It runs until it is stopped or its object is deactivated.
    /// </summary>
    IEnumerator AutoRayCastTargetTrue()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            GetComponent<Image>().raycastTarget = true;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (kind == Kind.PuzzlePiece)
        {
            // Set pieces are ignored, and so is any drag while the pointer is inside a matched
            // slot.
            if (puzzleGroundMng.isEnter == false)
            {
                if (isSet == false)
                {
                    GetComponent<Image>().raycastTarget = false;
                    myTrans.position = Input.mousePosition;
                    puzzleGroundMng.currentPuzzlePiece = this;
                }
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log(11);
        if (kind == Kind.PuzzleGround)
        {

        }
        // A piece let go off its slot is no longer carried, so a later hover over the slot does
        // not set it.
        else if (puzzleGroundMng.currentPuzzlePiece == this)
        {
            puzzleGroundMng.currentPuzzlePiece = null;
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
    }

}
