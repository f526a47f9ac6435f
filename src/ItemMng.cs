using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Looks up item sprite and description by kind in the inspector-filled itemInfo array.
/// </summary>
public class ItemMng : MonoBehaviour
{
    public static ItemMng Instance;

    //하드 코딩 : 아이템 리스트 만드는 로직 예비시간 없어서 넣지 못함
    //Json을 사용하여 리스트를 만드는 방식을 권장
    [System.Serializable]
    public class ItemInfo
    {
        public Item.ItemKind kind;
        public Sprite ShowImage;
        public string explain;
    }

    public ItemInfo[] itemInfo;
    public Text explainText;
    public Image showImage;

    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
    }


    //아이템 정보 반환
    public ItemInfo GetItemInfo(Item.ItemKind kind)
    {
        for(int i = 0; i < itemInfo.Length; i++)
        {
            if(itemInfo[i].kind == kind)
            {
                return itemInfo[i];
            }
        }
        return null;
    }


    //아이템 란에 아이템 정보 띄움
    public void ShowItemInfo(Item.ItemKind kind)
    {
        for (int i = 0; i < itemInfo.Length; i++)
        {
            // Keeps looping after a match, so with duplicate kinds the last entry is shown.
            if (itemInfo[i].kind == kind)
            {
                explainText.text = itemInfo[i].explain;
                showImage.sprite = itemInfo[i].ShowImage;
            }
        }
    }

    //미사용
    public void LoadItem()
    {

    }
    
}
