/*
 * Runs one puzzle scene. At Start it decides how many pieces finish the puzzle, takes the current
 * stage's pieces from StageMng's ground object, hides those not yet collected according to
 * SingleTon.isPuzzle, counts the rest and fires story events for some counts. Each frame it checks
 * for a finished puzzle. On the first success it advances and saves chapter and stage, marks the
 * cleared stage and stores the inventory in PlayerPrefs, then waits for a click to load the stage
 * scene. It also times two hint messages against the story text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleGroundMng : MonoBehaviour {

    public StageMng stageMng;
    public SceneMng sceneMng;
    public GameObject touchToSkip;
    public GameObject[] puzzlePiece;
    
    public PuzzleGround currentPuzzlePiece; //뭐가 상호작용을 했나.
    public PuzzleGround currentPuzzleGround; 
    /// <summary>
    /// Raised by PuzzleGround on each match; the puzzle clears when it equals goalCount.
    /// </summary>
    public int answerCount;
    public int goalCount;
    public int puzzleCount;

    bool isClear;
    public bool isEnter;

    /// <summary>
    /// Seconds from scene start before the first hint; see GetPuzzleTimeCheck.
    /// </summary>
    public float getPuzzleTime;
    public float timer;

    /// <summary>
    /// Extra delay added to both hint deadlines. It starts at 1 and grows while story text is still
    /// typing.
    /// </summary>
    public float plusTime;

    int hintCount;
    // Use this for initialization
    void Start () {
        plusTime = 1;
        // Pieces needed to finish: 3 in most stages of chapters 1 to 3, 5 at chapter 2 stage 5,
        // and 4 at chapter 3 stage 5. Chapters 4 and 5 go by CurrentPuzzle instead, and any pair
        // not listed keeps goalCount's Inspector value.
        switch(SingleTon.GetInstance().CurrentChapter)
        {
            case 1:
                switch(SingleTon.GetInstance().CurrentStage)
                {
                    case 1: case 2: case 3: case 4: case 5:
                        goalCount = 3;
                        break;
                }
                break;

            case 2:
                switch (SingleTon.GetInstance().CurrentStage)
                {
                    case 1: case 2: case 3: case 4:
                        goalCount = 3;
                        break;

                    case 5:
                        goalCount = 5;
                        break;
                }
                break;

            case 3:
                switch (SingleTon.GetInstance().CurrentStage)
                {
                    case 1:
                        goalCount = 3;
                        break;
                    case 2:
                        goalCount = 3;
                        break;
                    case 3:
                        goalCount = 3;
                        break;

                    case 4:
                        goalCount = 3;
                        break;

                    case 5:
                        goalCount = 4;
                        break;
                }
                break;

            case 4:

                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        goalCount = 3;
                        break;
                    case 2:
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
                }
                break;
        }

        // Sized by goalCount, replacing any Inspector entries.
        puzzlePiece = new GameObject[goalCount];

        // Stages count from 1, so stage 1 reads the ground at index 0.
        int stageIndex = SingleTon.GetInstance().CurrentStage - 1;

        switch(SingleTon.GetInstance().CurrentChapter)
        {
            case 1:
            
                // Child 0 of the ground is skipped, and children 1 to childCount-1 become pieces 0
                // upward. For example, 4 children with isPuzzle {true, false, true} fill three
                // pieces, hide the second and leave puzzleCount at 2. Chapters 4 and 5 fill no
                // pieces here.
                for (int i = 0 ; i < stageMng.Chapter1Ground[stageIndex].transform.childCount - 1; i++)
                { 
                    puzzlePiece[i] = stageMng.Chapter1Ground[stageIndex].transform.GetChild(i + 1).gameObject;

                    if (SingleTon.GetInstance().isPuzzle[i] == false)
                    {
                        puzzlePiece[i].SetActive(false);
                    }

                    else
                    {
                        puzzleCount++;
                    }
                }

                break;
            case 2:

                for (int i = 0; i < stageMng.Chapter2Ground[stageIndex].transform.childCount - 1; i++)
                {
                    puzzlePiece[i] = stageMng.Chapter2Ground[stageIndex].transform.GetChild(i + 1).gameObject;

                    if (SingleTon.GetInstance().isPuzzle[i] == false)
                    {
                        puzzlePiece[i].SetActive(false);
                    }

                    else
                    {
                        puzzleCount++;
                    }
                }
                break;

            case 3:

                for (int i = 0; i < stageMng.Chapter3Ground[stageIndex].transform.childCount - 1; i++)
                {
                    Debug.Log(stageIndex);
                    puzzlePiece[i] = stageMng.Chapter3Ground[stageIndex].transform.GetChild(i + 1).gameObject;
                    if (SingleTon.GetInstance().isPuzzle[i] == false)
                    {
                        puzzlePiece[i].SetActive(false);
                    }

                    else
                    {
                        puzzleCount++;
                    }
                }
                break;
        }

        /////////퍼즐 누적개수
        if (puzzleCount == 1 && SingleTon.GetInstance().CurrentChapter == 1 && SingleTon.GetInstance().CurrentStage == 3)
        {
            // Events depend on how many pieces were already collected on entering: 1 in chapter 1
            // stage 3 gives event 7, and 2 in chapter 1 stage 5 gives 13. A count of 3 in chapter
            // 1 gives 8, 11 or 15 for stages 3, 4 and 5.
            StoryTellingMng.Instance.GetEvent(7);
        }

        if (puzzleCount == 2)
        {
            if(SingleTon.GetInstance().CurrentChapter == 1 && SingleTon.GetInstance().CurrentStage == 5)
            {
                StoryTellingMng.Instance.GetEvent(13);
            }
        }

        else if (puzzleCount == 3) // 포식자 , 쥐
        {
            if (SingleTon.GetInstance().CurrentChapter == 1)
            {
                if(SingleTon.GetInstance().CurrentStage == 3)
                {
                    StoryTellingMng.Instance.GetEvent(8); //코끼리
                }

                if (SingleTon.GetInstance().CurrentStage == 4)
                {
                    StoryTellingMng.Instance.GetEvent(11); //포식자라는 표지판 근접
                }

                if (SingleTon.GetInstance().CurrentStage == 5)
                {
                    StoryTellingMng.Instance.GetEvent(15); //인트로재방문 호표이동
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        GoalCheck();
        GetPuzzleTimeCheck();
    }

    /// <summary>
    /// Needs answerCount to equal goalCount exactly. touchToSkip is shown again every frame while
    /// it does. The saving block runs only on the first such frame, guarded by isClear, and after
    /// that any left click loads the stage scene through sceneMng.
    /// </summary>
    void GoalCheck()
    {
        if (answerCount == goalCount)
        {
            touchToSkip.SetActive(true);

            if (isClear == false)
            {
                // CurrentChapter and CurrentStage share ChapterNum's and StageNum's fields, so the
                // cleared stage is read before the step below.
                int chapter = SingleTon.GetInstance().CurrentChapter, stage = SingleTon.GetInstance().CurrentStage;
                // There are five stages per chapter: clearing chapter 1 stage 5 saves chapter 2
                // stage 1, and clearing chapter 1 stage 3 saves stage 4.
                if (SingleTon.GetInstance().StageNum == 5)
                {
                    SingleTon.GetInstance().ChapterNum++;
                    SingleTon.GetInstance().StageNum = 1;
                }

                else
                {
                    SingleTon.GetInstance().StageNum++;
                }

                // The values saved are the ones after advancing, not the stage just cleared.
                PlayerPrefs.SetInt("StageNum", SingleTon.GetInstance().StageNum);
                PlayerPrefs.SetInt("ChapterNum", SingleTon.GetInstance().ChapterNum);

                //PlayerPrefs에 클리어한 스테이지 이름 넣기
                switch (chapter)
                {
                    // Each cleared stage gets its own key set to 1, chosen by the chapter and
                    // stage read before advancing. Chapters above 3 set no key.
                    case 1:
                        switch (stage)
                        {
                            case 1:
                                PlayerPrefs.SetInt("rabbit", 1);
                                break;
                            case 2:
                                PlayerPrefs.SetInt("deer", 1);
                                break;
                            case 3:
                                PlayerPrefs.SetInt("daram", 1);
                                break;
                            case 4:
                                PlayerPrefs.SetInt("snake", 1);
                                break;
                            case 5:
                                PlayerPrefs.SetInt("tiger", 1);
                                break;
                        }
                        break;
                    case 2:
                        switch (stage)
                        {
                            case 1:
                                PlayerPrefs.SetInt("wolf", 1);
                                break;
                            case 2:
                                PlayerPrefs.SetInt("jungal", 1);
                                break;
                            case 3:
                                PlayerPrefs.SetInt("cat", 1);
                                break;
                            case 4:
                                PlayerPrefs.SetInt("mouse", 1);
                                break;
                            case 5:
                                PlayerPrefs.SetInt("sasm", 1);
                                break;
                        }
                        break;
                    case 3:
                        switch (stage)
                        {
                            case 1:
                                PlayerPrefs.SetInt("sau", 1);
                                break;
                            case 2:
                                PlayerPrefs.SetInt("nimo", 1);
                                break;
                            case 3:
                                PlayerPrefs.SetInt("ssol", 1);
                                break;
                            case 4:
                                PlayerPrefs.SetInt("dol", 1);
                                break;
                            case 5:
                                PlayerPrefs.SetInt("gore", 1);
                                break;
                        }
                        break;
                }

                //아이템 정보는 스테이지 클리어 이후마다 저장
                for (int i = 0; i < Inventory.GetInstance().itemList.Count; i++)
                {
                    // The inventory is stored as keys Item0 to ItemN-1, each holding an item's
                    // kind as an int, plus ItemCount = N. For example, two items write Item0,
                    // Item1 and ItemCount 2. Keys past N from a larger earlier save remain but
                    // fall outside ItemCount.
                    PlayerPrefs.SetInt("Item" + i,(int) Inventory.GetInstance().itemList[i].kind);
                }

                PlayerPrefs.SetInt("ItemCount", Inventory.GetInstance().itemList.Count);
                
            }
            isClear = true;
        }

        if (Input.GetMouseButtonDown(0) && isClear)
        {
            sceneMng.LoadSceneStage();
        }
    }

    /// <summary>
    /// Shows two hints, first LoadGetHintString(false) and then true, each once, with hintCount
    /// recording how many have gone out. While the story text effect has not reported last, time
    /// past a deadline is added to plusTime, pushing that hint back by as long as the text kept
    /// typing. With getPuzzleTime 5 and the text already done, the hints come at 6 s and 21 s. If
    /// the text types until 7 s, plusTime reaches 3 and the first hint comes at 8 s.
    /// </summary>
    void GetPuzzleTimeCheck() // 메세지할거 2번 1회는 기다려~5초 그다음 15초후 2회차
    {
        timer += Time.deltaTime;

        if (StoryTellingMng.Instance.textEffect.last == false)
        {
            if (timer >= getPuzzleTime && hintCount == 0)
            {
                plusTime += Time.deltaTime;
            }

            else if(timer >= getPuzzleTime + 15f && hintCount == 1)
            {
                plusTime += Time.deltaTime;
            }
        }

        if (StoryTellingMng.Instance.textEffect.last == true) // 타자위 끝나면
        {
            if (timer >= getPuzzleTime + plusTime && hintCount == 0)
            {
                StoryTellingMng.Instance.LoadGetHintString(false);
                hintCount++;
            }

            else if (timer >= getPuzzleTime + plusTime + 15f && hintCount == 1)
            {
                StoryTellingMng.Instance.LoadGetHintString(true);
                hintCount++;
            }
        }
    }
}
