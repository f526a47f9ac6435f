/*
 * Unlocks chapter buttons and shows the info panel of the chosen chapter, storing the choice in
 * SingleTon and in the static stagenum.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChapterMng : MonoBehaviour
{
    public GameObject[] chapterInfo;
    public Button[] chapButton;
    public GameObject Back;
    public static int stagenum;
    void Start()
    {
        for (int i = 0; i < SingleTon.GetInstance().ChapterNum; i++)
        {
            chapButton[i].interactable = true;
        }
    }

    public void SelectChapter(int chapter)
    {
        SingleTon.GetInstance().CurrentChapter = chapter ;
        stagenum = chapter;
        for(int i = 0 ; i <chapterInfo.Length ; i ++)
        {
            // Chapters are numbered from 1; a number with no matching panel leaves every panel
            // hidden.
            if(i==chapter-1)
            {
                // Switching Back off and on fires its disable and enable events, even if it was
                // already shown.
                Back.SetActive(false);
                Back.SetActive(true);
                chapterInfo[i].SetActive(true);
            }
            else
            {
                chapterInfo[i].SetActive(false);
            }
        }
    }
}
