/*
 * At start, turns on the current stage's object and its ground object for chapters 1 to 3, each
 * picked from Inspector arrays by CurrentStage minus 1. Other chapters turn on nothing.
 * PuzzleGroundMng later takes its pieces from the same ground object.
 */
using UnityEngine;

public class StageMng : MonoBehaviour {

    public GameObject[] Chapter1;
    public GameObject[] Chapter2;
    public GameObject[] Chapter3;


    public GameObject[] Chapter1Ground;
    public GameObject[] Chapter2Ground;
    public GameObject[] Chapter3Ground;

   
    // Use this for initialization
    void Start () {



        Debug.Log(SingleTon.GetInstance().CurrentStage - 1);
        switch (SingleTon.GetInstance().CurrentChapter)
        {
            case 1:
                // Stage 3 of chapter 1 turns on Chapter1[2] and Chapter1Ground[2]; a stage past
                // the array length throws IndexOutOfRangeException.
                Chapter1[SingleTon.GetInstance().CurrentStage - 1].SetActive(true);
                Chapter1Ground[SingleTon.GetInstance().CurrentStage - 1].SetActive(true);
                break;

            case 2:
                Chapter2[SingleTon.GetInstance().CurrentStage - 1].SetActive(true);
                Chapter2Ground[SingleTon.GetInstance().CurrentStage - 1].SetActive(true);
                break;

            case 3:
                Chapter3[SingleTon.GetInstance().CurrentStage - 1].SetActive(true);
                Chapter3Ground[SingleTon.GetInstance().CurrentStage - 1].SetActive(true);
                break;
        }
    }

    // Update is called once per frame
    void Update () {
    }
}
