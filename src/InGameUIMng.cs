/*
 * Runs the in-game UI: a stack of popups, inventory slots, two animated choice buttons, and pause
 * and resume. Popups are the children of PopUpMom, indexed by KindPopUp, and each one shown is
 * pushed so that HidePopUp closes the most recent. ItemAdd creates an inventory slot from the
 * ItemInfo template under createRayer and fills it from ItemMng data or from another slot.
 * ShowSelect and HideSelect tween the buttons in and out, and HideSelect switches them off after
 * the tween ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameUIMng : MonoBehaviour
{
    public static InGameUIMng Instance;

    public ItemMng itemMng;
    public GameObject PopUpMom;

    /// <summary>
    /// Start rebuilds this array from PopUpMom's children in sibling order, replacing anything set
    /// in the inspector. Child i must therefore match KindPopUp value i (Puzzle 0, BagPopUp 1,
    /// PuzzleGround 2).
    /// </summary>
    public GameObject[] popUp;
    public enum KindPopUp
    {
        Puzzle,BagPopUp, PuzzleGround
    }
    public Stack<GameObject> currectPopup;

    public GameObject ItemInfo;
    public GameObject createRayer;
    public GameObject ItemGroup;

    public ItemInformation currentItem;
    public Image wearingItemImage;

    public GameObject SelectButton1;
    public GameObject SelectButton2;

    public bool isSelectOn;
    private void Awake()
    {
        // Assigned without a check, so the last InGameUIMng to wake becomes Instance.
        Instance = this;
    }
    void Start()
    {

        currectPopup = new Stack<GameObject>();
        popUp = new GameObject[PopUpMom.transform.childCount];
        for(int i = 0; i < PopUpMom.transform.childCount; i++)
        {
            popUp[i] = PopUpMom.transform.GetChild(i).gameObject;
        }

    }

    //팝업을 켜줌
    public void ShowPopUp(KindPopUp _kindPopUp)
    {
        // Showing the same popup twice pushes it twice, and two HidePopUp calls are then needed to
        // clear the stack.
        popUp[(int)_kindPopUp].SetActive(true);
        currectPopup.Push(popUp[(int)_kindPopUp]);
    }

    //팝업을 꺼줌
    public void HidePopUp()
    {
        // Pop on an empty stack throws InvalidOperationException, so this needs a popup opened
        // earlier.
        currectPopup.Pop().SetActive(false);
    }

    public void ShowPuzzlePopUp()
    {
        popUp[(int)KindPopUp.Puzzle].SetActive(true);
        currectPopup.Push(popUp[(int)KindPopUp.Puzzle]);
    }

    //인벤토리 아이템 추가 (오브젝트)
    public void ItemAdd(GameObject _Item)
    {
        // Looks up the picked object's ObjectKind.item in ItemMng. GetItemInfo returns null for a
        // kind absent from its table, and reading ShowImage on that null throws before the slot is
        // filled.
        GameObject temp = Instantiate(ItemInfo, Vector2.zero, Quaternion.identity);

        temp.SetActive(true);
        //아이템 크리에잏의 부모로 설정
        temp.transform.parent = createRayer.transform;
        //전체 아이템 매니저에서 정보 가져옴
        ItemMng.ItemInfo _ItemInfo = itemMng.GetItemInfo(_Item.GetComponent<ObjectKind>().item);


        //추가된 정보 갱신
        temp.GetComponent<ItemInformation>().showImage.sprite = _ItemInfo.ShowImage;
        temp.GetComponent<ItemInformation>().myToggle.group = ItemGroup.GetComponent<ToggleGroup>();
        temp.GetComponent<ItemInformation>().kind = _ItemInfo.kind;
        // Only this overload registers the slot with Inventory; DataLoad rebuilds the UI from that
        // list through the kind overload, which must not add again.
        Inventory.GetInstance().AddItem(temp.GetComponent<ItemInformation>());
    }

    //인벤토리 아이템 추가 (kind만 있을 때)
    public void ItemAdd(Item.ItemKind _Item)
    {
        // Builds a slot from a kind alone; the toggle group comes from ItemGroup as in the
        // GameObject overload.
        GameObject temp = Instantiate(ItemInfo, Vector2.zero, Quaternion.identity);

        temp.SetActive(true);
        //아이템 크리에잏의 부모로 설정
        temp.transform.parent = createRayer.transform;
        Debug.Log(_Item);
        //전체 아이템 매니저에서 정보 가져옴
        ItemMng.ItemInfo _ItemInfo = itemMng.GetItemInfo(_Item);

        //추가된 정보 갱신
        temp.GetComponent<ItemInformation>().showImage.sprite = _ItemInfo.ShowImage;
        temp.GetComponent<ItemInformation>().myToggle.group = ItemGroup.GetComponent<ToggleGroup>();
        temp.GetComponent<ItemInformation>().kind = _ItemInfo.kind;
    }

    //로드 임의
    public void ItemAdd(ItemInformation _Item)
    {
        // Copies sprite, toggle group and kind from an existing slot. The new slot joins the
        // source's group rather than ItemGroup's, and it is not added to Inventory.
        GameObject temp = Instantiate(ItemInfo, Vector2.zero, Quaternion.identity);

        temp.SetActive(true);
        // Setting transform.parent keeps the world position of Vector2.zero rather than a local
        // position under createRayer.
        temp.transform.parent = createRayer.transform;

        temp.GetComponent<ItemInformation>().showImage.sprite = _Item.showImage.sprite;
        temp.GetComponent<ItemInformation>().myToggle.group = _Item.myToggle.group;
        temp.GetComponent<ItemInformation>().kind = _Item.kind;
    }

    public void SetWearingImage(Image _image)
    {
        wearingItemImage.sprite = _image.sprite;
    }

    public void ShowSelect()
    {
        // IngameCtrl.Interaction reads this flag and does nothing while the buttons are showing.
        isSelectOn = true;
        // A HideSelect still waiting to turn the buttons off must not undo this.
        StopCoroutine("DelayActive");
        SelectButton1.SetActive(true);
        SelectButton2.SetActive(true);
        // Each button tweens over 1 second up to y 500 and fades to half alpha. HideSelect
        // reverses this down to y 465 and alpha 0.
        SelectButton1.transform.DOMove(new Vector3(570, 500), 1);
        SelectButton1.GetComponent<Image>().DOFade(0.5f,1);
        SelectButton2.transform.DOMove(new Vector3(830, 500), 1);
        SelectButton2.GetComponent<Image>().DOFade(0.5f, 1);
    }
    public void HideSelect()
    {
        isSelectOn = false;
        // The buttons stay active through the 1-second fade-out and are switched off only
        // afterwards. The coroutine is started by name so that ShowSelect's
        // StopCoroutine("DelayActive") can cancel it.
        StartCoroutine("DelayActive", false);
        SelectButton1.transform.DOMove(new Vector3(570, 465), 1);
        SelectButton1.GetComponent<Image>().DOFade(0, 1);
        SelectButton2.transform.DOMove(new Vector3(830, 465), 1);
        SelectButton2.GetComponent<Image>().DOFade(0, 1);
    }

    IEnumerator DelayActive(bool isActive)
    {
        // WaitForSeconds uses scaled time, so after SetPause sets timeScale to 0 the buttons stay
        // on until time resumes.
        yield return new WaitForSeconds(1);
        SelectButton1.SetActive(isActive);
        SelectButton2.SetActive(isActive);
    }

    //선택지(셀렉트)의 종류를 받아옴
    public void SetSelect(Select.Kind kind)
    {
        SelectButton1.GetComponent<Select>().kind = kind;
        SelectButton2.GetComponent<Select>().kind = kind;
    }
    //셀렉트의 텍스트 바꾸기
    public void SetStringSelect(string b1, string b2)
    {
        // The label is the Text on each button's first child, so a button's label must be its
        // child at index 0.
        SelectButton1.transform.GetChild(0).GetComponent<Text>().text = b1;
        SelectButton2.transform.GetChild(0).GetComponent<Text>().text = b2;
    }

    


    public void SetPause()
    {
        // With timeScale at 0, physics and scaled-time waits stop, but Update and UI input still
        // run, so SetResume can be reached from a button.
        Time.timeScale = 0;
    }
    public void SetResume()
    {
        Time.timeScale = 1;
    }
}
