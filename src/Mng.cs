using UnityEngine;
using UnityEngine.SceneManagement;

public class Mng : MonoBehaviour
{
    public SceneMng sceneMng;
    public static Mng Instance;
    public Transform goalPos;
    public GameObject gameClear;

    private void Awake()
    {
        // The last Mng to wake is the one BoxOb.BoxBurst reads the goal position from.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Once the clear screen is active, any click loads the in-game scene.
        if (gameClear.active && Input.GetMouseButtonDown(0))
        {
            sceneMng.LoadSceneIngame(true);
        }
    }
}
