/*
 * Serves buttons that change scenes. Each method first sets shared state in DataLoadMng or
 * SingleTon, then passes the scene name to Fade, which plays a fade-out. Start sets fullscreen
 * 1280x720, 60 frames per second and normal time scale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneMng : MonoBehaviour
{
    public Fade fade;

    public List<GameObject> SpriteArr = new List<GameObject>();
    void Start()
    {
        Screen.SetResolution(1280,720,true);
        Application.targetFrameRate = 60;
        Time.timeScale = 1.0f;
    }
    public void LoadReScene()
    {

        // Reloads the current scene by build index right away, with no fade.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }
    public void LoadSceneIngame(bool isPuzzle = false)
    {
        if (DataLoadMng.Instance != null) 
        {
            DataLoadMng.Instance.DataLoad();
        }
        if (isPuzzle)
        {
            // CurrentPuzzle counts from 1, so puzzle 3 marks isPuzzle[2]. It must be at least 1.
            SingleTon.GetInstance().isPuzzle[SingleTon.GetInstance().CurrentPuzzle -1] = true;
        }

        fade.PlayFadeOut("Ingame");

    }

    public void LoadSceneStage()
    {
        // Restores normal time before leaving, in case the game was paused.
        Time.timeScale = 1.0f;
        if (DataLoadMng.Instance != null)
        {
            DataLoadMng.Instance.DataReset();
        }
        fade.PlayFadeOut("StageSelect");
    }

    public void LoadSceneChapter()
    {
        // Returning to chapter selection starts stage numbering again at 1.
        SingleTon.GetInstance().StageNum = 1;
        fade.PlayFadeOut("Chapter");

    }

    public void LoadSceneSetChapter(int _Chapter)
    {
        SingleTon.GetInstance().CurrentChapter = _Chapter;
        fade.PlayFadeOut("StageSelect");
    }
    public void LoadSceneInstro()
    {

        fade.PlayFadeOut("Intro");
    }

    public void LoadSceneMainScene()
    {

        fade.PlayFadeOut("Main Scene");
    }


}
