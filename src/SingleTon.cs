/*
 * Keeps game-wide state alive across scene loads: chapter, stage, puzzle and menu numbers, story
 * and event values, player position, volume, the collected-piece flags, and stage entries parsed
 * from an XML resource. The first instance to wake registers itself and survives scene changes. A
 * later copy destroys its own object, so the kept instance's values are not reset. Other scripts
 * reach it through GetInstance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

public class SingleTon : MonoBehaviour
{
    //Select
    public bool isSelect;

    //Chapter , Stage
    private int chapterNum;
    private int stageNum;
    private int puzzleNum;
    private int menuNum;

    //Story
    private int storyLevel;
    private ChapterData chapter;
    private List<StageData> stages;
    public int textIndex;

    //Event
    private bool gotoOtherScene;
    private int eventNum;
    public bool isStart;

    //Player
    public Vector3 playerPos;

    //Volume
    private float volume;

    //PuzzleGround
    public bool[] isPuzzle;


    public static SingleTon _instance;


    /// <summary>
    /// CurrentChapter, CurrentStage and CurrentPuzzle read and write the same fields as ChapterNum,
    /// StageNum and PuzzleNum, so each pair always agrees. CurrentMenu only reads menuNum.
    /// </summary>
    public int CurrentChapter { get { return LoadChapter(); } set { chapterNum = value; } }
    public int CurrentStage { get { return LoadStage(); } set { stageNum = value; } }
    public int CurrentPuzzle { get { return LoadPuzzle(); } set { puzzleNum = value; } }
    public int CurrentEvent { get { return eventNum; } set { eventNum = value; } }
    public int CurrentMenu { get { return LoadMenu(); } }

    public int ChapterNum { get { return chapterNum; } set { chapterNum = value; } }
    public int StageNum { get { return stageNum;} set {stageNum = value; } }
    public int PuzzleNum { get { return puzzleNum; } set { puzzleNum = value; } }
    public int MenuNum { get { return menuNum; } set { menuNum = value; } }

    public int StoryLevel { get { return storyLevel; } set { storyLevel = value; } }

    public int TextIndex { get { return textIndex; } set { textIndex = value; } }

    public bool GoToOtherScene { get { return gotoOtherScene; } set {gotoOtherScene = value; } }

    public float Volume { get { return volume; } set {volume = value; } }

    //싱글톤 접근할때 쓸 함수
    public static SingleTon GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SingleTon(); 
        }
        return _instance;
    }

    /// <summary>
    /// Drops the static reference; the result is always null.
    /// </summary>
    public static  SingleTon RemoveInstance()
    {
        if(_instance != null)
        {
            _instance = null;
        }
        return _instance;
    }


    private int LoadChapter()
    {
        return chapterNum;
    }

    private int LoadStage()
    {
        return stageNum;
    }

    private int LoadPuzzle()
    {
        return puzzleNum;
    }

    private int LoadMenu()
    {
        return menuNum;
    }
    void Awake()
    {
    
            // A copy loaded again with its scene gives way to the one kept from before.
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            _instance = this;

        xmlLoad();
        volume = 0.3f;

        Debug.Log(this.gameObject);

        storyLevel = 1;

        gotoOtherScene = false;
        
        // Six flags, one per piece position; PuzzleGroundMng reads isPuzzle[i] for the piece in
        // child i+1 of the stage ground.
        isPuzzle = new bool[6];

        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Expects a TextAsset named xmlData under a Resources folder, with ChapterData/Stage elements
    /// that each hold number, title, start and end children. A missing asset or child ends in a
    /// NullReferenceException. A number that is not an integer makes Int32.Parse throw
    /// FormatException. Either way the rest of Awake does not run.
    /// </summary>
    void xmlLoad()
    {
        stages = new List<StageData>();

        TextAsset xmlAsset = Resources.Load("xmlData") as TextAsset;
        string xmlText = xmlAsset.text;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xmlText);
        XmlNodeList nodes = xmlDoc.SelectNodes("ChapterData/Stage");

        foreach (XmlNode stage in nodes)
        {
            StageData tempStage = new StageData();

            tempStage.number = Int32.Parse(stage.SelectSingleNode("number").InnerText);
            tempStage.title = stage.SelectSingleNode("title").InnerText;
            tempStage.start = stage.SelectSingleNode("start").InnerText;
            tempStage.end = stage.SelectSingleNode("end").InnerText;

            stages.Add(tempStage);
        }
    }

}
