/*
 * Drives the dialogue shown in the in-game scene: replies to object clicks, the intro and its
 * completion text, story events with yes/no branches, opening events when a stage starts, and
 * puzzle hints. Public methods are reached through the static Instance and pick a section of an
 * XML text resource from SingleTon's chapter, stage, event and choice plus this object's fields.
 * The lines found are handed to textEffect for printText, with StartPlayText for the first line
 * and StartPlayNextText for each further one, and the last call often passes a UI callback such as
 * ShowSelect. Every loader returns the Text element whose Index attribute equals
 * textEffect.nextCount at the moment of the call, so each chain begins by setting nextCount to 0.
 * LoadString must fill isItem, isWearingItem, isPuzzle, kind and currentObject before the chapter
 * handlers run, because the handlers and LoadXml read those fields instead of taking them as
 * arguments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.IO;
using System.Text;
using DG.Tweening;

/// <summary>
/// Attached to one scene object; the Inspector references below must all be assigned, since no
/// method checks them for null before use.
/// </summary>
public class StoryTellingMng : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one copy wakes, the one that wakes last is the one kept here.
    /// </summary>
    public static StoryTellingMng Instance;

    /// <summary>
    /// Chapter 1 compares its puzzleCount with goalCount to choose the PuzzleGround text, and
    /// LoadGetHintString checks that many isPuzzle flags.
    /// </summary>
    public PuzzleGroundMng puzzleGroundMng; //이브퍼즐 관리
    public TextAsset xmlfile;

    /// <summary>
    /// Its LoadSceneChapter is the callback on the final line of ComplateString, so the scene
    /// change happens only after the completion text.
    /// </summary>
    public SceneMng scene; //씬전환 매니저

    /// <summary>
    /// Supplies choice labels, selection kinds and the ShowSelect and ShowPuzzlePopUp methods used
    /// as callbacks after text chains.
    /// </summary>
    public InGameUIMng uiMng; //UI매니저

    /// <summary>
    /// Besides printing, its nextCount is the line cursor that every XML loader here matches
    /// against a Text element's Index, and its allDelayTime sets the longer wait in DelayStart.
    /// </summary>
    public TextEffect textEffect; //한글자씩 텍스트 출력 클래스
    public Text printText; //텍스트 출력할 객체

    //플레이 정보
    int chapter; //현재 챕터
    int stage; //현재 스테이지
    /// <summary>
    /// Stays 0 until the first Item click shows the intro line, after which LoadString raises it;
    /// ComplateString sets it to 999 so LoadIntroXml switches to the completion section and the
    /// Item intro never fires again.
    /// </summary>
    public int countText; //문장 수
    public int puzzleCount;

    /// <summary>
    /// Copied from ObjectKind.CheckWearingItem in LoadString and read again by each chapter
    /// handler; LoadXml reads it to choose between the isWearingItem and IsItem sections.
    /// </summary>
    bool isWearingItem; //아이템 착용여부 체크
    /// <summary>
    /// Copied from the clicked object; LoadXml has a parameter of the same name that hides this
    /// field, and the chapter handlers fill it from here.
    /// </summary>
    bool isItem; //아이템을 쓰는 오브젝트 체크
    /// <summary>
    /// Cleared on every LoadString and set only on the Hammer branch just before LoadXml is called,
    /// so only that call reads the IsPuzzle section.
    /// </summary>
    bool isPuzzle; //누를시 퍼즐 판넬 띄우기 체크

    /// <summary>
    /// LoadXml reads its item for the sentence prefix on every call, and Chapter1 reads and clears
    /// its isEvent flag.
    /// </summary>
    public ObjectKind currentObject;
    /// <summary>
    /// Copy of currentObject.kind that the chapter switches test and LoadXml turns into an element
    /// name.
    /// </summary>
    ObjectKind.Kind kind;
    System.Action call; //팝업 띄울 때 ShowSelectUI 함수 같이 콜백 처리 위해 사용

    private void Awake()
    {
        // Awake runs before any Start in the scene, so other objects can reach Instance from their
        // own Start methods.
        Instance = this;
    }

    private void Start()
    {
        // Starts the stage-opening event; DelayStart waits before showing text, and
        // SingleTon.isStart keeps it from starting twice.
        LoadStartEventString();
        // Resets the intro counter whenever the scene starts, overriding any value given in the
        // Inspector for this public field.
        countText = 0;
    }

    /// <summary>
    /// Click entry point: records the object's state in fields, resets the line cursor, calls the
    /// handler for SingleTon.CurrentChapter, and then, for an Item object while countText is 0,
    /// also starts the intro line. A chapter outside 1 to 3 reaches no handler, and the Item check
    /// still runs afterwards.
    /// </summary>
    public void LoadString(ObjectKind objectKind)
    {
        // These assignments must come before the chapter call, because the handlers and LoadXml
        // read the fields instead of taking arguments.
        isItem = objectKind.isItem;
        // Read here and again inside each handler before it branches, so both reads see the same
        // worn-item state unless it changes between them.
        isWearingItem = objectKind.CheckWearingItem();

        kind = objectKind.kind;
        // Stored for LoadXml, which reads currentObject.item even for plain clicks, and for the
        // isEvent check in Chapter1.
        currentObject = objectKind;

        // Reset so that a previous Hammer click cannot make LoadXml read the IsPuzzle section for
        // this object.
        isPuzzle = false;

        // Every chain starts at Text Index 0; without this reset the loaders would look up
        // whatever index the previous chain left in nextCount.
        textEffect.nextCount = 0;

        //챕터별 호출 분리
        if (SingleTon.GetInstance().CurrentChapter == 1)
            Chapter1();
        else if (SingleTon.GetInstance().CurrentChapter == 2)
            Chapter2();
        else if (SingleTon.GetInstance().CurrentChapter == 3)
            Chapter3();

        //첫 클릭 시 인트로 텍스트
        if(objectKind.kind == ObjectKind.Kind.Item && countText == 0)
        {
            // With countText at 0, LoadIntroXml reads the Intro section when IngameCtrl.isOn is
            // false and the IsOn section when it is true; the increment below stops later Item
            // clicks from showing it again.
            uiMng.SetSelect(Select.Kind.Intro);
            // The Intro selection kind is set before the line starts, ahead of the ShowSelect
            // callback passed with it.
            textEffect.StartPlayText(printText, LoadIntroXml(countText), false, uiMng.ShowSelect);
            countText++;
        }
    }

   

    /// <summary>
    /// Chooses chapter 1 text in priority order: a pending stage event on the object, then item use
    /// split by worn or not worn and Hammer or not, then plain clicks by kind. A kind with no case
    /// in the switch that applies starts no text.
    /// </summary>
    void Chapter1()
    {
        // Only stages 1 and 4 have an event here; on other stages an object with isEvent set falls
        // through to its normal text and keeps the flag.
        if (currentObject.isEvent)
            switch (SingleTon.GetInstance().CurrentStage)
            {
                // Clears the object's flag so the next click gives normal text, stores event 2 for
                // LoadEventXml and the later LoadEventString, and returns so no other text starts
                // over the event's lead-in.
                case 1: //book
                    // Cleared before any text starts, so a second click on the object, even during
                    // the lead-in, already takes the normal path.
                    currentObject.SetEvent(false);
                    SingleTon.GetInstance().CurrentEvent = 2;
                    uiMng.SetStringSelect("(꽃을 꺾는다)", "(까치발을 든다)");
                    uiMng.SetSelect(Select.Kind.Event);
                    // The first argument true selects the Before block and makes the second
                    // argument irrelevant; the single line ends on ShowSelect, and the answer to
                    // the choice is played later by LoadEventString using event 2.
                    textEffect.StartPlayText(printText, LoadEventXml(true, false), false, uiMng.ShowSelect);
                    return;

                // Same sequence as stage 1 with event 10 and its own two labels.
                case 4:
                    currentObject.SetEvent(false);
                    SingleTon.GetInstance().CurrentEvent = 10;
                    uiMng.SetStringSelect("왜 그러세요?", "앗 저건!");
                    uiMng.SetSelect(Select.Kind.Event);
                    textEffect.StartPlayText(printText, LoadEventXml(true, false), false, uiMng.ShowSelect);
                    return;
            }

        //지팡이 아이템에 반응 부분
        if (isItem)
        {
            //지팡이를 착용했을 때만 텍스트 반응
            isWearingItem = currentObject.CheckWearingItem();
            Debug.Log(isWearingItem);
            // The value re-read just above is the one LoadXml uses to choose between the
            // isWearingItem and IsItem sections.
            if(isWearingItem)
            {
                //Package 작동인지 Item 작동인지 체크
                if (currentObject.item == Item.ItemKind.Hammer)
                //퍼즐 반응 텍스트
                {
                    isPuzzle = true; //< 이브 퍼즐을 맞추러 갈거냐고 물어보기 위해서 추가한 변수
                    // Labels and the Puzzle selection kind are set before the text, ahead of the
                    // ShowSelect callback on the puzzle line.
                    uiMng.SetStringSelect("풀까…?", "좀 더 둘러볼래…");
                    uiMng.SetSelect(Select.Kind.Puzzle);
                    // Tree, Grass, Marble and Water each load Dialog1 from the IsPuzzle section;
                    // any other kind starts no text but still leaves the puzzle labels, selection
                    // kind and isPuzzle set.
                    switch (kind)
                    {
                        case ObjectKind.Kind.Tree:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                        case ObjectKind.Kind.Grass:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                        case ObjectKind.Kind.Marble:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                        case ObjectKind.Kind.Water:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                    }
                    call = uiMng.ShowPuzzlePopUp;
                }
                else //아이템 전용 반응
                {
                    // A worn item other than the Hammer: LoadXml reads the isWearingItem section
                    // and puts the item's Korean name from GetItemKindString in front of the
                    // sentence; only Tree and Grass respond.
                    switch (kind)
                    {
                        case ObjectKind.Kind.Tree:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                            break;
                        case ObjectKind.Kind.Grass:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                            break;
                    }
                }
            //지팡이를 착용하지 않은 상태에서 아이템을 사용한 반응
            }
            else
            {
                //아이템 전용 반응
                switch (kind)
                {
                    // Item not worn: text comes from the IsItem section without any prefix, for
                    // all four chapter 1 scenery kinds.
                    case ObjectKind.Kind.Tree:
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                        break;
                    case ObjectKind.Kind.Grass:
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                        break;
                    case ObjectKind.Kind.Marble:
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                        break;
                    case ObjectKind.Kind.Water:
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                        break;
                }
            }
        }
        //Package 대상이 아닌 그냥 오브젝트를 클릭해서 나오는 텍스트
        else
        {
            // Plain clicks read the IsNotItem section, since the isItem field passed to LoadXml is
            // false here.
            switch (kind)
            {
                case ObjectKind.Kind.Tree:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                    break;
                case ObjectKind.Kind.Grass:
                    // Three lines from Grass Dialog1: the first two pass true and the last false.
                    // Each LoadXml argument is evaluated when its own call is made, matching Text
                    // Index against nextCount as it stands at that moment.
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), true); 
                    textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), true);
                    textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), false);
                    break;
                case ObjectKind.Kind.Marble:
                    // Random.Range with int arguments excludes the upper bound, so this picks
                    // Dialog1 or Dialog2 with equal chance.
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, Random.Range(1, 3)));
                    break;
                case ObjectKind.Kind.PuzzleGround: //이브 퍼즐 필드(스테이지 1)
                    //이브 퍼즐을 맞추러 갈거냐고 물어보기 위해서 추가하는 부분 
                    XmlInfo temp = SetTempXml();
                    // The prompt from SetTempXml has an empty name and a fixed question; the
                    // selection kind and labels are set before any text so the ShowSelect at the
                    // end of the chain presents them.
                    uiMng.SetSelect(Select.Kind.PuzzleGround);
                    uiMng.SetStringSelect("맞춰볼래!", "아니야…");
                    // Until puzzleCount reaches goalCount, three Dialog1 lines play and then the
                    // prompt; once they are equal a single Dialog2 line plays, still ending on
                    // ShowSelect. Example: goalCount 3 and puzzleCount 2 takes the first branch.
                    if (puzzleGroundMng.puzzleCount != puzzleGroundMng.goalCount)
                    {
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), true);
                        textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), true);
                        textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), true);
                        textEffect.StartPlayNextText(printText, temp, false, uiMng.ShowSelect);
                    }
                    else
                    {
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 2), false, uiMng.ShowSelect);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Chapter 2 click handler with the same item and wear structure as chapter 1 but no
    /// stage-event check; its scenery kinds are Tree, Grass, Oasis and Cactus, and plain clicks add
    /// Bone.
    /// </summary>
    void Chapter2()
    {
        //지팡이 아이템에 반응 부분
        if (isItem)
        {
            //지팡이를 착용했을 때만 텍스트 반응
            isWearingItem = currentObject.CheckWearingItem();
            Debug.Log(isWearingItem);
            // Every branch under a used item here, Hammer, other worn item and unworn item, covers
            // the same four kinds with Dialog1.
            if (isWearingItem)
            {
                //Package 작동인지 Item 작동인지 체크
                if (currentObject.item == Item.ItemKind.Hammer)
                //퍼즐 반응 텍스트
                {
                    // Set before the switch so each LoadXml call below reads the IsPuzzle section.
                    isPuzzle = true; //< 이브 퍼즐을 맞추러 갈거냐고 물어보기 위해서 추가한 변수
                    uiMng.SetStringSelect("풀까…?", "좀 더 둘러볼래…");
                    uiMng.SetSelect(Select.Kind.Puzzle);
                    switch (kind)
                    {
                        case ObjectKind.Kind.Tree:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                        case ObjectKind.Kind.Grass:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                        case ObjectKind.Kind.Oasis:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                        case ObjectKind.Kind.Cactus:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                    }
                    call = uiMng.ShowPuzzlePopUp;
                }
                else //아이템 전용 반응
                {
                    // Unlike chapter 1, the non-Hammer worn path also answers for Oasis and
                    // Cactus, each prefixed with the item's Korean name.
                    switch (kind)
                    {
                        case ObjectKind.Kind.Tree:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                            break;
                        case ObjectKind.Kind.Grass:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                            break;
                        case ObjectKind.Kind.Oasis:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                            break;
                        case ObjectKind.Kind.Cactus:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                            break;
                    }
                }
                //지팡이를 착용하지 않은 상태에서 아이템을 사용한 반응
            }
            else
            {
                //아이템 전용 반응
                switch (kind)
                {
                    case ObjectKind.Kind.Tree:
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                        break;
                    case ObjectKind.Kind.Grass:
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                        break;
                    case ObjectKind.Kind.Oasis:
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                        break;
                    case ObjectKind.Kind.Cactus:
                        textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                        break;
                }
            }
        }
        //Package 대상이 아닌 그냥 오브젝트를 클릭해서 나오는 텍스트
        else
        {
            // Plain clicks here do not include Grass, so a Grass object without an item starts no
            // text in chapter 2.
            switch (kind)
            {
                case ObjectKind.Kind.Tree:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                    break;
                case ObjectKind.Kind.Cactus:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                    break;
                // Bone plays two Dialog1 lines and Oasis three; Tree and Cactus play one.
                case ObjectKind.Kind.Bone:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), true);
                    textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), false);
                    break;
                case ObjectKind.Kind.Oasis:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), true);
                    textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), true);
                    textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), false);
                    break;
                case ObjectKind.Kind.PuzzleGround: //이브 퍼즐 필드(스테이지 2)
                    // No puzzleCount check as in chapter 1: one Dialog1 line, then the SetTempXml
                    // prompt ending on ShowSelect whatever the puzzle progress.
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), true);
                    XmlInfo temp = SetTempXml();
                    // Selection kind and labels are set after the first line starts but before the
                    // prompt line that carries ShowSelect.
                    uiMng.SetSelect(Select.Kind.PuzzleGround);
                    uiMng.SetStringSelect("맞춰볼래!", "아니야…");
                    textEffect.StartPlayNextText(printText, temp, false, uiMng.ShowSelect);
                    break;
            }
        }
    }
    /// <summary>
    /// Chapter 3 click handler: a used item gives text only when it is worn and is the Hammer, for
    /// Coral, Clam and Seaweeds; every other item state starts nothing. Plain clicks cover Coral,
    /// Clam, Stone, Seaweeds and PuzzleGround.
    /// </summary>
    void Chapter3()
    {
        if (isItem)
        {
            //지팡이를 착용했을 때만 텍스트 반응
            isWearingItem = currentObject.CheckWearingItem();
            Debug.Log(isWearingItem);
            // With no branch for a non-Hammer or unworn item, those clicks leave the previous text
            // in place.
            if (isWearingItem)
            {
                //Package 작동인지 Item 작동인지 체크
                if (currentObject.item == Item.ItemKind.Hammer)
                //퍼즐 반응 텍스트
                {
                    // Set before LoadXml so the IsPuzzle section is read, as in the other
                    // chapters.
                    isPuzzle = true; //< 이브 퍼즐을 맞추러 갈거냐고 물어보기 위해서 추가한 변수
                    uiMng.SetStringSelect("풀까…?", "좀 더 둘러볼래…");
                    uiMng.SetSelect(Select.Kind.Puzzle);
                    switch (kind)
                    {
                        case ObjectKind.Kind.Coral:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                        case ObjectKind.Kind.Clam:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                        case ObjectKind.Kind.Seaweeds:
                            textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), false, uiMng.ShowSelect);
                            break;
                    }
                    call = uiMng.ShowPuzzlePopUp;
                }
            }
        }
        //Package 대상이 아닌 그냥 오브젝트를 클릭해서 나오는 텍스트
        else
        {
            switch (kind)
            {
                case ObjectKind.Kind.Coral:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                    break;
                case ObjectKind.Kind.Clam:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1));
                    break;
                // Stone plays three Dialog1 lines from IsNotItem and Seaweeds two; Coral and Clam
                // play one.
                case ObjectKind.Kind.Stone:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), true);
                    textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), true);
                    textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), false);
                    break;
                case ObjectKind.Kind.Seaweeds:
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), true);
                    textEffect.StartPlayNextText(printText, LoadXml(kind, isItem, 1), false);
                    break;
                case ObjectKind.Kind.PuzzleGround: //이브 퍼즐 필드(스테이지 3)
                    // Same shape as chapter 2: one line, then the prompt ending on ShowSelect,
                    // with no check on puzzle progress.
                    textEffect.StartPlayText(printText, LoadXml(kind, isItem, 1), true);
                    XmlInfo temp = SetTempXml();
                    uiMng.SetSelect(Select.Kind.PuzzleGround);
                    uiMng.SetStringSelect("맞춰볼래!", "아니야…");
                    textEffect.StartPlayNextText(printText, temp, false, uiMng.ShowSelect);
                    break;
            }
        }
    }

    //시작할때 인트로 출력
    public void LoadIntroString()
    {
        // Line cursor back to Text Index 0 before the first intro line.
        textEffect.nextCount = 0;
        // isOn decides the chain length, five lines when true and six when false. LoadIntroXml
        // only asks whether countText is 0, below 999 or not, so with isOn false it reads Intro at
        // countText 0 and IsOnFalse after the first Item click.
        if(IngameCtrl.Instance.isOn)
        {
            textEffect.StartPlayText(printText, LoadIntroXml(countText), true);
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), true);
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), true);
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), true);
            // The final line passes ComplateString as its callback, which moves on to the
            // completion text.
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), false, ComplateString);
        }
        else if(!IngameCtrl.Instance.isOn)
        {
            textEffect.StartPlayText(printText, LoadIntroXml(countText), true);
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), true);
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), true);
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), true);
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), true);
            // Same ending as the isOn branch, one line later.
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), false, ComplateString);
        }
    }
    /// <summary>
    /// Plays the completion text after the intro and then changes scene through
    /// scene.LoadSceneChapter.
    /// </summary>
    public void ComplateString()
    {
        //인트로 완료텍스트
        countText = 999;
        // The 999 set just above is the value that sends LoadIntroXml to its IsOnComplate section
        // whatever isOn is, and it also stops LoadString from showing the Item intro again.
        textEffect.nextCount = 0;
        textEffect.StartPlayText(printText, LoadIntroXml(countText), true);
        // One first line, sixty in this loop and one final line make 62 requests in total; when
        // the section has no Text for a requested index, LoadIntroXml returns null for it.
        for (int i = 0; i < 60; i++)
        {
            textEffect.StartPlayNextText(printText, LoadIntroXml(countText), true);
        }
        // The scene change is the callback of the last line, so it waits for the whole chain.
        textEffect.StartPlayNextText(printText, LoadIntroXml(countText), false, scene.LoadSceneChapter);
    }

    /// <summary>
    /// Plays the answer after a choice: SingleTon.isSelect picks the Yes or No block of the current
    /// chapter and event in EventStory, and each case fixes how many lines are requested. A chapter
    /// or event with no case here plays nothing.
    /// </summary>
    public void LoadEventString()
    {
        // Starts the answer at Text Index 0 of the chosen block.
        textEffect.nextCount = 0;
        // Copied once so every line in the chain reads the same block even if isSelect changes
        // while the text plays.
        bool select = SingleTon.GetInstance().isSelect;
        // Only chapters 1 to 3 are handled; the event numbers come from Chapter1, GetEvent or
        // DelayStart, which store them in CurrentEvent.
        switch (SingleTon.GetInstance().CurrentChapter)
        {
            case 1:
                switch (SingleTon.GetInstance().CurrentEvent)
                {
                    // For event 1, Yes requests three lines and No four; each count is the number
                    // of Text elements asked of that block, and the final call passes false.
                    case 1: //필드 둘러보기
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    // Event 2 is the one Chapter1 sets for the stage 1 object event; Yes requests
                    // four lines and No three.
                    case 2://아하 + 꽃을 꺾는다.
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 3://호랑이류 출현 위협
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    // Event 4 is the stage 2 opening event from DelayStart; Yes requests six lines
                    // and No four.
                    case 4://엄마~! 꺄악
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 5://작은 호랑이 흉내를 내자
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        }
                        break;
                    case 6://약 + 더 도와줄까? 불 필요
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    // Event 7 requests three lines whichever choice was made, yet still passes
                    // select, so the Yes or No block is read.
                    case 7://어떤 방법으로 퍼즐을 풀었나요?
                        textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                        textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        break;
                    case 8: //??? 2 너무 작아 볼 수가 없어
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 9: //??? 2
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    // Event 10 is the one Chapter1 sets for the stage 4 object event; Yes requests
                    // three lines and No four.
                    case 10://??? 맞춰줘 그러세요?
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 11://앗 + ??? 잡았다!
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        }
                        break;
                    case 12://끝나가나 봐
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 13://보구나~
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 14://필드 벗어나기전 조언
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        }
                        break;
                    case 15://힌트
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 16://모험가의 조건!
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                        }
                        break;
                }
                break;
            // Chapter 2 handles events 1 to 11, which include the 1, 3, 7 and 9 that DelayStart
            // stores for that chapter.
            case 2:
                switch (SingleTon.GetInstance().CurrentEvent)
                {
                    case 1: //2 필드 둘러보기
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 2://2 너 풀었니? 첫 풀이 실패
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 3://2 오 맞았네
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 4://잘 맞았네
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 5://드릴까?
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    // Event 6 requests five lines regardless of the choice, but the choice still
                    // picks the block.
                    case 6://??? 재밌어~
                        textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                        textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                        textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        break;
                    case 7://어때?
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 8://외로웠어?
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 9://물 조심
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 10://네가 중요
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 11://슬슬 갈까?
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                }
                break;
            // Chapter 3 handles events 1 to 12; DelayStart stores 1, 3, 5, 7 and 9 for it.
            case 3:
                switch (SingleTon.GetInstance().CurrentEvent)
                {
                    case 1: //3 필드 둘러보기
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 2://엥? 그거 맞니?
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 3://드릴까? 필요없음
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 4://이히히 장난 ??? 스테이지로 유도
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 5://물건 보고가려네
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 6://싹 다 많이 모아왔구나
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 7://똥이네~
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 8://그러네… 이 돌은 가치없다.
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 9://대체 뭔데
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 10://?? 돌덩이네..
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    case 11://나가자 이제 너가 만든 세상이야
                        if (select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        else if(!select)
                        {
                            textEffect.StartPlayText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), true);
                            textEffect.StartPlayNextText(printText, LoadEventXml(false, select), false);
                        }
                        break;
                    // The only event with a single line; select still decides whether it comes
                    // from Yes or No.
                    case 12: //마지막 대사
                        textEffect.StartPlayText(printText, LoadEventXml(false, select), false);
                        break;
                }
                break;
        }
    }

    //어둠이 물러나는 게임 시작 이벤트 텍스트
    public void LoadStartEventString()
    {
        // Once DelayStart has set isStart, later calls start nothing for as long as the flag stays
        // true.
        if (!SingleTon.GetInstance().isStart)
        {
            // Started by name, so the string must match the DelayStart method exactly; a mismatch
            // is not caught when compiling and the coroutine simply does not run.
            StartCoroutine("DelayStart");
        }
    }

    //이브 퍼즐 힌트 출력 텍스트
    public void LoadGetHintString(bool isAfter = false)
    {
        // Hints are built in code rather than read from XML, yet the cursor is reset like the
        // other entry points.
        textEffect.nextCount = 0;
        int firstUnsolved = -1;
        string goStr = string.Empty;

        // Only chapter 1 has hints; any other chapter leaves without starting text.
        switch (SingleTon.GetInstance().CurrentChapter)
        {
            case 1:
                // firstUnsolved ends as the index of the first false entry among the first
                // goalCount puzzles. It stays -1 when all are solved, and then nothing is shown.
                for (int i = 0; i < puzzleGroundMng.goalCount; i++)
                {
                    if (!SingleTon.GetInstance().isPuzzle[i])
                    {
                        firstUnsolved = i;
                        break;
                    }
                }
                // The hint depends on which puzzle is the first unsolved one. isPuzzle must hold
                // at least goalCount entries for the loop above. Example: isPuzzle {true, false,
                // false} with goalCount 3 gives 1 and the street-puzzle hint.
                switch (firstUnsolved)
                {
                    case 0:
                        // Puzzle 0's place word depends on the stage: stage 1 points to marble,
                        // stages 2, 3 and 5 to trees, stage 4 to bushes.
                        switch (SingleTon.GetInstance().CurrentStage)
                        {
                            case 1:
                                goStr = "대리석";
                                break;
                            case 2:
                            case 3:
                                goStr = "나무";
                                break;
                            case 4:
                                goStr = "수풀";
                                break;
                            case 5:
                                goStr = "나무";
                                break;
                        }
                        // isAfter picks the shorter wording; both put a fixed phrase after the
                        // place word and use the 웃음 face.
                        if (!isAfter)
                        {
                            textEffect.StartPlayText(printText, SetTempXml(goStr + "쪽으로 가보는 것이 좋을 것 같아요!", "웃음"));
                        }
                        else
                        {
                            textEffect.StartPlayText(printText, SetTempXml(goStr + "쪽으로 가요!", "웃음"));
                        }
                        break;
                    // Puzzle 1 gives one of two random street hints, or a fixed line with the 기본
                    // face when isAfter is true.
                    case 1:
                        if (!isAfter)
                        {
                            textEffect.StartPlayText(printText, SetXmlStreetPuzzle());
                        }
                        else
                        {
                            textEffect.StartPlayText(printText, SetTempXml("이브 님, 이 끝에서 저 끝까지 쭉 둘러보도록 해요!", "기본"));
                        }
                        break;
                    // Puzzle 2 has its own stage table: stages 1 and 2 water, stage 3 grass, stage
                    // 4 marble, stage 5 bushes, in the same two wordings.
                    case 2:
                        switch (SingleTon.GetInstance().CurrentStage)
                        {
                            case 1:
                            case 2:
                                goStr = "물";
                                break;
                            case 3:
                                goStr = "풀";
                                break;
                            case 4:
                                goStr = "대리석";
                                break;
                            case 5:
                                goStr = "수풀";
                                break;
                        }
                        if (!isAfter)
                        {
                            textEffect.StartPlayText(printText, SetTempXml(goStr + "쪽으로 가보는 것이 좋을 것 같아요!", "웃음"));
                        }
                        else
                        {
                            textEffect.StartPlayText(printText, SetTempXml(goStr + "쪽으로 가요!", "웃음"));
                        }
                        break;
                    // All of the first goalCount puzzles solved gives no hint; a first unsolved
                    // index of 3 or more has no case and shows nothing either.
                    case -1:
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Returns one of two fixed hint lines at random, both built by the two-argument SetTempXml
    /// with its fixed speaker.
    /// </summary>
    public XmlInfo SetXmlStreetPuzzle()
    {
        // Integer Random.Range excludes the maximum, so random is 1 or 2 and exactly one of the
        // two ifs below replaces the initial XmlInfo.
        int random = Random.Range(1, 3);

        XmlInfo possibleHint = new XmlInfo();

        if (random == 1) 
        {
            possibleHint = SetTempXml("조금 더 둘러보면 퍼즐이 나올거에요.", "웃음");
        }

        if (random == 2)
        {
            possibleHint = SetTempXml("우리는 땅바닥을 샅샅히 뒤지며 가는 편이 좋을 것 같은데요?", "기본");
        }

        return possibleHint;
    }

    //이벤트 텍스트 수행
    public void GetEvent(int _event)
    {
        // Starts the lead-in of event 7 or 8 with its choice labels; any other number only stores
        // CurrentEvent and resets the cursor.
        textEffect.nextCount = 0;
        // Stored before loading, because LoadEventXml reads CurrentEvent from SingleTon, and
        // LoadEventString reads it again when the answer plays.
        SingleTon.GetInstance().CurrentEvent = _event;
        switch (_event)
        {
            case 7: //너무 빨라서 못 봤어 뒷부분
                uiMng.SetStringSelect("손바닥 크기도 안될 것 같은데…", "톡 건드리면 부서질 것 같은데.");
                uiMng.SetSelect(Select.Kind.Event);
                // Two Before lines; the second carries ShowSelect, after the labels and Event kind
                // were set above.
                textEffect.StartPlayText(printText, LoadEventXml(true, true), true);
                textEffect.StartPlayNextText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                break;
            case 8: //가벼웠을 것 같은데 뒷부분
                uiMng.SetStringSelect("진짜 엄청나게 작아서……", "너무 빨라서 제대로 못 봤어.");
                uiMng.SetSelect(Select.Kind.Event);
                textEffect.StartPlayText(printText, LoadEventXml(true, true), true);
                textEffect.StartPlayNextText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                break;
        }
    }

    //XML 정보를 별도의 XmlInfo 객체로 묶어버림
    public XmlInfo ReturnXmlInfo(XmlReader reader, bool isPlus = false, string beforeStr = "")
    {
        // Builds one XmlInfo from the attributes of the Text element the reader is on. With
        // isPlus, beforeStr goes in front of the sentence, so a Stick gives 나뭇가지 followed by the
        // stored text; a null beforeStr followed by += leaves just the sentence, since C#
        // concatenation treats null as empty.
        XmlInfo tempXml = new XmlInfo();
        tempXml.name = reader.GetAttribute("name");

        if (!isPlus)
        {
            tempXml.sentence = reader.GetAttribute("sentence");
        }
        else if (isPlus)
        {
            tempXml.sentence = beforeStr;
            tempXml.sentence += reader.GetAttribute("sentence");
        }

        // face is copied only when the attribute exists, so an element without it leaves the value
        // XmlInfo's constructor gives.
        if (reader.GetAttribute("face") != null)
        {
            tempXml.face = reader.GetAttribute("face");
        }

        return tempXml;
    }

    //일반 대사 XML로드
    public XmlInfo LoadXml(ObjectKind.Kind kinds, bool isItem, int Index = 1)
    {
        // Element name under the chosen section, from GetKindString; Mouse maps to Animal and None
        // to null.
        string kindsString = GetKindString(kinds);
        // Read from currentObject on every call, even for plain clicks, so currentObject must be
        // set first; LoadString does this before any handler runs.
        string itemString = GetItemKindString(currentObject.item);
        TextAsset textAsset = new TextAsset();

        // Resources.Load and parsing run on every call, so a three-line chain loads and reads the
        // chapter file three times.
        switch (SingleTon.GetInstance().CurrentChapter)
        {
            case 1:
                textAsset = Resources.Load("Chapter1") as TextAsset;
                break;
            case 2:
                textAsset = Resources.Load("Chapter2") as TextAsset;
                break;
            case 3:
                textAsset = Resources.Load("Chapter3") as TextAsset;
                break;
        }
        

        // The asset text is turned into UTF-8 bytes and wrapped in a MemoryStream so XmlReader can
        // read it as a stream.
        var convertText = System.Text.Encoding.UTF8.GetBytes(textAsset.text);
        MemoryStream memoryStream = new MemoryStream(convertText);
        XmlReader reader = XmlReader.Create(memoryStream);

        // Section choice: isItem false reads IsNotItem; an unworn item reads IsItem; a worn item
        // reads IsPuzzle when isPuzzle is set and isWearingItem otherwise. isWearingItem and
        // isPuzzle are fields and must be set before the call.
        if (isItem)
        {
            if (isWearingItem)
            {
                if (isPuzzle)
                {
                    // Each nested loop reads forward to the next start tag it wants and then keeps
                    // reading from there; none stops at the end of its parent element. So the
                    // first Text after the matching Dialog start whose Index equals nextCount is
                    // returned, even if it sits in a later element.
                    while (reader.Read())
                    {
                        if (reader.IsStartElement("IsPuzzle"))
                        {
                            while (reader.Read())
                            {
                                if (reader.IsStartElement(kindsString))
                                {
                                    while (reader.Read())
                                    {
                                        // IsStartElement compares the whole name, so Dialog1 does
                                        // not match Dialog10; Index 2 reads Dialog2.
                                        if (reader.IsStartElement("Dialog" + Index.ToString()))
                                        {
                                            while (reader.Read())
                                            {
                                                // Every Text element reached before the match must
                                                // carry an integer Index attribute: a missing one
                                                // makes int.Parse throw ArgumentNullException and a
                                                // non-number throws FormatException.
                                                if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                                {
                                                    return ReturnXmlInfo(reader);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    while (reader.Read())
                    {
                        // This path runs for a worn item that is not the Hammer, since the Hammer
                        // branches set isPuzzle first.
                        if (reader.IsStartElement("isWearingItem"))
                        {
                            while (reader.Read())
                            {
                                if (reader.IsStartElement(kindsString))
                                {
                                    while (reader.Read())
                                    {
                                        if (reader.IsStartElement("Dialog" + Index.ToString()))
                                        {
                                            while (reader.Read())
                                            {
                                                if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                                {
                                                    Debug.Log(itemString);
                                                    // The item's Korean name from GetItemKindString goes
                                                    // in front of the stored sentence.
                                                    return ReturnXmlInfo(reader, true, itemString);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // An unworn item reads IsItem and gets no prefix.
                while (reader.Read())
                {
                    if (reader.IsStartElement("IsItem"))
                    {
                        while (reader.Read())
                        {
                            if (reader.IsStartElement(kindsString))
                            {
                                while (reader.Read())
                                {
                                    if (reader.IsStartElement("Dialog" + Index.ToString()))
                                    {
                                        while (reader.Read())
                                        {
                                            if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                            {
                                                return ReturnXmlInfo(reader);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (!isItem)
        {
            Debug.Log(Index);
            // Plain clicks read IsNotItem, with the same forward-only search.
            while (reader.Read())
            {
                if (reader.IsStartElement("IsNotItem"))
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement(kindsString))
                        {
                            while (reader.Read())
                            {
                                if (reader.IsStartElement("Dialog" + Index.ToString()))
                                {
                                    while (reader.Read())
                                    {
                                        if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                        {
                                            return ReturnXmlInfo(reader);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Reached when the document ends with no matching Text; the handlers pass this null
        // straight to textEffect.
        return null;
    }
    //인트로 XML로드
    public XmlInfo LoadIntroXml(int Count)
    {
        // Reads IntroFile on every call; Count only selects the section, and the line within it is
        // the Text in Dialog1 whose Index equals nextCount.
        TextAsset textAsset = Resources.Load("IntroFile") as TextAsset;
        var convertText = System.Text.Encoding.UTF8.GetBytes(textAsset.text);
        MemoryStream memoryStream = new MemoryStream(convertText);
        XmlReader reader = XmlReader.Create(memoryStream);

        // Only name and sentence are filled in below; face keeps XmlInfo's default.
        XmlInfo temp = new XmlInfo();

        // Sections are checked in order: not on with Count 0 reads Intro; on with Count below 999
        // reads IsOn; not on with Count below 999 reads IsOnFalse; anything else, so Count 999 or
        // more, reads IsOnComplate. Example: isOn true and Count 999 fails the first three tests
        // and reads IsOnComplate.
        if (!IngameCtrl.Instance.isOn && Count == 0)
        {
            while (reader.Read())
            {
                if (reader.IsStartElement("Intro"))
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement("Dialog1"))
                        {
                            while (reader.Read())
                            {
                                // A Text without a numeric Index makes int.Parse throw, as in
                                // LoadXml.
                                if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                {
                                    temp.name = reader.GetAttribute("name");
                                    Debug.Log(reader.GetAttribute("name"));
                                    temp.sentence = reader.GetAttribute("sentence");
                                    return temp;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (IngameCtrl.Instance.isOn && Count < 999)
        {
            while (reader.Read())
            {
                // Also reached with countText 0 while isOn is true, so the Item intro in
                // LoadString reads this section in that case.
                if (reader.IsStartElement("IsOn"))
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement("Dialog1"))
                        {
                            while (reader.Read())
                            {
                                if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                {
                                    temp.name = reader.GetAttribute("name");
                                    Debug.Log(reader.GetAttribute("Index"));
                                    temp.sentence = reader.GetAttribute("sentence");
                                    return temp;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (!IngameCtrl.Instance.isOn && Count < 999)
        {
            while (reader.Read())
            {
                // Reached only with isOn false and Count other than 0 and below 999.
                if (reader.IsStartElement("IsOnFalse"))
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement("Dialog1"))
                        {
                            while (reader.Read())
                            {
                                if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                {
                                    temp.name = reader.GetAttribute("name");
                                    Debug.Log(reader.GetAttribute("name"));
                                    temp.sentence = reader.GetAttribute("sentence");
                                    return temp;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            while (reader.Read())
            {
                // Reached for Count of 999 or more, the value ComplateString sets.
                if (reader.IsStartElement("IsOnComplate"))
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement("Dialog1"))
                        {
                            while (reader.Read())
                            {
                                if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                {
                                    temp.name = reader.GetAttribute("name");
                                    temp.sentence = reader.GetAttribute("sentence");

                                    return temp;
                                }
                            }
                        }
                    }
                }
            }
        }
        

        // No matching Text anywhere after the section start.
        return null;
    }

    //이벤트 텍스트 로드용
    public XmlInfo LoadEventXml(bool before, bool isSelect)
    {
        // Reads EventStory and walks Chapter number, Event number, then Before, Yes or No, then
        // the Text with Index equal to nextCount. before wins over isSelect: GetEvent, DelayStart
        // and Chapter1 pass true for the lead-in, and LoadEventString passes false with the
        // player's choice.
        TextAsset textAsset = Resources.Load("EventStory") as TextAsset;
        var convertText = System.Text.Encoding.UTF8.GetBytes(textAsset.text);
        MemoryStream memoryStream = new MemoryStream(convertText);
        XmlReader reader = XmlReader.Create(memoryStream);

        XmlInfo tempReturnXmlInfo = new XmlInfo();

        while (reader.Read())
        {
            // Element names are compared whole, built from CurrentChapter, so chapter 1 reads
            // Chapter1.
            if (reader.IsStartElement("Chapter" + SingleTon.GetInstance().CurrentChapter.ToString()))
            {
                while (reader.Read())
                {
                    // Whole-name comparison means Event1 does not match Event10, so event numbers
                    // of two digits are safe.
                    if (reader.IsStartElement("Event" + SingleTon.GetInstance().CurrentEvent.ToString()))
                    {
                        // This loop reads one node and then a branch loop takes over; the branch
                        // loops read to the end of the document, so the outer loops end right
                        // after them.
                        while (reader.Read())
                        {
                            if (before)
                            {
                                while (reader.Read())
                                {
                                    // The same forward search as LoadXml: a Text with the wanted
                                    // Index after the Before start is returned even if it lies
                                    // past the end of that block.
                                    if (reader.IsStartElement("Before"))
                                    {
                                        while (reader.Read())
                                        {
                                            if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                            {
                                                return ReturnXmlInfo(reader);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (isSelect)
                            {
                                // isSelect true reads the Yes block and false the No block.
                                while (reader.Read())
                                {
                                    if (reader.IsStartElement("Yes"))
                                    {
                                        while (reader.Read())
                                        {
                                            if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                            {
                                                return ReturnXmlInfo(reader);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (!isSelect)
                            {
                                while (reader.Read())
                                {
                                    if (reader.IsStartElement("No"))
                                    {
                                        while (reader.Read())
                                        {
                                            if (reader.IsStartElement("Text") && (int.Parse(reader.GetAttribute("Index")) == textEffect.nextCount))
                                            {
                                                return ReturnXmlInfo(reader);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Null when no Text with the wanted Index follows the block start.
        return null;
    }

    //게임이 시작 했을 때 대화 출력 -> 조금의 텀을 주어 대화를 자연스럽게 이어줌
    IEnumerator DelayStart()
    {
        // Set before the first yield; StartCoroutine runs the coroutine up to that yield at once,
        // so a second call to LoadStartEventString, even in the same frame, already sees the flag.
        SingleTon.GetInstance().isStart = true;

        // Each chapter and stage pair waits, resets the cursor, stores its event number, sets its
        // choice labels and Event kind, and plays the event's Before text ending on ShowSelect. A
        // pair without a case only sets isStart.
        switch (SingleTon.GetInstance().CurrentChapter)
        {
            case 1:
                switch (SingleTon.GetInstance().CurrentStage)
                {
                    case 1:
                        // Short wait for stages whose opening event needs no earlier text to
                        // finish.
                        yield return new WaitForSeconds(1f);
                        // Reset after the wait, because other text can run during it and leave
                        // nextCount elsewhere.
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 1;
                        uiMng.SetStringSelect("많이 낡았네.", "조금 긴장되는 것 같기도…");
                        uiMng.SetSelect(Select.Kind.Event);
                        // Stage 1 plays two Before lines and puts ShowSelect on the second; the
                        // other stages play one line that carries it.
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true);
                        textEffect.StartPlayNextText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 2:
                        // The two waits total allDelayTime when that is at least 8 seconds:
                        // allDelayTime 12 gives 8 plus 4. Below 8 the second wait is zero or
                        // negative and resumes on a following frame, so the delay stays at about 8
                        // seconds.
                        yield return new WaitForSeconds(8f);
                        yield return new WaitForSeconds(textEffect.allDelayTime - 8f);
                        textEffect.nextCount = 0;
                        // Stage 2 opens event 4, which LoadEventString answers with six or four
                        // lines.
                        SingleTon.GetInstance().CurrentEvent = 4;
                        uiMng.SetStringSelect("왜 못 풀었어?", "편하게 이브라고 불러.");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true);
                        textEffect.StartPlayNextText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 3:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 6;
                        uiMng.SetStringSelect("왜?", "작은 동물인가 보네.");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 4:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 9;
                        uiMng.SetStringSelect("이상한 냄새가 나서 싫어.", "뭔데?");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 5:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 12;
                        uiMng.SetStringSelect("사람 손이라도 타는 거야?", "특별한 호랑이?");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                }
                break;
            case 2:
                switch (SingleTon.GetInstance().CurrentStage)
                {
                    case 1:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 1;
                        uiMng.SetStringSelect("비닐 쓰면 숨 못 쉬지 않아?", "새로운 컨셉 이야?");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 2:
                        yield return new WaitForSeconds(8f);
                        yield return new WaitForSeconds(textEffect.allDelayTime - 8f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 3;
                        uiMng.SetStringSelect("맛있어서 좋아해.", "그저 그래.");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    // Chapter 2 has no case for stage 3, so entering that stage shows no opening
                    // event although isStart is still set.
                    case 4:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 7;
                        uiMng.SetStringSelect("가방이 움직이는 게 아니야, 바보야.", "애옹이가 배고픈가 봐.");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 5:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 9;
                        uiMng.SetStringSelect("그다음은 어디야?", "신발에 모래 들어갈 일은 없겠네.");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                }
                break;
            case 3:
                switch (SingleTon.GetInstance().CurrentStage)
                {
                    case 1:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 1;
                        uiMng.SetStringSelect("아가미가 생긴 기분이야.", "산소 대신 물 들이마시는 느낌?");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 2:
                        yield return new WaitForSeconds(8f);
                        yield return new WaitForSeconds(textEffect.allDelayTime - 8f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 3;
                        uiMng.SetStringSelect("왜 그렇게 생각해?", "별 거 아닌데…….");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 3:
                        // Chapter 3 uses the longer allDelayTime wait for both stage 2 and stage
                        // 3.
                        yield return new WaitForSeconds(8f);
                        yield return new WaitForSeconds(textEffect.allDelayTime - 8f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 5;
                        uiMng.SetStringSelect("그 정도로 진화하지는 않았는데.", "또 독성 생물인 거지?");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 4:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 7;
                        uiMng.SetStringSelect("왜? 무슨 일 있어?", "또 장난이면 혼낼 거야.");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                    case 5:
                        yield return new WaitForSeconds(1f);
                        textEffect.nextCount = 0;
                        SingleTon.GetInstance().CurrentEvent = 9;
                        uiMng.SetStringSelect("마지막이라고?", "그러게.");
                        uiMng.SetSelect(Select.Kind.Event);
                        textEffect.StartPlayText(printText, LoadEventXml(true, true), true, uiMng.ShowSelect);
                        break;
                }
                break;
        }
    }

    //인터페이스용 변수 체크
    string GetKindString(ObjectKind.Kind kinds)
    {
        // Maps an object kind to the element name LoadXml searches for; names match the enum
        // except Mouse, and None or any kind not listed returns null.
        string returnStr = null;

        switch (kinds)
        {
            case ObjectKind.Kind.Item:
                returnStr = "Item";
                break;
            case ObjectKind.Kind.NoLoad:
                returnStr = "NoLoad";
                break;
            // Mouse objects read their text from the Animal element.
            case ObjectKind.Kind.Mouse:
                returnStr = "Animal";
                break;
            case ObjectKind.Kind.Tree:
                returnStr = "Tree";
                break;
            case ObjectKind.Kind.Grass:
                returnStr = "Grass";
                break;
            case ObjectKind.Kind.Water:
                returnStr = "Water";
                break;
            case ObjectKind.Kind.Marble:
                returnStr = "Marble";
                break;
            case ObjectKind.Kind.PuzzleGround:
                returnStr = "PuzzleGround";
                break;
            case ObjectKind.Kind.Cactus:
                returnStr = "Cactus";
                break;
            case ObjectKind.Kind.Bone:
                returnStr = "Bone";
                break;
            case ObjectKind.Kind.Oasis:
                returnStr = "Oasis";
                break;
            case ObjectKind.Kind.Coral:
                returnStr = "Coral";
                break;
            case ObjectKind.Kind.Clam:
                returnStr = "Clam";
                break;
            case ObjectKind.Kind.Stone:
                returnStr = "Stone";
                break;
            case ObjectKind.Kind.Seaweeds:
                returnStr = "Seaweeds";
                break;
            case ObjectKind.Kind.None:
                break;
        }
        return returnStr;
    }
    string GetItemKindString(Item.ItemKind kinds)
    {
        // Korean item name used as the sentence prefix on the worn-item path; Hammer, Stick, Plank
        // and Hand are listed, and any other kind gives null, which the prefix concatenation
        // treats as empty.
        string returnStr = null;

        switch(kinds)
        {
            case Item.ItemKind.Hammer:
                returnStr = "망치";
                break;
            case Item.ItemKind.Stick:
                returnStr = "나뭇가지";
                break;
            case Item.ItemKind.Plank:
                returnStr = "널판지";
                break;
            case Item.ItemKind.Hand:
                returnStr = "장갑이";
                break;
        }

        return returnStr;
    }


    //그냥 필드 XmlInfo
    public XmlInfo SetTempXml()
    {
        // Builds the puzzle prompt without reading XML; face is not set, so it keeps XmlInfo's
        // default.
        XmlInfo temp = new XmlInfo();

        temp.name = string.Empty;
        // The fixed question used as the final line before ShowSelect on every PuzzleGround click.
        temp.sentence = "퍼즐을 맞추시겠습니까?";

        return temp;
    }

    /// <summary>
    /// Hint overload: fixed speaker name with the given sentence and face, used by
    /// LoadGetHintString and SetXmlStreetPuzzle.
    /// </summary>
    public XmlInfo SetTempXml(string _str, string _face)
    {
        XmlInfo temp = new XmlInfo();

        // Every hint line shows this same speaker, whatever the chapter or stage.
        temp.name = "야훼";
        temp.sentence = _str;
        temp.face = _face;

        return temp;
    }

    /// <summary>
    /// Overload with all three fields taken from the arguments, for lines that need a speaker other
    /// than the fixed one.
    /// </summary>
    public XmlInfo SetTempXml(string _name, string _str, string _face)
    {
        XmlInfo temp = new XmlInfo();

        temp.name = _name;
        temp.sentence = _str;
        temp.face = _face;

        return temp;
    }

}
