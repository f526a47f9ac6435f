/*
 * Plays the Ingame scene through scripted joystick, pointer, key and method-call commands and
 * checks walking, dialogue, items, events, pop-ups and scene changes. Start resets the bag and
 * ObjectKind.IsGone before loading, so each test begins the same whatever ran before, and can
 * answer the stage-start event. Push, Talk and Board build command arrays; ClearBoxPuzzle reuses
 * Chapter3Tests' Paint and Hold to win a box puzzle from inside a stage and return. Typed reads
 * the print Text frame by frame to collect each finished line of typed dialogue, while Said and
 * Button1 read the current text and first choice.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IngameTests
{
    // Starts Ingame with an empty bag; with answer, says No to the stage-start event and lets the reply end.
    static void Start(string args, bool answer = true)
    {
        // IsGone is static and the bag is fetched through GetInstance, so both are reset here
        // before loading rather than left to the scene.
        Inventory.GetInstance().itemList.Clear();
        ObjectKind.IsGone = false;
        Play.Run("Ingame " + args);
        // The 4 s and 8 s waits are the times these tests allow for the event's choice to appear
        // and for its reply to finish typing.
        Play.Run(null, answer ? new[] { "wait 4", "call SelectButton2 SelectNo", "wait 8" } : new[] { "wait 0.1" });
    }

    // The joystick pushed by dx, dy pixels from its centre for the given seconds (one frame if 0).
    static string[] Push(float dx, float dy, float seconds = 0)
    {
        // The knob is pressed half-way along the offset, then moved to the full offset from the
        // centre (160, 160) and held; Push(0, 200) presses at (160, 260) and moves to (160, 360),
        // and the release is back at the centre.
        return new[] { "down " + (160 + dx / 2) + " " + (160 + dy / 2), "move " + (160 + dx) + " " + (160 + dy), "wait " + seconds, "up 160 160" };
    }

    static string[] Talk(float dx, float dy, float seconds = 1.5f)
    {
        // A one-frame push turns the player toward dx, dy before Interaction acts on whatever is
        // ahead; the wait gives the reply time to type.
        return Push(dx, dy).Concat(new[] { "call IngameCtrl Interaction", "wait " + seconds }).ToArray();
    }

    // Opens the board and drags those pieces by way of the board onto their slots.
    static string[] Board(params int[] pieces)
    {
        // Piece i starts at x 320 + 160 i, y 200 (piece 2 at 640) and is dragged up through 300 to
        // 400; the final release at (10, 700) comes with no piece held.
        return new[] { "call IngameCtrl ShowPopUp 2", "wait 0.1" }.Concat(pieces.Select(i => 320 + 160 * i)
            .SelectMany(x => new[] { "down " + x + " 200", "move " + x + " 300", "move " + x + " 400", "up " + x + " 400" })).Append("up 10 700").ToArray();
    }

    // Talks to the object ahead (with ask, answers "풀까…?" Yes), then in the box puzzle that loads paints
    // box 0 from the palette slot of the goal's colour, bursts it and clicks back.
    static void ClearBoxPuzzle(float dx, float dy, bool ask)
    {
        Play.Run(null, Talk(dx, dy, 2));
        if (ask)
        {
            Play.Run(null, "call SelectButton1 SelectYes");
        }
        Play.Run(null, "wait 2");
        // The first palette slot from 1 to 5 whose colour equals the goal's; First throws if none
        // does.
        int slot = Enumerable.Range(1, 5).First(i => Get<Palette>("Palette" + i).myColor == BoxCon.Instance.goalColor);
        Play.Run(null, Chapter3Tests.Paint(slot, 0));
        Play.Run(null, Chapter3Tests.Hold(0));
        Play.Run(null, "wait 3", "click 640 360", "wait 1.5");
    }

    static string Said() { return Get<Text>("PrintText").text; }

    static string Button1() { return Play.Find("SelectButton1").transform.GetChild(0).GetComponent<Text>().text; }

    static T Get<T>(string name) { return Play.Find(name).GetComponent<T>(); }

    // The lines typed into the print Text over the given seconds, each once it is complete.
    static List<string> Typed(float seconds)
    {
        List<string> lines = new List<string> { "" };
        // One frame per step at 60 steps a second, so Typed(6) samples up to 360 frames, stopping
        // early if the scene leaves Ingame.
        for (int i = 0; i < seconds * 60 && EngineHost.ActiveScene == "Ingame"; i++)
        {
            Host.Frames(1);
            string now = Play.Find("PrintText")?.GetComponent<Text>().text ?? "";
            // Text that still begins with the last entry is that line growing; anything else
            // starts a new entry. Blank text between lines becomes an entry that the filter below
            // drops.
            if (now.StartsWith(lines[^1]))
            {
                lines[^1] = now;
            }
            else
            {
                lines.Add(now);
            }
        }
        return lines.Where(l => l != "").ToList();
    }

    [Fact]
    public void StageMngTurnsOnTheStageAndItsGround()
    {
        Start("--chapter 2 --stage 3", false);
        StageMng stage = Get<StageMng>("StageMng");
        Assert.NotNull(Play.Find("Chapter2Stage3"));
        Assert.NotNull(Play.Find("Cactus"));
        Assert.Null(Play.Find("Chapter2Stage2"));
        // Ground arrays are indexed by stage minus one: stage 3 turns on Chapter2Ground[2].
        Assert.True(stage.Chapter2Ground[2].activeSelf);
        Assert.False(stage.Chapter2Ground[1].activeSelf || stage.Chapter1Ground[2].activeSelf);
    }

    [Fact]
    public void JoystickWalksThePlayerAndTheCameraFollows()
    {
        Start("--chapter 1 --stage 1");
        Assert.Null(Play.Find("CheckObjectMark"));
        Play.Run(null, Push(0, 200, 0.55f));
        Assert.True(Play.Find("Player").transform.position.y > 1);
        Assert.Contains("Footstep", Get<AudioSource>("Player").played.Select(c => c.name));
        Assert.NotNull(Play.Find("CheckObjectMark"));
        Assert.Equal("Arrow0", Get<SpriteRenderer>("Yahweh").sprite.name);
        Assert.Equal("backObject", Get<SpriteRenderer>("Marble").sortingLayerName);
        Assert.Equal("frontObject", Get<SpriteRenderer>("Grass").sortingLayerName);
        Assert.Equal(50, Get<SpriteRenderer>("Tree").sortingOrder);

        // Behind the tree's canopy it turns see-through, and back once the player has left.
        Play.Run(null, Push(-200, 0, 0.85f));
        Assert.Equal(0.5f, Get<SpriteRenderer>("Tree").color.a);
        Assert.Equal("Arrow2", Get<SpriteRenderer>("Yahweh").sprite.name);
        Assert.True(Play.Find("Main Camera").transform.position.x < -1);
        Play.Run(null, "key C", "wait 0.1");
        Assert.Equal(4, Get<PlayerCtrl>("Player").heroSpeed);
        Play.Run(null, Push(200, 0, 0.6f));
        Assert.Equal(1, Get<SpriteRenderer>("Tree").color.a);
        Play.Run(null, "key V");
        Assert.Equal(2, Get<PlayerCtrl>("Player").heroSpeed);

        // Half-way out, the knob follows the pointer.
        Play.Run(null, "down 160 185", "move 160 210");
        Assert.Equal(50, Play.Find("Knob").GetComponent<RectTransform>().anchoredPosition.y, 3);
    }

    [Fact]
    public void InteractionTypesTheLineWithNameAndFace()
    {
        Start("--chapter 1 --stage 1");
        string before = Said();
        // Facing right and slightly up reaches nothing, so the shown text stays as it was.
        Play.Run(null, Talk(60, 20, 1));
        Assert.Equal(before, Said());
        Play.Run(null, Talk(0, -60, 0));
        // Facing down reaches Grass, whose Dialog1 block types its three lines in order.
        Assert.Equal(new[] { "Chapter1 IsNotItem Grass Dialog1 0", "Chapter1 IsNotItem Grass Dialog1 1", "Chapter1 IsNotItem Grass Dialog1 2" }, Typed(6));
        Assert.Equal("이브", Get<Text>("NameText").text);
        Assert.Equal("EveFace2", Get<Image>("Portrait").sprite.name);
    }

    [Fact]
    public void ToolsArePickedSelectedAndWorn()
    {
        Start("--chapter 1 --stage 1");
        // Left is the Tree, which answers IsItem while no tool is worn; right gives the first
        // item.
        Play.Run(null, Talk(-60, 0));
        Assert.Equal("Chapter1 IsItem Tree Dialog1 0", Said());
        Play.Run(null, Talk(60, 0));
        Assert.Single(Inventory.GetInstance().itemList);

        // The first item asks the intro, which ends in the chapter scene; the bag comes back with the stage.
        Play.Run(null, "call SelectButton2 SelectNo", "wait 100");
        Assert.Equal("Chapter", EngineHost.ActiveScene);
        // Choosing chapter 1 and reloading Ingame puts the one item back under the bag's
        // createRayer.
        Play.Run(null, "call SceneMng LoadSceneSetChapter 1", "wait 2", "call SceneMng LoadSceneIngame", "wait 2");
        Assert.Equal(1, Get<InGameUIMng>("IngameCtrl").createRayer.transform.childCount);
        Play.Run(null, "call IngameCtrl ShowPopUp 1", "wait 0.1", "click 20 20");
        Assert.Equal("Hammer", Get<Text>("ExplainText").text);
        Play.Run(null, "call IngameCtrl ItemWearing", "call IngameCtrl ItemUse", "wait 1");
        Assert.Equal("Hammer", Get<Image>("WearingItem").sprite.name);
        // Wearing the Hammer turns the Tree's answer from IsItem to IsPuzzle, with a puzzle
        // choice.
        Play.Run(null, Talk(-60, 0));
        Assert.Equal("Chapter1 IsPuzzle Tree Dialog1 0", Said());
        Assert.Equal("풀까…?", Button1());

        // A second pickup of the same tool adds no slot.
        Play.Run(null, "call SelectButton2 SelectNo", "wait 1");
        Play.Run(null, Talk(60, 0));
        Assert.Single(Inventory.GetInstance().itemList);
    }

    [Fact]
    public void PuzzleYesPlaysTheAskingObjectsPuzzleAndComesBack()
    {
        Start("--chapter 3 --stage 1");
        Play.Run(null, Push(-200, 0, 0.3f));
        Play.Run(null, Talk(-60, 0, 2));
        Vector3 at = Play.Find("Player").transform.position;
        Assert.Equal("풀까…?", Button1());
        // Yes loads the asking object's box puzzle, which is puzzle 2 of the stage.
        Play.Run(null, "call SelectButton1 SelectYes", "wait 2");
        Assert.Equal("Chapter3Puzzle", EngineHost.ActiveScene);
        Assert.Equal(2, SingleTon.GetInstance().CurrentPuzzle);

        // Back in the stage the position and the bag are restored; leaving for StageSelect resets them.
        Play.Run(null, "call Chap3ButtonCon SceneStageLoad", "wait 0.1");
        // The position read right after the question is restored exactly on return.
        Assert.Equal(at, Play.Find("Player").transform.position);
        Assert.Equal(1, Get<InGameUIMng>("IngameCtrl").createRayer.transform.childCount);
        Play.Run(null, "call SceneMng LoadSceneStage", "wait 2");
        Assert.Equal(Vector3.zero, SingleTon.GetInstance().playerPos);
    }

    [Fact]
    public void EveryStageEnteredPlaysItsStartEvent()
    {
        Start("--chapter 1 --stage 1");
        // Going to StageSelect and back into Ingame starts the stage's event again.
        Play.Run(null, "call SceneMng LoadSceneStage", "wait 2", "call SceneMng LoadSceneIngame", "wait 5");
        Assert.Equal("Chapter1 Event1 Before 1", Said());
    }

    [Fact]
    public void ChoicesShowAnswerAndHide()
    {
        Start("--chapter 1 --stage 1");
        Play.Run(null, Talk(60, 60, 6));
        Assert.Equal("퍼즐을 맞추시겠습니까?", Said());
        Assert.Equal("맞춰볼래!", Button1());
        Assert.True(Get<InGameUIMng>("IngameCtrl").isSelectOn);
        // No hides the buttons within 1.1 s and opens nothing, while Yes below opens
        // PuzzleGroundPopUp.
        Play.Run(null, "call SelectButton2 SelectNo", "wait 1.1");
        Assert.Null(Play.Find("PuzzleGroundPopUp"));
        Assert.Null(Play.Find("SelectButton1"));
        Play.Run(null, Talk(60, 60, 6));
        Play.Run(null, "call SelectButton1 SelectYes");
        Assert.NotNull(Play.Find("PuzzleGroundPopUp"));

        // Asked again within the second the hiding takes, the buttons stay.
        Play.Run(null, Talk(60, 0, 1.7f));
        Assert.Equal("Intro Dialog1 0", Said());
        Assert.NotNull(Play.Find("SelectButton1"));
    }

    [Fact]
    public void FirstItemPlaysTheIntroThenTheChapterScene()
    {
        Start("--chapter 1 --stage 3");
        Play.Run(null, Talk(60, 0, 1));
        Assert.Equal("Intro Dialog1 0", Said());
        Play.Run(null, "call SelectButton1 SelectYes");
        // Ninety seconds of sampling catch the whole intro: five IsOn lines, then 62 IsOnComplate
        // lines, each recorded once.
        List<string> lines = Typed(90);
        Assert.Equal(Enumerable.Range(0, 5).Select(i => "IsOn Dialog1 " + i).Concat(Enumerable.Range(0, 62).Select(i => "IsOnComplate Dialog1 " + i)), lines);
        Play.Run(null, "wait 2");
        Assert.Equal("Chapter", EngineHost.ActiveScene);
    }

    [Fact]
    public void StageStartObjectAndBoardEventsPlay()
    {
        Start("--chapter 1 --stage 1", false);
        Play.Run(null, "wait 4");
        Assert.Equal("Chapter1 Event1 Before 1", Said());
        Assert.Equal("많이 낡았네.", Button1());
        Play.Run(null, "call SelectButton1 SelectYes", "wait 5");
        Assert.Equal("Chapter1 Event1 Yes 2", Said());
        Play.Run(null, Talk(-60, -60));
        Assert.Equal("Chapter1 Event2 Before 0", Said());
        Assert.Equal("(꽃을 꺾는다)", Button1());
        Play.Run(null, "call SelectButton2 SelectNo");
        Assert.Equal(new[] { "Chapter1 Event2 No 0", "Chapter1 Event2 No 1", "Chapter1 Event2 No 2" }, Typed(5));

        // Back from the first puzzle of stage 3, its one piece starts the board's event.
        Start("--chapter 1 --stage 3");
        // Down-right is the first puzzle's object; Chapter1Tests.Solve clears it, and 4 s covers
        // the 3 s the goals must stay lit before the click returns.
        Play.Run(null, Talk(60, -60, 2));
        Play.Run(null, Chapter1Tests.Solve);
        Play.Run(null, "wait 4", "click 100 100", "wait 2");
        Assert.Equal("Chapter1 Event7 Before 0", Said());
    }

    [Fact]
    public void EventReplyPlaysEveryLineOfItsBlock()
    {
        Start("--chapter 1 --stage 4", false);
        // Start gave no answer, so the event's choice is answered No here after 3 s; the effect's
        // last flag is true once all eight lines are typed.
        Play.Run(null, "wait 3", "call SelectButton2 SelectNo");
        Assert.Equal(Enumerable.Range(0, 8).Select(i => "Chapter1 Event9 No " + i), Typed(10));
        Assert.True(Get<TextEffect>("TextEffect").last);
    }

    [Fact]
    public void PopUpsCloseInReverseAndPause()
    {
        Start("--chapter 1 --stage 1", false);
        // Two pop-ups open, bag then board; one backspace closes only the later one.
        Play.Run(null, "call IngameCtrl ShowPopUp 1", "call IngameCtrl ShowPopUp 2", "call IngameCtrl PlayBackspace");
        Assert.Null(Play.Find("PuzzleGroundPopUp"));
        Assert.NotNull(Play.Find("BagPopUp"));
        Play.Run(null, "call IngameCtrl PlayBackspace", "call IngameCtrl ShowPuzzlePopUp");
        Assert.Null(Play.Find("BagPopUp"));
        Assert.NotNull(Play.Find("PuzzlePopUp"));
        Play.Run(null, "call IngameCtrl SetPause");
        Vector3 at = Play.Find("Animal1").transform.position;
        Play.Run(null, "wait 1");
        Assert.Equal(at, Play.Find("Animal1").transform.position);
        Play.Run(null, "call IngameCtrl SetResume", "key Z", "key Z");
        Assert.Equal(3, Time.timeScale);
        Play.Run(null, "key X");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LeavingGoesToStageSelectOrThePuzzle()
    {
        Start("--chapter 1 --stage 2", false);
        // From stage 2 the unlock sets StageNum to 3, one past the stage; BackWithUnlockCapsAtFour
        // shows stage 5 gives 4, not 6.
        Play.Run(null, "call IngameCtrl Back_With_Unlock", "wait 0.1");
        Assert.Equal("StageSelect", EngineHost.ActiveScene);
        Assert.Equal(3, SingleTon.GetInstance().StageNum);
        Start("--chapter 1 --stage 2", false);
        Play.Run(null, "call IngameCtrl Justback", "wait 0.1");
        Assert.Equal("StageSelect", EngineHost.ActiveScene);

        Start("--chapter 2 --stage 1");
        // Chapter 2's piece: talking to it removes PuzzlePiece at once and loads Chapter2Puzzle 2
        // s later, with IsGone set, the flag Start clears.
        Play.Run(null, Talk(60, -60));
        Assert.Null(Play.Find("PuzzlePiece"));
        Assert.Equal(1, SingleTon.GetInstance().CurrentPuzzle);
        Play.Run(null, "wait 2");
        Assert.Equal("Chapter2Puzzle", EngineHost.ActiveScene);
        Assert.True(ObjectKind.IsGone);
    }

    [Fact]
    public void EvePuzzleBoardFillsByPlayClearsSavesAndHints()
    {
        // The piece, then Coral's and Seaweeds' puzzles; each cleared one adds a piece to the board.
        Start("--chapter 3 --stage 1");
        // Down-right is the piece itself, which asks nothing; left and up-left are Coral and
        // Seaweeds, which ask first.
        ClearBoxPuzzle(60, -60, false);
        ClearBoxPuzzle(-60, 0, true);
        // Two pieces placed: without the third there is no Piece2 on the board and no TouchToSkip.
        Play.Run(null, Board(0, 1));
        Assert.Null(Play.Find("Piece2"));
        Assert.Null(Play.Find("TouchToSkip"));
        Play.Run(null, "call IngameCtrl PlayBackspace");
        ClearBoxPuzzle(-60, 60, true);
        // A piece let go off its slot does not snap in when the pointer later passes over the slot.
        Play.Run(null, "call IngameCtrl ShowPopUp 2", "wait 0.1", "down 640 200", "move 640 230", "up 640 230", "up 640 400", "wait 0.6");
        Assert.NotEqual(Play.Find("Slot2").transform.position, Play.Find("Piece2").transform.position);
        Play.Run(null, "call IngameCtrl PlayBackspace");
        Play.Run(null, Board(0, 1, 2));
        Assert.Equal(Play.Find("Slot2").transform.position, Play.Find("Piece2").transform.position);
        Assert.NotNull(Play.Find("TouchToSkip"));
        // Filling the board saves progress: StageNum 2 follows the finished stage 1, with
        // ChapterNum 3, the sau flag and an item count.
        Assert.Equal(2, PlayerPrefs.GetInt("StageNum"));
        Assert.Equal(3, PlayerPrefs.GetInt("ChapterNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("sau"));
        Assert.True(PlayerPrefs.HasKey("ItemCount"));
        Play.Run(null, "click 640 650", "wait 2");
        Assert.Equal("StageSelect", EngineHost.ActiveScene);
        Assert.Equal("새우", Get<Text>("sauName").text);

        Start("--chapter 1 --stage 1");
        // Without input, a first hint line shows at 20 s and a second, shorter one 16 s later.
        Play.Run(null, "wait 20");
        Assert.Equal("대리석쪽으로 가보는 것이 좋을 것 같아요!", Said());
        Play.Run(null, "wait 16");
        Assert.Equal("대리석쪽으로 가요!", Said());
    }

    [Fact]
    public void AnimalsWanderAndTheFireflyPulses()
    {
        Start("--chapter 1 --stage 1", false);
        Vector3 a = Play.Find("Animal2").transform.position;
        Play.Run(null, "wait 2");
        Assert.NotEqual(a, Play.Find("Animal2").transform.position);
        Assert.Equal(0.5f, Play.Find("Firefly").transform.localScale.x, 1);
        Assert.Equal(0.5f, Get<SpriteRenderer>("Firefly").color.a, 1);
        Play.Run(null, "wait 2");
        Assert.Equal(1, Play.Find("Firefly").transform.localScale.x, 1);
    }

    [Fact]
    public void WornToolRules()
    {
        Start("--chapter 1 --stage 1", false);
        bool Works(string name) { return Get<ObjectKind>(name).CheckWearingItem(); }
        // Stick works on Tree but on neither Marble nor Grass; Hammer works on Marble, and on
        // Grass once isFreeItem is set.
        Get<PlayerCtrl>("Player").wearingItem = Item.ItemKind.Stick;
        Assert.True(Works("Tree"));
        Assert.False(Works("Marble") || Works("Grass"));
        Get<PlayerCtrl>("Player").wearingItem = Item.ItemKind.Hammer;
        Get<ObjectKind>("Grass").isFreeItem = true;
        Assert.True(Works("Marble") && Works("Grass"));
    }

    [Fact]
    public void BackWithUnlockCapsAtFour()
    {
        Start("--chapter 1 --stage 5", false);
        Play.Run(null, "call IngameCtrl Back_With_Unlock");
        Assert.Equal(4, SingleTon.GetInstance().StageNum);
    }

    [Fact]
    public void ClearingStageFiveMovesToTheNextChapter()
    {
        // Stage 5 asks four puzzles: the piece, Coral, Seaweeds and a second Coral.
        Start("--chapter 3 --stage 5");
        // Same directions as stage 1, with down-left added for the second Coral.
        ClearBoxPuzzle(60, -60, false);
        ClearBoxPuzzle(-60, 0, true);
        ClearBoxPuzzle(-60, 60, true);
        ClearBoxPuzzle(-60, -60, true);
        Play.Run(null, Board(0, 1, 2, 3));
        // Four pieces complete stage 5: progress moves to chapter 4, stage 1, with the gore flag
        // saved.
        Assert.Equal(4, PlayerPrefs.GetInt("ChapterNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("StageNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("gore"));
    }
}
