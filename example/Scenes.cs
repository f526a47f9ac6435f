// Scene builders: in code, the objects, prefabs and references that each scene's scripts look up,
// with the names the code looks for. Sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Each scene is registered under the name and build index that loading code uses, 0 to 7, with
    /// its builder.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Main Scene", 0, MainScene);
        EngineHost.RegisterScene("Intro", 1, Intro);
        EngineHost.RegisterScene("Chapter", 2, Chapter);
        EngineHost.RegisterScene("StageSelect", 3, StageSelect);
        EngineHost.RegisterScene("Ingame", 4, Ingame);
        EngineHost.RegisterScene("Chapter1Puzzle", 5, Chapter1Puzzle);
        EngineHost.RegisterScene("Chapter2Puzzle", 6, Chapter2Puzzle);
        EngineHost.RegisterScene("Chapter3Puzzle", 7, Chapter3Puzzle);
    }

    /// <summary>
    /// The parent is set without keeping world position, then the local position is set. With no
    /// parent, local and world coincide, and z is always 0.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    // A UI object at screen pixel x, y with its Image, or the given graphic.
    public static GameObject Ui(string name, Transform parent, float x, float y, float w, float h, params Type[] types)
    {
        // Parenting comes first and then the world position, so x and y are absolute screen pixels
        // whatever the parent is. That is why children repeat their parent's coordinates. Passing
        // any types replaces the default Image, so callers list Image themselves when they need
        // it.
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent, false);
        g.transform.position = new Vector3(x, y, 0);
        ((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
        foreach (Type t in types.Length == 0 ? new[] { typeof(Image) } : types)
        {
            g.AddComponent(t);
        }
        return g;
    }

    public static Text Label(string name, Transform parent, float x, float y)
    {
        // A label is a 200 by 40 Text object with no Image.
        return Ui(name, parent, x, y, 200, 40, typeof(Text)).GetComponent<Text>();
    }

    /// <summary>
    /// Each sprite object gets a blank sprite that shares its name.
    /// </summary>
    public static GameObject Sprite(string name, Transform parent, float x, float y, params Type[] types)
    {
        GameObject g = Obj(name, parent, x, y, types);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return g;
    }

    // n blank sprites named name + number, numbered from first.
    public static Sprite[] Sprites(string name, int n, int first = 0)
    {
        // Numbers start at first: Sprites("Goal", 7, 1) gives Goal1 to Goal7, and Sprites("Arrow",
        // 4) gives Arrow0 to Arrow3.
        Sprite[] s = new Sprite[n];
        for (int i = 0; i < n; i++)
        {
            s[i] = new Sprite(name + (i + first));
        }
        return s;
    }

    /// <summary>
    /// Obj places the camera at z 0, and the world position then moves it back to z -10. It is also
    /// given the "MainCamera" tag.
    /// </summary>
    public static Camera MainCamera(float x = 0, float y = 0)
    {
        GameObject g = Obj("Main Camera", null, x, y);
        g.tag = "MainCamera";
        g.transform.position = new Vector3(x, y, -10);
        return g.AddComponent<Camera>();
    }

    // SceneMng and the full-screen Image its Fade darkens.
    public static SceneMng SceneMng()
    {
        // The fade covers the full 1280 by 720 screen as transparent black, and it does not take
        // the pointer, so it never blocks clicks while clear.
        Fade fade = Ui("Fade", null, 640, 360, 1280, 720, typeof(Image), typeof(Fade)).GetComponent<Fade>();
        fade.fadeImage = fade.GetComponent<Image>();
        fade.fadeImage.color = new Color(0, 0, 0, 0);
        fade.fadeImage.raycastTarget = false;
        SceneMng mng = Obj("SceneMng").AddComponent<SceneMng>();
        mng.fade = fade;
        return mng;
    }

    /// <summary>
    /// The title scene: two music and two effect sources for the settings, a fading title image, a
    /// rotating earth, three cubes for Basics and Sequences, and a count label.
    /// </summary>
    static void MainScene()
    {
        MainCamera();
        SceneMng();
        SettingMenu menu = Obj("SettingMenu").AddComponent<SettingMenu>();
        menu.BGMAudio = new List<AudioSource> { Obj("Music1").AddComponent<AudioSource>(), Obj("Music2").AddComponent<AudioSource>() };
        menu.EFXAudio = new List<AudioSource> { Obj("Effect1").AddComponent<AudioSource>(), Obj("Effect2").AddComponent<AudioSource>() };
        UIEffect effect = Ui("Title", null, 640, 500, 600, 200).AddComponent<UIEffect>();
        effect.type = UIEffect.Type.Image;
        effect.kind = UIEffect.Kind.FadeInOut;
        // The title fades between 1 and 0.2 over 1, after a 0.5 delay.
        effect.fadeValue = new FadeValue { fadeMax = 1, fadeMin = 0.2f, fadeTime = 1, delayTime = 0.5f };
        Sprite("Earth", null, 0, 0, typeof(RotateEarth));
        Basics basics = Obj("Basics").AddComponent<Basics>();
        basics.cubeA = Sprite("CubeA", null, -3, 0).transform;
        basics.cubeB = Sprite("CubeB", null, 3, 0).transform;
        Obj("Sequences").AddComponent<Sequences>().target = Sprite("CubeC", null, 0, -3).transform;
        UIManager ui = Obj("UIManager").AddComponent<UIManager>();
        ui.CountText = Label("CountText", null, 100, 680);
    }

    /// <summary>
    /// The camera and overlay both sit near x 50, and the overlay is scaled 33 times.
    /// </summary>
    static void Intro()
    {
        MainCamera(50, 0);
        SceneMng();
        GameObject overlay = Sprite("Overlay", null, 50, -2, typeof(OverlayMove));
        overlay.transform.localScale = new Vector3(33, 33, 1);
        overlay.GetComponent<OverlayMove>().moveSpeed = 1;
    }

    /// <summary>
    /// Three chapter buttons at x 320, 640 and 960, of which only the first starts interactable.
    /// Each chapter has a hidden info panel and a hidden stage object added to Example.SEXObj.
    /// </summary>
    static void Chapter()
    {
        MainCamera();
        SceneMng();
        ChapterMng mng = Obj("ChapterMng").AddComponent<ChapterMng>();
        mng.chapButton = new Button[3];
        mng.chapterInfo = new GameObject[3];
        Example example = Obj("Example").AddComponent<Example>();
        for (int i = 0; i < 3; i++)
        {
            mng.chapButton[i] = Ui("Chapter" + (i + 1), null, 320 + 320 * i, 360, 200, 200, typeof(Image), typeof(Button)).GetComponent<Button>();
            mng.chapButton[i].interactable = i == 0;
            mng.chapterInfo[i] = Ui("ChapterInfo" + (i + 1), null, 640, 150, 800, 200);
            mng.chapterInfo[i].SetActive(false);
            GameObject stage = Ui("Stage" + (i + 1), null, 640, 600, 400, 100);
            stage.SetActive(false);
            example.SEXObj.Add(stage);
        }
        mng.Back = Ui("Back", null, 60, 660, 100, 100, typeof(Image), typeof(Button));
        // The dial turns at speed 1.
        Ui("Dial", null, 1100, 150, 200, 200, typeof(Image), typeof(RatateUI)).GetComponent<RatateUI>().speed = 1;
    }

    /// <summary>
    /// For each of the 15 animals, reflection sets the same-named field on two CollectionMng
    /// objects. The Game one gets a hidden sprite at x i - 7 (from -7 to 7), and the Text one gets
    /// a name label at x 80 + 80 * i. Each name must be a public field of CollectionMng.
    /// </summary>
    static void StageSelect()
    {
        MainCamera();
        SceneMng();
        string[] animals = { "rabbit", "deer", "daram", "snake", "tiger", "wolf", "jungal", "cat", "mouse", "sasm", "sau", "nimo", "ssol", "dol", "gore" };
        CollectionMng game = Obj("CollectionGame").AddComponent<CollectionMng>();
        CollectionMng text = Obj("CollectionText").AddComponent<CollectionMng>();
        game.kind = CollectionMng.DataKind.Game;
        text.kind = CollectionMng.DataKind.Text;
        for (int i = 0; i < animals.Length; i++)
        {
            GameObject shown = Sprite(animals[i], null, i - 7, 2);
            shown.SetActive(false);
            typeof(CollectionMng).GetField(animals[i]).SetValue(game, shown);
            typeof(CollectionMng).GetField(animals[i]).SetValue(text, Label(animals[i] + "Name", null, 80 + 80 * i, 100).gameObject);
        }
    }
}
