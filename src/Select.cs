/*
 * Handles the Yes and No buttons of a choice popup. kind picks what each answer does, and both
 * answers close the popup through uIMng.HideSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Select : MonoBehaviour {

    public StoryTellingMng storyTellingMng;
    public InGameUIMng uIMng;
    public Kind kind;
    public enum Kind
    {
        Intro,
        PuzzleGround,
        Puzzle,
        Event,
    }
    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SelectYes()
    {
        switch(kind)
        {
            case Kind.Intro:
                IngameCtrl.Instance.isOn = true;
                storyTellingMng.LoadIntroString();
                break;

            case Kind.PuzzleGround:
                uIMng.ShowPopUp(InGameUIMng.KindPopUp.PuzzleGround);
                break;

            case Kind.Puzzle:
                // The puzzle of the object that asked.
                SingleTon.GetInstance().CurrentPuzzle = storyTellingMng.currentObject.puzzleKind;
                // Set before PlayPuzzle; PuzzleGroundMng reads CurrentPuzzle to pick goalCount in
                // chapters 4 and 5.
                IngameCtrl.Instance.PlayPuzzle();
                break;

            case Kind.Event:
                // The answer travels only in isSelect: Yes and No both load the event text and
                // differ only in this flag.
                SingleTon.GetInstance().isSelect = true;
                storyTellingMng.LoadEventString();
                break;

            default:
                break;

        }

        uIMng.HideSelect();
    }

    public void SelectNo()
    {

        switch (kind)
        {
            case Kind.Intro:
                // The intro continues on either answer, with isOn recording the choice.
                IngameCtrl.Instance.isOn = false;
                storyTellingMng.LoadIntroString();
                break;

            // No on PuzzleGround or Puzzle only closes the popup.
            case Kind.PuzzleGround:
                break;

            case Kind.Puzzle:
                break;
            case Kind.Event:
                SingleTon.GetInstance().isSelect = false;
                storyTellingMng.LoadEventString();
                break;

            default:
                break;
        }

        uIMng.HideSelect();
    }
}
