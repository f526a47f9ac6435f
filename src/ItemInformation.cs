/*
 * An inventory slot. Whenever its toggle changes, whether turned on or off, the slot reports
 * itself to IngameCtrl.ItemSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInformation : MonoBehaviour
{
    //아이템 이미지
    public Image showImage;
    //토글
    public Toggle myToggle; 
    //아이템 종류
    public Item.ItemKind kind;

    void Start()
    {
        myToggle.onValueChanged.AddListener((bool a) => {
            IngameCtrl.Instance.ItemSelect(GetComponent<ItemInformation>());
        });
    }
}
