/*
 * Decides when a puzzle is solved. Goal components add to clearCount, and while it equals the
 * goalCount chosen from the current stage and puzzle, a timer runs and is shown on screen. Holding
 * that match for three seconds sets isClear, shows the Result panel and fades it in. A click after
 * that calls sceneMng.LoadSceneIngame(true). The static Instance lets other scripts reach the
 * counter and isClear.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Chap1GameMng : MonoBehaviour
{
    public GameObject Result;
    /// <summary>
    /// Set in Awake to the latest instance, so it is usable from other scripts' Start and Update
    /// but not earlier.
    /// </summary>
    public static Chap1GameMng Instance;
    public Text tTime;
    public SceneMng sceneMng;

    /// <summary>
    /// Rebuilt every frame: other scripts increment it and CheckGoal resets it to 0 at its end.
    /// </summary>
    public int clearCount;

    public int goalCount;

    public bool isClear;

    private float time;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Looks up how many goals must be lit for each stage and puzzle pair; a pair not listed
        // here leaves goalCount at its default of 0.
        switch (SingleTon.GetInstance().CurrentStage)
        {
            case 1:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        goalCount = 1;
                        break;
                    case 2:
                        goalCount = 1;
                        break;
                    case 3:
                        goalCount = 2;
                        break;
                }
                break;

            case 2:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        goalCount = 2;
                        break;
                    case 2:
                        goalCount = 1;
                        break;
                    case 3:
                        goalCount = 1;
                        break;
                }
                break;

            case 3:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        goalCount = 1;
                        break;
                    case 2:
                        goalCount = 1;
                        break;
                    case 3:
                        goalCount = 2;
                        break;
                    case 4:
                        goalCount = 1;
                        break;
                }
                break;

            case 4:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        goalCount = 1;
                        break;
                    case 2:
                        goalCount = 3;
                        break;
                    case 3:
                        goalCount = 4;
                        break;
                }
                break;

            case 5:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        goalCount = 1;
                        break;
                    case 2:
                        goalCount = 2;
                        break;
                    case 3:
                        goalCount = 2;
                        break;
                } break;


        }
    }

    private void Update()
    {
        CheckGoal();
    }

    private void CheckGoal()
    {
        if (!isClear)
        {
            // The match must hold on consecutive frames; any frame without it resets time to 0 and
            // hides the timer text.
            if (clearCount == goalCount)
            {
                if (tTime.gameObject.active == false)
                {
                    tTime.gameObject.SetActive(true);
                }
                time += Time.deltaTime;
                // "N1" shows one decimal place, e.g. 2.34 seconds displays as 2.3.
                tTime.text = time.ToString("N1");

            }
            else
            {
                if (tTime.gameObject.active == true)
                {
                    tTime.gameObject.SetActive(false);
                }
                time = 0;
                tTime.text = time.ToString("N1");
            }
            // Three seconds of unbroken match; at 0.02 s per frame that is 150 frames.
            if (time >= 3)
            {
                isClear = true;
                Result.SetActive(true);
                Result.transform.GetComponent<Image>().DOFade(1, 1.0f);
                Result.transform.GetChild(0).GetComponent<Image>().DOFade(1, 1.0f);
                Result.transform.GetChild(1).GetComponent<Image>().DOFade(1, 1.0f);
            }
        }
        // Runs whether or not the puzzle was cleared on this same frame, so a click is only acted
        // on once isClear is already true.
        if(isClear && Input.GetMouseButtonDown(0))
        {
            sceneMng.LoadSceneIngame(true);
        }
        // The reset comes after the comparison, so each frame's count only covers the increments
        // made since the last CheckGoal.
        clearCount = 0;
    }

}
