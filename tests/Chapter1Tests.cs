/*
 * Drives the chapter-1 mirror puzzle with scripted pointer commands and checks positions, angles,
 * light paths, goals and clearing. Each test starts a scene through Play.Run with a scene name and
 * arguments, then passes null to add more commands, so objects and their state carry across the
 * calls of one test. Screen pixels map to world units as ((x - 640) / 72, (y - 360) / 72), so
 * pointer (640, 144) is world (0, -3). Solve is reused by the other test classes to clear puzzle
 * 1's goal.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Chapter1Tests
{
    /// <summary>
    /// Ends in a space so a puzzle number can be appended, as in Puzzle + 1.
    /// </summary>
    const string Puzzle = "Chapter1Puzzle --chapter 1 --stage 1 --puzzle ";
    const string Up = "call Chap1UIMng UIupper MirrorTray";

    // Holds a tray button (the plain one at y 470, the linked one at 320) and drops the mirror at x, y.
    static string[] Place(int button, int x, int y)
    {
        // A press, a move and a release at the same point, so the mirror lands where the pointer
        // lets go; x 1215 is the raised tray's x, which the tray test checks.
        return new[] { "down 1215 " + button, "move " + x + " " + y, "up " + x + " " + y };
    }

    static string[] Cmds(params object[] parts)
    {
        // Flattens single commands and command arrays into one array in order; an argument that is
        // neither string nor string[] throws on the cast.
        return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
    }

    static GameObject[] All(string name)
    {
        return EngineHost.Objects.Where(g => g.name == name).ToArray();
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.001f, expected + " != " + actual);
    }

    // A mirror dropped at (0, -3) and turned 45 degrees sends the light up to Goal1 at (0, 3).
    public static readonly string[] Solve = Cmds(Up, "wait 1.1", Place(470, 640, 144), "down 694 144", "move 640 198", "up 640 198");

    [Fact]
    public void TrayMakesMirrorsThatFollowThePointerWhileStockLasts()
    {
        // Pointer (500, 200) maps to world (-140/72, -160/72), so the new mirror is following the
        // pointer before any release.
        Play.Run(Puzzle + 1, Up, "wait 1.1", "down 1215 470", "move 500 200");
        Near(new Vector3(-140 / 72f, -160 / 72f, 0), Play.Find("Mirror(Clone)").transform.position);
        Assert.Equal("2", Play.Find("MirrorButton").transform.GetChild(0).GetComponent<Text>().text);
        // Three more presses follow the first, but only three mirrors exist, so the press made
        // while stock is 0 makes none.
        Play.Run(null, Cmds("up 500 200", Place(470, 300, 600), Place(470, 900, 600), Place(470, 900, 100)));
        Assert.Equal(3, All("Mirror(Clone)").Length);
        Assert.Equal("0", Play.Find("MirrorButton").transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void PressNearCentreDragsFartherTurnsAndLinkedPairsLock()
    {
        // Dropped at world (0, -3), then pressed on its centre and dragged 72 px right, which
        // moves it one unit to (1, -3).
        Play.Run(Puzzle + 1, Cmds(Up, "wait 1.1", Place(470, 640, 144), "down 640 144", "move 712 144", "up 712 144"));
        Near(new Vector3(1, -3, 0), Play.Find("Mirror(Clone)").transform.position);
        // The press is 54 px (0.75 units) right of the centre at 712, so it turns rather than
        // drags; the pointer sweeps a quarter turn to straight above the centre and the mirror
        // ends at 45 degrees.
        Play.Run(null, "down 766 144", "move 712 198", "up 712 198");
        Assert.Equal(45, Play.Find("Mirror(Clone)").transform.eulerAngles.z, 2);
        // Turning on past the left side, where the pointer's angle wraps, goes on smoothly.
        Play.Run(null, "down 674 106", "move 674 182", "up 674 182");
        // Here the pointer sweeps a quarter turn the other way, and again the mirror turns by half
        // of it, from 45 to 0.
        Assert.Equal(0, Play.Find("Mirror(Clone)").transform.eulerAngles.z, 2);

        // Two linked mirrors from the y 320 button at world y 140/72; dragging the second one 100
        // px up leaves it in place, since both are set.
        Play.Run(null, Cmds(Place(320, 400, 500), Place(320, 800, 500), "down 800 500", "move 800 600", "up 800 600"));
        GameObject[] pair = All("MirrorLink(Clone)");
        Assert.All(pair, m => Assert.True(m.GetComponent<Mirror>().isSet));
        Assert.Equal(pair[1], pair[0].GetComponent<Mirror>().linkMirror);
        Near(new Vector3(160 / 72f, 140 / 72f, 0), pair[1].transform.position);
    }

    [Fact]
    public void PlainMirrorPlacedBetweenLinkedHalvesStaysFree()
    {
        // Linked halves go at x 400 and 900 with a plain mirror at 640 between them; the plain one
        // is dragged 100 px up, then a press 72 px right of the first half's centre tries to turn
        // that half.
        Play.Run(Puzzle + 1, Cmds(Up, "wait 1.1", Place(320, 400, 500), Place(470, 640, 500), Place(320, 900, 500), "down 640 500", "move 640 600", "up 640 600", "down 472 500", "move 400 572", "up 400 572"));
        Near(new Vector3(0, 240 / 72f, 0), Play.Find("Mirror(Clone)").transform.position);
        GameObject[] pair = All("MirrorLink(Clone)");
        Assert.All(pair, m => Assert.True(m.GetComponent<Mirror>().isSet));
        Assert.Equal(0, pair[0].transform.eulerAngles.z, 2);
    }

    [Fact]
    public void LightOnTheGoalFor3SecondsClearsAndAClickGoesBack()
    {
        // Dragging Light from world (-6, -3) to (-6, -2) lights no goal, so 3.5 s later there is
        // still no timer and no clear.
        Play.Run(Puzzle + 3, "down 208 144", "move 208 216", "up 208 216", "wait 3.5");
        Near(new Vector3(-6, -2, 0), Play.Find("Light").transform.position);
        Assert.Null(Play.Find("Timer"));
        Assert.False(Chap1GameMng.Instance.isClear);

        // Puzzle 3 asks two goals: Light turned up to Goal1, Light2 dragged from (-6, -1.5) to (1, 3) before Goal2.
        Play.Run(Puzzle + 3, Cmds(Solve, "down 208 252", "move 712 576", "up 712 576", "wait 2"));
        // Two seconds into both goals being lit the timer reads 2.0 and no Result exists; two more
        // seconds pass the 3 s needed.
        Assert.Equal("2.0", Play.Find("Timer").GetComponent<Text>().text);
        Assert.Null(Play.Find("Result"));
        Play.Run(null, "wait 2");
        Assert.True(Chap1GameMng.Instance.isClear);
        Assert.Equal(1, Play.Find("ResultImage").GetComponent<Image>().color.a, 2);
        Play.Run(null, "click 100 100", "wait 1.1");
        Assert.Equal("Ingame", EngineHost.ActiveScene);
        Assert.Equal(new[] { false, false, true }, SingleTon.GetInstance().isPuzzle.Take(3));
    }

    [Fact]
    public void StagePuzzleTurnsOnAndTrayMovesUpThenDown()
    {
        // No chapter argument is given, yet exactly one Stage object is on; a second UIupper call
        // sends the raised tray back down.
        Play.Run("Chapter1Puzzle --stage 2 --puzzle 3", Up, "wait 1.1");
        Assert.NotNull(Play.Find("Stage2Puzzle3"));
        Assert.Single(EngineHost.Objects, g => g.name.StartsWith("Stage"));
        Near(new Vector3(1215, 370, 0), Play.Find("MirrorTray").transform.position);
        Play.Run(null, Up, "wait 1.1");
        Near(new Vector3(1215, -100, 0), Play.Find("MirrorTray").transform.position);
    }

    [Fact]
    public void EffectsRemoveThemselvesAndLinesFollow()
    {
        Play.Run(Puzzle + 1, "call Chap1EffectMng CreateEffect LightStart 1,2,0");
        Near(new Vector3(1, 2, 0), Play.Find("LightStart(Clone)").transform.position);
        Play.Run(null, "wait 2.1");
        Assert.Null(Play.Find("LightStart(Clone)"));

        // CircleLine runs right along y -4.5 and bends its line where it meets a mirror at x -4.
        Play.Run(Puzzle + 1, Cmds(Up, "wait 1.1", Place(470, 352, 36), "wait 0.3"));
        LineRenderer circle = Play.Find("CircleLine").GetComponent<LineRenderer>();
        Assert.Equal(3, circle.positionCount);
        Assert.Equal(-5.2f, circle.GetPosition(1).x, 1);

        Play.Run(null, "down 640 360", "move 856 360");
        Near(new Vector3(2, 0, 0), Play.Find("LineRenderTestScript").GetComponent<LineRenderer>().GetPosition(1));
    }

    [Fact]
    public void ReflectTurnsOffMirrorsAndStopsOnPlainColliders()
    {
        Play.Run(Puzzle + 1, "wait 0.1");
        LineRenderer line = Play.Find("Light").GetComponent<LineRenderer>();
        Near(new Vector3(4.75f, -3, 0), line.GetPosition(1));
        Assert.Equal(2, line.positionCount);
        Assert.False(Play.Find("Light").GetComponent<Reflect>().isClear);

        Play.Run(null, Solve);
        Assert.Equal(3, line.positionCount);
        // After Solve the second segment is vertical: both points share x, the end stopping at y
        // 2.5 on the way to Goal1 at (0, 3).
        Assert.Equal(line.GetPosition(1).x, line.GetPosition(2).x, 3);
        Assert.Equal(2.5f, line.GetPosition(2).y, 3);
        Assert.True(Play.Find("Light").GetComponent<Reflect>().isClear);

        // A mirror's end at x -4 sends the light back in one bounce.
        Play.Run(null, Place(470, 424, 144));
        Assert.Equal(3, line.positionCount);
        // The added mirror sits at world (-3, -3), left of the solving one; the third point lies
        // left of x -6, so the light goes back instead of up.
        Assert.True(line.GetPosition(2).x < -6);
    }

    [Fact]
    public void GoalCountMustMatchExactly()
    {
        Play.Run("Chapter1Puzzle --stage 4 --puzzle 3", "wait 0.1");
        Assert.Equal(4, Chap1GameMng.Instance.goalCount);
        Assert.Equal(4, EngineHost.Objects.Count(g => g.GetComponent<Goal>() != null));

        // Stage 1 puzzle 3 asks for two goals; lighting one keeps the timer off.
        Play.Run(Puzzle + 3, Cmds(Solve, "wait 3.5"));
        Assert.True(Play.Find("Light").GetComponent<Reflect>().isClear);
        Assert.Null(Play.Find("Timer"));
        Assert.False(Chap1GameMng.Instance.isClear);
    }
}
