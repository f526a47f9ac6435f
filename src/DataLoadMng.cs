/*
 * Restores and saves the player position kept in the SingleTon object across scene loads. It also
 * rebuilds the inventory UI from the persistent Inventory list. CameraCtrl.Start calls DataLoad,
 * and IngameCtrl.PlayPuzzle calls DataSave before it leaves the scene. DataReset clears position,
 * start and puzzle progress.
 */
using UnityEngine;

public class DataLoadMng : MonoBehaviour
{
    public static DataLoadMng Instance;
    private void Awake()
    {
        // The first instance to wake keeps the static slot; later instances do not replace it,
        // even though they still run.
        if (Instance == null)
        {
            Debug.Log(1111);
            Instance = this;
        }
    }

    //데이터 로드할 위치
    public Transform cameraTrans;
    public Transform playerTrans;

    //임시 playerPos 변수
    public Vector3 playerPos;

    private void Start()
    {
    }

    //데이터 로드
    public void DataLoad()
    {
        Debug.Log(playerPos);

        //인벤토리 추가
        for (int i = 0; i < Inventory.GetInstance().itemList.Count; i++)
        {
            // This uses the kind-only overload of ItemAdd, which does not add to Inventory again,
            // so reloading does not duplicate the list it is looping over.
            InGameUIMng.Instance.ItemAdd(Inventory.GetInstance().itemList[i].kind);
        }

        playerTrans.position = SingleTon.GetInstance().playerPos;
        // The camera takes the player's exact position, z included. CameraCtrl.Start then adds its
        // -10 offset, so DataLoad must be called before that line.
        cameraTrans.position = playerTrans.position;
    }

    //데이터 저장 (씬 이동 시 호출..?)
    public void DataSave()
    {
        SingleTon.GetInstance().playerPos = playerTrans.position;
        Debug.Log(playerPos);

    }

    //모든 데이터 리셋
    public void DataReset()
    {
        SingleTon.GetInstance().playerPos = Vector2.zero;
        ObjectKind.IsGone = false;
        SingleTon.GetInstance().isStart = false;
        // Clears exactly five flags, so isPuzzle must hold at least five entries.
        for(int i = 0; i < 5; i++)
        {
            SingleTon.GetInstance().isPuzzle[i] = false;
        }
    }
}
