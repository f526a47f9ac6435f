// The Chapter1Puzzle scene's builder.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The goals each stage's puzzles ask for (Chap1GameMng.Start); others keep the serialized 1.
    static readonly int[][] chap1Goals =
    {
        new[] { 1, 1, 2, 1, 1 }, new[] { 2, 1, 1, 1, 1 }, new[] { 1, 1, 2, 1, 1 }, new[] { 1, 3, 4, 1, 1 }, new[] { 1, 2, 2, 1, 1 },
    };

    /// <summary>
    /// Builds a 5 by 5 grid of puzzle roots. Each root gets as many lights and goals as its
    /// chap1Goals entry, plus one wall. The roots are then handed to Chap1UIMng by stage, and the
    /// result panel, timer, mirror tray, effects and circle line are set up around them.
    /// </summary>
    static void Chapter1Puzzle()
    {
        MainCamera();
        SceneMng sceneMng = SceneMng();

        // A light a goal, then the goals, then Chap1GameMng, so goals see this frame's lights before the count.
        GameObject[][] puzzles = new GameObject[5][];
        for (int s = 0; s < 5; s++)
        {
            puzzles[s] = new GameObject[5];
            for (int p = 0; p < 5; p++)
            {
                // Names run from Stage1Puzzle1 to Stage5Puzzle5; for example, s = 2 and p = 0
                // gives "Stage3Puzzle1".
                GameObject puzzle = Obj("Stage" + (s + 1) + "Puzzle" + (p + 1));
                // Every root starts inactive, so none of its lights or goals run until the root is
                // activated through the stage arrays given to Chap1UIMng.
                puzzle.SetActive(false);
                puzzles[s][p] = puzzle;
                // The same count drives both loops, so each light has a matching goal; for
                // example, chap1Goals[3][2] is 4, giving four lights and four goals.
                for (int i = 0; i < chap1Goals[s][p]; i++)
                {
                    // The first light is named "Light" and later ones "Light2", "Light3" and so
                    // on. All sit at x -6, stepping up 1.5 from y -3 (i = 0 gives -3, i = 3 gives
                    // 1.5), and each is tagged "Start".
                    Sprite(i == 0 ? "Light" : "Light" + (i + 1), puzzle.transform, -6, -3 + 1.5f * i, typeof(BoxCollider2D), typeof(LineRenderer), typeof(Reflect), typeof(StartCtrl)).tag = "Start";
                }
                for (int i = 0; i < chap1Goals[s][p]; i++)
                {
                    // Goals sit in a row at y 3 with x = 2 * i, so four goals land at 0, 2, 4 and
                    // 6.
                    Sprite("Goal" + (i + 1), puzzle.transform, 2 * i, 3, typeof(BoxCollider2D), typeof(Goal));
                }
                // The wall at local (5, -3) has its collider reshaped to a thin 0.5 by 2 upright
                // bar.
                Sprite("Wall", puzzle.transform, 5, -3, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 2);
            }
        }
        // Chap1UIMng receives one array of five roots per stage, in stage order.
        Chap1UIMng ui = Obj("Chap1UIMng").AddComponent<Chap1UIMng>();
        ui.stage1Game = puzzles[0];
        ui.stage2Game = puzzles[1];
        ui.stage3Game = puzzles[2];
        ui.stage4Game = puzzles[3];
        ui.stage5Game = puzzles[4];

        Chap1GameMng game = Obj("Chap1GameMng").AddComponent<Chap1GameMng>();
        // This is only the starting value; the per-puzzle counts come from the table at the top of
        // this file.
        game.goalCount = 1;
        game.sceneMng = sceneMng;
        // Result is a 600 by 400 panel centred at screen (640, 360). ResultTitle becomes its child
        // 0 and ResultImage its child 1, because they are created in that order.
        game.Result = Ui("Result", null, 640, 360, 600, 400);
        Ui("ResultTitle", game.Result.transform, 640, 460, 400, 100);
        Ui("ResultImage", game.Result.transform, 640, 320, 200, 200);
        // The panel and both children start as fully transparent white, relying on the GetChild(0)
        // and GetChild(1) order set just above.
        foreach (Image image in new[] { game.Result.GetComponent<Image>(), game.Result.transform.GetChild(0).GetComponent<Image>(), game.Result.transform.GetChild(1).GetComponent<Image>() })
        {
            image.color = new Color(1, 1, 1, 0);
        }
        game.Result.SetActive(false);
        // The timer label sits top centre at (640, 680) and starts hidden.
        game.tTime = Label("Timer", null, 640, 680);
        game.tTime.gameObject.SetActive(false);

        // The tray starts below the screen; UIupper brings it up.
        GameObject tray = Ui("MirrorTray", null, 1215, -100, 130, 500);
        // The plain mirror button sits at tray offset 0 with 3 mirrors in stock; the link button
        // sits 150 lower with 2.
        MirroButton plain = MirrorButton("MirrorButton", tray.transform, 0, MirroButton.MirrorKind.Default, MirrorPrefab("Mirror", MirrorKind.Mirror), 3);
        MirroButton link = MirrorButton("MirrorLinkButton", tray.transform, -150, MirroButton.MirrorKind.MirrorLink, MirrorPrefab("MirrorLink", MirrorKind.MirrorLink), 2);
        // The link button carries two extra sprites for its paired image.
        link.doubleMirrorImage = new[] { new Sprite("MirrorLinkA"), new Sprite("MirrorLinkB") };
        // MirrorCtrl is given only the link button.
        Obj("MirrorCtrl").AddComponent<MirrorCtrl>().mirrorButton = link;

        // Effect prefabs are named after the Chap1EffectMng.Kind value for index 0 and 1, and each
        // removes itself after 1 second through AutoDestroy.
        Chap1EffectMng effects = Obj("Chap1EffectMng").AddComponent<Chap1EffectMng>();
        effects.effects = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            effects.effects[i] = EngineHost.Prefab(((Chap1EffectMng.Kind)i).ToString(), typeof(ParticleSystem), typeof(AutoDestroy));
            effects.effects[i].GetComponent<AutoDestroy>().time = 1;
        }

        // The circle starts at (-7, -4.5) with a 0.2 radius collider, and its Fire point is 1 unit
        // to the right at (-6, -4.5).
        CircleLine circle = Sprite("CircleLine", null, -7, -4.5f, typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(LineRenderer), typeof(CircleLine)).GetComponent<CircleLine>();
        circle.GetComponent<CircleCollider2D>().radius = 0.2f;
        circle.line = circle.GetComponent<LineRenderer>();
        circle.fireTrans = Obj("Fire", null, -6, -4.5f).transform;
        circle.moveSpeed = 0.5f;
        // A separate test object gets its own LineRenderer and a maximum radius of 2.
        Obj("LineRenderTestScript", null, 0, 0, typeof(LineRenderer), typeof(LineRenderTestScript)).GetComponent<LineRenderTestScript>().maxRadius = 2;
    }

    /// <summary>
    /// Makes a mirror prefab whose sprite shares the prefab's name. It gets a 2 by 0.4 collider, a
    /// TouchRange child, the lowercase "mirror" tag and the given kind.
    /// </summary>
    static GameObject MirrorPrefab(string name, MirrorKind kind)
    {
        GameObject prefab = EngineHost.Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Mirror));
        prefab.tag = "mirror";
        prefab.GetComponent<SpriteRenderer>().sprite = new Sprite(name);
        prefab.GetComponent<BoxCollider2D>().size = new Vector2(2, 0.4f);
        Mirror mirror = prefab.GetComponent<Mirror>();
        mirror.touchRange = Obj("TouchRange", prefab.transform);
        mirror.scrollSpeed = 2;
        mirror.mirrorKind = kind;
        return prefab;
    }

    // A tray button: its Image, the stock Text at child 0 and the icon Image at child 1.
    static MirroButton MirrorButton(string name, Transform tray, float y, MirroButton.MirrorKind kind, GameObject prefab, int stock)
    {
        // Ui sets world positions, so the tray's position is added in by hand. With the tray at y
        // -100, the plain button lands at y 0 and the link button at y -150, with their counts at
        // y -30 and -180.
        MirroButton button = Ui(name, tray, tray.position.x, tray.position.y + 100 + y, 100, 100).AddComponent<MirroButton>();
        button.kind = kind;
        button.Mirror = prefab;
        // The stock count starts this button's mirror total.
        button.mirror = stock;
        button.mirrorRe = Label("Count", button.transform, tray.position.x + 30, tray.position.y + 70 + y);
        Ui("Icon", button.transform, tray.position.x, tray.position.y + 100 + y, 60, 60);
        return button;
    }
}
