/*
 * Drives the game host through text commands and checks the resulting scene, component and setting
 * state. Play.Run optionally starts the host, then runs each command in turn. Every test calls Run
 * on the same host one after another, so state such as SingleTon and PlayerPrefs set between calls
 * carries into the following commands.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Starts the host as the start command would and runs the typed commands; returns what it printed.
    public static string Run(string args, params string[] commands)
    {
        // A fresh writer per call means the returned text holds only what this call's commands
        // printed, not earlier output.
        StringWriter output = new StringWriter();
        Host.Out = output;
        // Passing null skips the restart and keeps the running host, so values set directly
        // between two Run calls remain for the next commands.
        if (args != null)
        {
            // RemoveEmptyEntries turns "" into zero arguments rather than one empty argument.
            Host.Start(args.Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
        }
        foreach (string c in commands)
        {
            Host.Exec(c);
        }
        return output.ToString();
    }

    public static GameObject Find(string name)
    {
        return Host.Find(name);
    }
}

public class MenuTests
{
    [Fact]
    public void SceneChangeFadesThenLoads()
    {
        // After only 0.1 seconds the scene has not switched yet but the fade image is already
        // partly opaque, so the fade comes before the load.
        string shown = Play.Run("", "call SceneMng LoadSceneChapter", "wait 0.1");
        Assert.Equal("Main Scene", EngineHost.ActiveScene);
        Assert.True(Play.Find("Fade").GetComponent<Image>().color.a > 0);
        shown = Play.Run("", "call SceneMng LoadSceneChapter", "wait 2", "show");
        Assert.StartsWith("Chapter", shown);
        Assert.Equal(1, SingleTon.GetInstance().StageNum);
        // LoadSceneSetChapter with 3 both records chapter 3 and opens StageSelect.
        Play.Run("Chapter", "call SceneMng LoadSceneSetChapter 3", "wait 2");
        Assert.Equal("StageSelect", EngineHost.ActiveScene);
        Assert.Equal(3, SingleTon.GetInstance().CurrentChapter);
        // LoadReScene loads the active scene again, so StageSelect is still active afterwards.
        Play.Run("StageSelect", "call SceneMng LoadReScene", "wait 0.1");
        Assert.Equal("StageSelect", EngineHost.ActiveScene);
    }

    [Fact]
    public void ChapterSelectUnlocksAndShowsInfo()
    {
        Play.Run("");
        // ChapterNum is set after the host starts and before the chapter scene loads. The asserts
        // below expect Chapter2 to be clickable and Chapter3 to stay locked.
        SingleTon.GetInstance().ChapterNum = 2;
        Play.Run(null, "call SceneMng LoadSceneChapter", "wait 2", "call ChapterMng SelectChapter 2");
        Assert.True(Play.Find("Chapter2").GetComponent<Button>().interactable);
        Assert.False(Play.Find("Chapter3").GetComponent<Button>().interactable);
        Assert.Null(Play.Find("ChapterInfo1"));
        Assert.NotNull(Play.Find("ChapterInfo2"));
        Assert.Equal(2, SingleTon.GetInstance().CurrentChapter);
    }

    [Fact]
    public void SoundSettingsSetVolumes()
    {
        Play.Run("", "call SettingMenu muteSound 1", "call SettingMenu SetEFXVolume 0.4");
        Assert.Equal(0, Play.Find("Music2").GetComponent<AudioSource>().volume);
        Assert.Equal(0.4f, Play.Find("Effect1").GetComponent<AudioSource>().volume);
        // Muting group 2 and then unmuting it leaves the effect sources at volume 1.
        Play.Run("", "call SettingMenu muteSound 2", "call SettingMenu DONTmuteSound 2", "call SettingMenu SetBGMVolume 0.7");
        Assert.Equal(1, Play.Find("Effect2").GetComponent<AudioSource>().volume);
        Assert.Equal(0.7f, Play.Find("Music1").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void CollectionShowsFoundAnimals()
    {
        Play.Run("");
        // The stored key makes the collection show the rabbit entry with its name, while the unset
        // deer entry shows "???".
        PlayerPrefs.SetInt("rabbit", 1);
        Play.Run(null, "call SceneMng LoadSceneStage", "wait 2");
        Assert.NotNull(Play.Find("rabbit"));
        Assert.Null(Play.Find("deer"));
        Assert.Equal("<b>토끼</b> ", Play.Find("rabbitName").GetComponent<Text>().text);
        Assert.Equal("???", Play.Find("deerName").GetComponent<Text>().text);
    }

    [Fact]
    public void MenuEffectsMove()
    {
        Play.Run("", "wait 2", "call UIManager SetCountText 7", "down 640 360", "move 700 360", "up 700 360");
        Assert.True(Play.Find("Title").GetComponent<Image>().color.a < 1);
        Assert.NotEqual(Vector3.zero, Play.Find("CubeA").transform.position - new Vector3(-3, 0, 0));
        Assert.NotEqual(0, Play.Find("CubeC").transform.position.x);
        Assert.NotEqual(Quaternion.identity.eulerAngles, Play.Find("Earth").transform.eulerAngles);
        Assert.Equal("7", Play.Find("CountText").GetComponent<Text>().text);

        Play.Run("Chapter", "call ChapterMng SelectChapter 2", "call Example SEX", "down 1200 150", "move 1100 250", "up 1100 250");
        Assert.NotNull(Play.Find("Stage2"));
        Assert.NotEqual(0, Play.Find("Dial").transform.eulerAngles.z);

        Play.Run("Intro", "wait 3", "click 10 10", "wait 1");
        // The third argument is decimal precision, so the scale is compared after rounding to one
        // decimal place.
        Assert.Equal(9.5f, Play.Find("Overlay").transform.localScale.x, 1);
        Play.Run(null, "click 10 10", "wait 3");
        Assert.Equal(10, Play.Find("Overlay").transform.localScale.x, 1);
    }
}
