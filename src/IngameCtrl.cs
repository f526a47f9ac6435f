/*
 * Coordinates play in a stage. Interaction casts a ray from the player along the joystick's last
 * direction and, for an object with ObjectKind, loads its story text. It may then pick up the
 * object as an item or start a puzzle, and it may hide the object. Puzzles save the player
 * position and fade to a chapter puzzle scene. Back_With_Unlock raises the unlocked stage count
 * before returning to stage select. Item selection and wearing pass the chosen slot to ItemMng,
 * the player controller and the UI.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IngameCtrl : MonoBehaviour
{
    public static IngameCtrl Instance;

    //오브젝트
    public GameObject[] gone;

    public TextEffect textEffect;
    public ItemMng itemMng;
    public Fade fade;
    public DataLoadMng dataLoadMng;
    public StoryTellingMng storyTellingMng;
    public InGameUIMng uiMng;
    public JoyStickSetting joyStickSetting;
    ResourseMng resourseMng;
    public GameObject puzzlePopup;


    private void Awake()
    {
        // Assigned without a check, so the last IngameCtrl to wake becomes Instance.
        Instance = this;
    }
    private void Start()
    {
        // Replaces any inspector value with the InGameUIMng on this same GameObject, so the two
        // components must share one object.
        uiMng = GetComponent<InGameUIMng>();
        resourseMng = GetComponent<ResourseMng>();
    }

    public PlayerCtrl pCon;
    public GameObject currentObject;
    public ItemInformation wearingItem;
    private void Update()
    {
        // A ray matching Interaction's ray, drawn in the Scene view each frame.
        Debug.DrawRay(joyStickSetting.playerTrans.position + joyStickSetting.lastVector.normalized / 3, joyStickSetting.lastVector.normalized);
        if(Input.GetKeyDown(KeyCode.Z))
        {
            // Each press of Z adds 1 to timeScale, giving 1, 2, 3 and so on; X puts it back to 1.
            Time.timeScale++;
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            Time.timeScale = 1;
        }
    }

    //단순 백
    public void Justback()
    {
        SceneManager.LoadScene("StageSelect");
    }
    //퍼즐을 풀고왔을 때 다음 스테이지로 해제
    public void Back_With_Unlock()
    {

        int stageNum = SingleTon.GetInstance().StageNum;
        int currentStage = SingleTon.GetInstance().CurrentStage; //현재 클리어한 스테이지 저장
        // Unlocks up to one past the stage just cleared, never lowering progress already reached,
        // and caps it at 4; e.g. clearing stage 2 gives 3, and stage 4 or 5 gives 4.
        if(stageNum < currentStage+1)
        {
            stageNum = currentStage + 1;
        }
        if(stageNum >= 4)
        {
            stageNum = 4;
        }
        SingleTon.GetInstance().StageNum = stageNum;
        SceneManager.LoadScene("StageSelect");
    }
    

    public int puzzleCount;



    //상호작용
    RaycastHit2D hit;
    public bool isOn;
    public void Interaction()
    {
        // The origin is a third of a unit ahead of the player along the facing direction. With no
        // distance given, the ray has unlimited length, while JoyStickSetting's marker ray stops
        // at 1 unit, so this can reach objects that do not show the marker.
        if (hit = Physics2D.Raycast(joyStickSetting.playerTrans.position + joyStickSetting.lastVector.normalized / 3, joyStickSetting.lastVector.normalized))
        {
            currentObject = hit.transform.gameObject;
        }
        else
        {
            currentObject = null;
        }
        //긁혔을 때 오브젝트 스크립트를 가지면
        if ((currentObject != null) && currentObject.GetComponent<ObjectKind>() != null && !InGameUIMng.Instance.isSelectOn)
        {
            //긁힌 오브젝트 정보 받아옴.
            ObjectKind objectKind = currentObject.GetComponent<ObjectKind>();
            
            // While textEffect.last is false, the call does nothing at all: no story text, no
            // pickup and no hiding.
            if (textEffect.last)
            {
                //스토리 텔링 호출
                storyTellingMng.LoadString(objectKind);
               
                //아이템이 필요없으면서 아이템이거나, 착용중일 때
                if ((!objectKind.emptyItem && currentObject.CompareTag("Item")) || objectKind.CheckWearingItem())
                {
                    // Pickup runs for an Item-tagged object that does not need an item, or when
                    // objectKind.CheckWearingItem() returns true.
                    FindItem();
                }

                //오브젝트 없애기
                if (currentObject.GetComponent<ObjectKind>().isGone)
                {
                    currentObject.SetActive(false);
                }
            }
        }
    }

    //퍼즐 플레이 불 
    public void PlayPuzzle()
    {
        // Chapter 0 counts as chapter 1, so the scene loaded is "Chapter1Puzzle".
        if (SingleTon.GetInstance().CurrentChapter == 0)
        SingleTon.GetInstance().CurrentChapter = 1;
        // The position is saved before the fade so that DataLoad can put the player back here on
        // return.
        dataLoadMng.DataSave();
        fade.PlayFadeOut("Chapter" + SingleTon.GetInstance().CurrentChapter + "Puzzle");
    }

    public void ShowPopUp(int _KindPopUp)
    {
        // The int from a UI event is cast straight to KindPopUp, so it must be 0 to 2 or ShowPopUp
        // indexes outside popUp.
        uiMng.ShowPopUp((InGameUIMng.KindPopUp)_KindPopUp);
    }

    //뒤로 가기
    public void PlayBackspace()
    {
        uiMng.HidePopUp();
    }

    //아이템을 찾음
    void FindItem()
    {

        Debug.Log(currentObject.GetComponent<ObjectKind>().item);
        switch (currentObject.GetComponent<ObjectKind>().item)
        {
            //도구 일일 시
            case Item.ItemKind.Hammer:
            case Item.ItemKind.Stick:
            case Item.ItemKind.Plank:
                // Tools are matched by kind against Inventory, so picking up a second hammer adds
                // nothing, though the object can still be hidden below.
                bool isAlreadyHave = false;
                for (int i = 0; i < Inventory.GetInstance().itemList.Count; i++)
                {
                    if (Inventory.GetInstance().itemList[i].kind == currentObject.GetComponent<ObjectKind>().item)
                    {
                        isAlreadyHave = true;
                        break;
                    }
                }

                //습득하지 않았을 때 습득
                if (!isAlreadyHave)
                {
                    uiMng.ItemAdd(currentObject);
                }
                if (currentObject.GetComponent<ObjectKind>().isGone)
                {
                    currentObject.SetActive(false);
                }
                break;

                //퍼즐일 시
            case Item.ItemKind.Puzzle:
                SingleTon.GetInstance().CurrentPuzzle = currentObject.GetComponent<ObjectKind>().puzzleKind;
                // Every puzzle object records its puzzleKind, but only one with
                // ObjectKind.Kind.None starts the puzzle scene.
                if (currentObject.GetComponent<ObjectKind>().kind == ObjectKind.Kind.None)
                {
                    // A static flag shared by all ObjectKind instances; DataReset sets it back to
                    // false.
                    ObjectKind.IsGone = true;
                    PlayPuzzle();
                }
                break;
        }
    }

    //아이템 선택
    public void ItemSelect(ItemInformation _Item)
    {
        // Kept until ItemWearing is called, which equips this kind on the player and shows its
        // image.
        wearingItem = _Item;
        itemMng.ShowItemInfo(_Item.kind);
    }
    public void ItemWearing()
    {
        Debug.Log("!!!!");
        pCon.wearingItem = wearingItem.kind;
        uiMng.SetWearingImage(wearingItem.showImage);
    }
    public void ItemUse()
    {
        switch (pCon.wearingItem)
        {
            case Item.ItemKind.Hammer:
                break;
            case Item.ItemKind.Stick:
            case Item.ItemKind.Plank:
                break;
        }
    }
}
