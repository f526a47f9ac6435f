// The Ingame scene's builder.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The kinds each chapter's story branch talks about, placed around the player; * reacts to a worn tool,
    // + also asks "풀까…?" and is the source of the stage's next puzzle.
    static readonly string[] ingameKinds =
    {
        "Tree+ Marble+ Grass PuzzleGround Water* NoLoad",
        "Tree* Oasis Grass+ PuzzleGround Cactus+ Bone",
        "Coral+ Clam Stone PuzzleGround Seaweeds+",
    };
    /// <summary>
    /// Spot 0 holds the tool, spot 1 the puzzle piece, and spots 2 onward the chapter's objects in
    /// order. With ten spots, at most eight objects fit.
    /// </summary>
    static readonly Vector2[] ingameSpots =
    {
        new Vector2(2.5f, 0), new Vector2(2.5f, -2.5f), new Vector2(-2.5f, 0), new Vector2(0, 2.5f),
        new Vector2(0, -2.5f), new Vector2(2.5f, 2.5f), new Vector2(-2.5f, 2.5f), new Vector2(-2.5f, -2.5f),
        new Vector2(-5, -2.5f), new Vector2(-5, 0),
    };

    /// <summary>
    /// Places a sprite with a box collider and an ObjectKind of the given kind at the spot.
    /// </summary>
    static ObjectKind World(string name, Transform parent, Vector2 at, ObjectKind.Kind kind)
    {
        ObjectKind k = Sprite(name, parent, at.x, at.y, typeof(BoxCollider2D), typeof(ObjectKind)).GetComponent<ObjectKind>();
        k.kind = kind;
        return k;
    }

    // The pieces a stage's board asks (PuzzleGroundMng.Start).
    static int BoardPieces(int chapter, int stage)
    {
        // Stages 1 to 4, and every chapter 1 stage, ask 3. Otherwise chapter 2 asks 5 and any
        // other chapter asks 4, so chapter 3 stage 5 gives 4.
        return stage < 5 || chapter == 1 ? 3 : chapter == 2 ? 5 : 4;
    }

    static void Ingame()
    {
        // Chapter and stage come from the SingleTon, which Host sets from --chapter and --stage
        // before the scene loads.
        int chapter = SingleTon.GetInstance().CurrentChapter, stage = SingleTon.GetInstance().CurrentStage;
        Camera cam = MainCamera();
        SceneMng sceneMng = SceneMng();

        // Player, its footsteps and the Yahweh pointer with its two side points.
        GameObject player = Sprite("Player", null, 0, 0, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(AudioSource), typeof(SoundCtrl), typeof(PlayerCtrl));
        player.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        player.GetComponent<SoundCtrl>().clips = new[] { new AudioClip("Footstep") };
        Yahweh yahweh = Sprite("Yahweh", null, 0.6f, 0.6f, typeof(Yahweh)).GetComponent<Yahweh>();
        yahweh.arrow = Sprites("Arrow", 4);
        // Both points are children of the player, at local (0.6, 0.6) and (-0.6, 0.6), so they
        // move with it.
        yahweh.leftPosition = Obj("LeftPoint", player.transform, 0.6f, 0.6f).transform;
        yahweh.rightPosition = Obj("RightPoint", player.transform, -0.6f, 0.6f).transform;
        yahweh.smoothTime = 0.1f;
        yahweh.maxSpeed = 50;

        CameraCtrl camCtrl = cam.gameObject.AddComponent<CameraCtrl>();
        // Both camera scripts sit on the camera object and share the player's transform.
        DataLoadMng data = cam.gameObject.AddComponent<DataLoadMng>();
        data.cameraTrans = cam.transform;
        data.playerTrans = camCtrl.playerTrans = player.transform;
        camCtrl.dataLoadMng = data;
        camCtrl.smoothTime = 0.1f;
        camCtrl.maxSpeed = 100;
        // The camera is bounded to x -8 to 8 and y -4 to 4.
        camCtrl.minXcameara = -8;
        camCtrl.maxXcameara = 8;
        camCtrl.minYcameara = -4;
        camCtrl.maxYcameara = 4;

        // Dialogue: speaker name, portrait and the typed line.
        TextEffect text = Obj("TextEffect").AddComponent<TextEffect>();
        text.delayTime = 0.03f;
        text.nextTextTime = 0.5f;
        text.nameText = Label("NameText", null, 300, 150);
        text.chracterImage = Ui("Portrait", null, 1150, 130, 150, 150).GetComponent<Image>();
        text.faceNot = new Sprite("FaceNot");
        text.evFaceKind = Sprites("EveFace", 13);
        text.yaFaceKind = Sprites("YahwehFace", 14);
        Text print = Ui("PrintText", null, 640, 80, 800, 80, typeof(Text)).GetComponent<Text>();

        // Popups in KindPopUp order: Puzzle, BagPopUp, PuzzleGround.
        GameObject mom = Obj("PopUpMom");
        GameObject[] popUps = new GameObject[3];
        // bag is popUps[1], so the item explanation, preview image and slots all live under
        // BagPopUp.
        string[] popUpNames = { "PuzzlePopUp", "BagPopUp", "PuzzleGroundPopUp" };
        for (int i = 0; i < 3; i++)
        {
            popUps[i] = Ui(popUpNames[i], mom.transform, 640, 360, 1000, 560);
            popUps[i].SetActive(false);
        }
        Transform bag = popUps[1].transform;
        ItemMng itemMng = Obj("ItemMng").AddComponent<ItemMng>();
        // Each entry gets kind (ItemKind)i, plus a blank sprite and explain text named after the
        // i-th enum value.
        Array kinds = Enum.GetValues(typeof(Item.ItemKind));
        itemMng.itemInfo = new ItemMng.ItemInfo[kinds.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            string k = kinds.GetValue(i).ToString();
            itemMng.itemInfo[i] = new ItemMng.ItemInfo { kind = (Item.ItemKind)i, ShowImage = new Sprite(k), explain = k };
        }
        itemMng.explainText = Label("ExplainText", bag, 800, 300);
        itemMng.showImage = Ui("ItemShowImage", bag, 800, 450, 150, 150).GetComponent<Image>();

        GameObject ctrl = Obj("IngameCtrl", null, 0, 0, typeof(IngameCtrl), typeof(InGameUIMng), typeof(ResourseMng));
        IngameCtrl ingame = ctrl.GetComponent<IngameCtrl>();
        InGameUIMng ui = ctrl.GetComponent<InGameUIMng>();
        ui.itemMng = itemMng;
        ui.PopUpMom = mom;
        // The slot starts inactive with its toggle and child image already wired, and is handed to
        // the UI manager as ItemInfo.
        GameObject slot = Ui("ItemInfo", bag, 0, 0, 100, 100, typeof(Image), typeof(Toggle), typeof(ItemInformation));
        slot.SetActive(false);
        slot.GetComponent<ItemInformation>().myToggle = slot.GetComponent<Toggle>();
        slot.GetComponent<ItemInformation>().showImage = Ui("ItemImage", slot.transform, 0, 0, 80, 80).GetComponent<Image>();
        ui.ItemInfo = slot;
        ui.createRayer = Obj("ItemSlots", bag);
        ui.ItemGroup = Obj("ItemGroup", bag, 0, 0, typeof(ToggleGroup));
        ui.wearingItemImage = Ui("WearingItem", null, 1200, 640, 80, 80).GetComponent<Image>();

        StoryTellingMng story = Obj("StoryTellingMng").AddComponent<StoryTellingMng>();
        story.scene = sceneMng;
        story.uiMng = ui;
        story.textEffect = text;
        story.printText = print;
        GameObject[] buttons = new GameObject[2];
        for (int i = 1; i <= 2; i++)
        {
            // i = 1 gives x 570 and i = 2 gives x 830, both at y 465. Each button has a
            // transparent image, a Text child, and starts hidden.
            GameObject button = buttons[i - 1] = Ui("SelectButton" + i, null, 310 + 260 * i, 465, 220, 60, typeof(Image), typeof(Select));
            button.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            button.GetComponent<Select>().storyTellingMng = story;
            button.GetComponent<Select>().uIMng = ui;
            Label("Text", button.transform, 310 + 260 * i, 465);
            button.SetActive(false);
        }
        ui.SelectButton1 = buttons[0];
        ui.SelectButton2 = buttons[1];

        // Joystick with its knob, and the marker shown when an object is ahead.
        GameObject joy = Ui("JoyStick", null, 160, 160, 200, 200, typeof(Image), typeof(JoyStickSetting));
        Ui("Knob", joy.transform, 160, 160, 80, 80);
        JoyStickSetting stick = joy.GetComponent<JoyStickSetting>();
        // The joystick's leftRight setting starts at 1.
        stick.leftRight = 1;
        stick.checkObjectMark = Ui("CheckObjectMark", null, 1150, 300, 80, 80);
        stick.checkObjectMark.SetActive(false);

        PlayerCtrl pCon = player.GetComponent<PlayerCtrl>();
        pCon.soundCtrl = player.GetComponent<SoundCtrl>();
        pCon.ingameCtrl = ingame;
        pCon.uiMng = ui;
        pCon.playerAnim = player.GetComponent<Animator>();
        pCon.heroSpeed = 2;
        pCon.isOpercity = true;
        ingame.textEffect = text;
        ingame.itemMng = itemMng;
        ingame.fade = sceneMng.fade;
        ingame.dataLoadMng = data;
        ingame.storyTellingMng = story;
        ingame.joyStickSetting = stick;
        ingame.pCon = pCon;

        // Stage roots and eve-puzzle grounds: a ground's child 0 is the board with the slots, then the pieces.
        StageMng stageMng = Obj("StageMng").AddComponent<StageMng>();
        Transform root = null;
        for (int c = 1; c <= 3; c++)
        {
            GameObject[] roots = new GameObject[5], grounds = new GameObject[5];
            for (int s = 1; s <= 5; s++)
            {
                roots[s - 1] = Obj("Chapter" + c + "Stage" + s);
                roots[s - 1].SetActive(false);
                root = c == chapter && s == stage ? roots[s - 1].transform : root;
                grounds[s - 1] = Obj("Chapter" + c + "Ground" + s, popUps[2].transform);
                grounds[s - 1].SetActive(false);
                // The board is created before any pieces, so it is each ground's child 0.
                GameObject board = Ui("Board", grounds[s - 1].transform, 640, 320, 900, 300);
                int pieces = BoardPieces(c, s);
                for (int i = 0; i < pieces; i++)
                {
                    for (int piece = 0; piece < 2; piece++)
                    {
                        // For each i, Slot i goes under the board at y 400 and Piece i under the
                        // ground at y 200, both at x 320 + 160 * i (i = 2 gives 640). The kind is
                        // 0 for a slot and 1 for a piece.
                        GameObject g = Ui((piece == 0 ? "Slot" : "Piece") + i, piece == 0 ? board.transform : grounds[s - 1].transform, 320 + 160 * i, piece == 0 ? 400 : 200, 100, 100, typeof(Image), typeof(PuzzleGround));
                        g.GetComponent<PuzzleGround>().kind = (PuzzleGround.Kind)piece;
                        g.GetComponent<PuzzleGround>().puzzleCount = i;
                    }
                }
            }
            // Reflection fills the StageMng fields named Chapter1 to Chapter3 and Chapter1Ground
            // to Chapter3Ground, which must exist and be public.
            typeof(StageMng).GetField("Chapter" + c).SetValue(stageMng, roots);
            typeof(StageMng).GetField("Chapter" + c + "Ground").SetValue(stageMng, grounds);
        }
        PuzzleGroundMng groundMng = Obj("PuzzleGroundMng").AddComponent<PuzzleGroundMng>();
        groundMng.stageMng = stageMng;
        groundMng.sceneMng = sceneMng;
        // The puzzle ground manager gets a 30 for getPuzzleTime and a hidden TouchToSkip label.
        groundMng.getPuzzleTime = 30;
        groundMng.touchToSkip = Label("TouchToSkip", null, 640, 650).gameObject;
        groundMng.touchToSkip.SetActive(false);
        story.puzzleGroundMng = groundMng;

        // The current stage's world: a tool, a puzzle piece, the chapter's objects, animals and a firefly.
        if (root == null)
        {
            // When chapter and stage match no root, no world objects are placed.
            return;
        }
        ObjectKind tool = World("Hammer", root, ingameSpots[0], ObjectKind.Kind.Item);
        ObjectKind piece0 = World("PuzzlePiece", root, ingameSpots[1], ObjectKind.Kind.None);
        tool.item = Item.ItemKind.Hammer;
        piece0.item = Item.ItemKind.Puzzle;
        // The piece is puzzle 1, and the asked counter below starts at 1, so the + objects number
        // 2, 3 and on.
        piece0.puzzleKind = 1;
        // Only the piece goes once taken: the static IsGone hides every isGone object on return.
        piece0.isGone = true;
        foreach (ObjectKind k in new[] { tool, piece0 })
        {
            k.tag = "Item";
            // Each of the two gets the "Item" tag and an Item component with the same kind.
            k.gameObject.AddComponent<Item>().itemKind = k.item;
        }
        string[] names = ingameKinds[chapter - 1].Split(' ');
        // A stage asking more puzzles than the piece and these objects give gets more of the first asking kind.
        string asking = Array.Find(names, n => n.EndsWith("+"));
        // Tops up + names to BoardPieces - 1. Chapter 2 stage 5 has two and needs 4, so two more
        // "Grass+" are added, giving 8 names in spots 2 to 9. Chapter 3 stage 5 adds one "Coral+",
        // and three-piece stages add none.
        names = names.Concat(Enumerable.Repeat(asking, BoardPieces(chapter, stage) - 1 - names.Count(n => n.EndsWith("+")))).ToArray();
        int asked = 1;
        for (int i = 0; i < names.Length; i++)
        {
            // The markers are stripped so the bare word parses as an ObjectKind.Kind.
            ObjectKind.Kind kind = Enum.Parse<ObjectKind.Kind>(names[i].TrimEnd('*', '+'));
            // NoLoad is placed under the name "Book".
            ObjectKind k = World(kind == ObjectKind.Kind.NoLoad ? "Book" : kind.ToString(), root, ingameSpots[i + 2], kind);
            // Any marked name, * or +, sets isItem and gets Hammer; an unmarked name gets Puzzle.
            k.isItem = names[i] != kind.ToString();
            k.item = k.isItem ? Item.ItemKind.Hammer : Item.ItemKind.Puzzle;
            // The + objects count up from 2. In chapter 2 stage 5, Grass+ gets 2, Cactus+ 3 and
            // the two added Grass+ get 4 and 5, which with the piece's 1 covers all five board
            // puzzles.
            k.puzzleKind = names[i].EndsWith("+") ? ++asked : 0;
            // Only NoLoad is flagged as an event.
            k.isEvent = kind == ObjectKind.Kind.NoLoad;
            if (kind == ObjectKind.Kind.Tree)
            {
                // The canopy above the trunk, which turns see-through while the player is behind it.
                BoxCollider2D canopy = Obj("Canopy", k.transform, 0, 1.1f, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
                canopy.isTrigger = true;
                canopy.size = new Vector2(1.6f, 0.8f);
            }
        }
        for (int i = 0; i < 2; i++)
        {
            // The two animals start at (-6, 4) and (6, 4), moving with speeds between -1 and 1
            // every 1.5.
            Animal animal = Sprite("Animal" + (i + 1), root, i * 12 - 6, 4, typeof(Rigidbody2D), typeof(Animal)).GetComponent<Animal>();
            animal.moveSpeed = 1;
            animal.moveInterval = 1.5f;
            animal.speedRangeMin = -1;
            animal.speedRangeMax = 1;
        }
        // The firefly starts at (0, 5) under the stage root.
        Firefly fly = Sprite("Firefly", root, 0, 5, typeof(Firefly)).GetComponent<Firefly>();
        fly.delayTime = 2;
        fly.MoveDelayTime = 1;
    }
}
