/*
 * Plays the chapter-3 colour-box puzzle: stage 1 puzzle 1's five linked boxes, a five-slot
 * palette, back-water layers that carry colour along links, and holding a box to burst its water
 * toward the goal. At turns a box index into a screen point, so clicks follow each box wherever
 * BoxCon put it, and Paint and Hold are reused by IngameTests to clear a box puzzle from inside a
 * stage. Colors reads every box's colour in index order, 0 meaning unpainted, and Burst counts
 * burst particles apart from WaterCreator's running stream.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Chapter3Tests
{
    const string Start = "Chapter3Puzzle --chapter 3 --stage 1 --puzzle 1";

    static Box B(int i) { return BoxCon.Instance.box[i]; }
    static int[] Colors() { return BoxCon.Instance.box.Select(b => b.color).ToArray(); }
    static string Count(int slot) { return Play.Find("Count" + slot).GetComponent<Text>().text; }

    // The burst's particles: copies of the particle prefab that WaterCreator's stream does not hold.
    static int Burst()
    {
        WaterCreator creator = Play.Find("WaterCreator").GetComponent<WaterCreator>();
        return EngineHost.Objects.Count(g => g.name == "Particle(Clone)" && !creator.listWater.Contains(g.GetComponent<DynamicParticle>()));
    }

    // Box i's point on screen.
    public static string At(int i)
    {
        Vector3 p = B(i).box.transform.position;
        // World to screen at 72 px a unit around (640, 360), with the invariant culture keeping a
        // dot as decimal point whatever the machine's culture; box 4 at (-2.75, -3) becomes "442
        // 144".
        return FormattableString.Invariant($"{640 + p.x * 72} {360 + p.y * 72}");
    }

    public static string[] Paint(int slot, int box)
    {
        // Slot s sits at x 1200, y 700 - 100 s: slot 1 at 600, slot 5 at 200. The first click
        // chooses the slot, the second paints the box.
        return new[] { "click 1200 " + (700 - 100 * slot), "click " + At(box) };
    }

    // Holds box i for the 1 s that bursts it.
    public static string[] Hold(int i)
    {
        // 1.1 s gives the 1 s hold a margin of a few frames.
        return new[] { "down " + At(i), "wait 1.1", "up " + At(i) };
    }

    // A layer of kind k whose top follows the drag to screen y (world y = (y - 360) / 72), then installed.
    static string[] Layer(int kind, int y)
    {
        // y 216 puts the layer's top at world -2; y 374 puts it at 14/72, about 0.19.
        return new[] { "call Chap3ButtonCon SelectBackWater " + kind, "down 300 100", "move 300 " + y, "up 300 " + y, "call Chap3ButtonCon PressOk" };
    }

    [Fact]
    public void BoxConBuildsStage1Puzzle1()
    {
        Play.Run(Start, "wait 0.1");
        Assert.Equal(1, SingleTon.GetInstance().CurrentStage);
        Assert.Equal(1, SingleTon.GetInstance().CurrentPuzzle);
        Vector3[] table = { new Vector3(1.5f, 3.75f, 0), new Vector3(-3, 2.5f, 0), new Vector3(-6.5f, 0, 0), new Vector3(3.85f, 0, 0), new Vector3(-2.75f, -3, 0) };
        Assert.Equal(table, BoxCon.Instance.box.Select(b => b.box.transform.position));
        Assert.Equal(5, EngineHost.Objects.Count(g => g.name == "Box(Clone)" && g.CompareTag("Box")));
        var lines = EngineHost.Objects.Where(g => g.name == "Line(Clone)").Select(g => g.GetComponent<LineRenderer>()).Select(l => (l.GetPosition(0), l.GetPosition(1)));
        // One expected line per link, from the box's table point to the linked box's, as pairs of
        // ends; both sides are sorted by text so the order of creation does not matter.
        var links = BoxCon.Instance.box.SelectMany(b => b.linkArr.Select(l => (table[b.arr], table[l.linkArr])));
        Assert.Equal(links.OrderBy(p => p.ToString()), lines.OrderBy(p => p.ToString()));
        Assert.Equal(10, lines.Count());
        Assert.Equal(new Vector3(1, -4.9f, 0), Play.Find("Goal").transform.position);
        Assert.Equal(2, BoxCon.Instance.goalColor);
        Assert.Equal("Goal2", Play.Find("GoalColor").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void PaletteSlotPaintsABoxAndSpendsAUse()
    {
        Play.Run(Start, "wait 0.1");
        Assert.Equal(new[] { 1, 2, 3, -1, -2 }, Enumerable.Range(1, 5).Select(i => Play.Find("Palette" + i).GetComponent<Palette>().myColor));
        Assert.Equal("Water7", Play.Find("Palette5").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("3", Count(1));
        Play.Run(null, Paint(1, 4));
        Assert.Equal(new[] { 0, 0, 0, 0, 1 }, Colors());
        Assert.Equal(DefaultColor.GetColor(1), B(4).box.GetComponent<SpriteRenderer>().color);
        Assert.Equal("2", Count(1));
    }

    [Fact]
    public void InstalledLayerSendsColourAlongLinks()
    {
        Play.Run(Start);
        Play.Run(null, Paint(1, 4));
        Play.Run(null, Layer(3, 216));
        BackWater layer = Play.Find("BackWater3(Clone)").GetComponent<BackWater>();
        Assert.True(layer.isInstall);
        Assert.Equal(3, layer.transform.localScale.y, 3);
        Assert.Equal(3.1f, Play.Find("WaterCon").GetComponent<WaterCon>().backWaterHeight, 3);
        Play.Run(null, "wait 12");
        // Kind 3 chains box 4 -> 3 (both arrows up) and box 3 -> 0 at once, each with a wave.
        Assert.Equal(new[] { 1, 0, 0, 1, 1 }, Colors());
        Assert.Equal(2, EngineHost.Objects.Count(g => g.name == "Wave(Clone)"));
        Assert.Equal(0, B(0).box.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1, B(1).box.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(DefaultColor.GetColor(1), Play.Find("WaterPaticle").GetComponent<ParticleSystem>().startColor);

        // Box 3's own flow to box 0 has started, so the chain from box 4 stops at box 3.
        Play.Run(Start);
        Play.Run(null, Paint(1, 4));
        // Same paint and kind, but the layer's top is at about 0.19 instead of -2.
        Play.Run(null, Layer(3, 374));
        Play.Run(null, "wait 12");
        Assert.Equal(new[] { 0, 0, 0, 1, 1 }, Colors());
    }

    [Fact]
    public void HeldBoxBurstsToTheGoalAndClears()
    {
        Play.Run(Start);
        Play.Run(null, Paint(2, 0));
        Play.Run(null, Hold(0));
        // Box 0 painted 2 matches goalColor 2, so holding it releases 40 particles.
        Assert.Equal(40, Burst());
        // Checked with == because a destroyed Unity object compares equal to null through Unity's
        // operator while the reference itself is not null.
        Assert.True(B(0).box == null);
        Play.Run(null, "wait 3");
        Assert.Equal(0, Burst());
        Assert.NotNull(Play.Find("GameClear"));
        Play.Run(null, "click 640 360", "wait 1.5");
        Assert.Equal("Ingame", EngineHost.ActiveScene);
        Assert.True(SingleTon.GetInstance().isPuzzle[0]);
    }

    [Fact]
    public void ReloadStageLoadWaterStreamAndObstacle()
    {
        Play.Run(Start, "wait 5");
        WaterCreator creator = Play.Find("WaterCreator").GetComponent<WaterCreator>();
        // Ten made over 5 s, but the dead ones (3 s of life) came back: six in the pool.
        Assert.Equal(6, creator.listWater.Count);
        Assert.True(creator.listWater.All(p => p.transform.position.y < 4));
        // Thirty calls one frame apart halve the obstacle's alpha; 35 more remove it, 65 in all.
        Play.Run(null, Enumerable.Repeat(new[] { "call Obstacle DestroyObject", "wait 0.0167" }, 30).SelectMany(c => c).ToArray());
        Assert.Equal(0.5f, Play.Find("Obstacle").GetComponent<SpriteRenderer>().color.a, 1);
        Play.Run(null, Enumerable.Repeat(new[] { "call Obstacle DestroyObject", "wait 0.0167" }, 35).SelectMany(c => c).ToArray());
        Assert.Null(Play.Find("Obstacle"));
        Play.Run(null, Paint(1, 4));
        // Painting first shows that the reload brings back spent uses as well as colours.
        Play.Run(null, "call Chap3ButtonCon SceneReload", "wait 0.1");
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Colors());
        Assert.Equal("3", Count(1));
        Assert.NotNull(Play.Find("Obstacle"));
        Play.Run(null, "call Chap3ButtonCon SceneStageLoad", "wait 0.1");
        Assert.Equal("Ingame", EngineHost.ActiveScene);
    }

    [Fact]
    public void PaintNeedsASlotWithUsesAndAnUnpaintedBox()
    {
        Play.Run(Start);
        // With no slot chosen, clicking a box paints nothing.
        Play.Run(null, "click " + At(4));
        Assert.Equal(0, B(4).color);
        Play.Run(null, Paint(3, 0));
        // Slot 3 stays chosen after painting box 0, so these clicks spend its remaining two uses;
        // box 3's click finds 0 uses and stays unpainted.
        Play.Run(null, "click " + At(1), "click " + At(2), "click " + At(3));
        Assert.Equal(new[] { 3, 3, 3, 0, 0 }, Colors());
        Assert.Equal("0", Count(3));
        // Box 0 already holds colour 3, so slot 1's paint is refused and its count stays 3.
        Play.Run(null, Paint(1, 0));
        Assert.Equal(3, B(0).color);
        Assert.Equal("3", Count(1));
    }

    [Theory]
    [InlineData(1, new[] { 0, 0, 1, 0, 1 })]
    [InlineData(2, new[] { 0, 1, 1, 0, 0 })]
    public void LayerKindsOneAndTwoFollowDownAndUpLinks(int kind, int[] colors)
    {
        // Box 2 (blue) links up to box 1 and down to box 4; the layer covers boxes 2, 3 and 4.
        Play.Run(Start);
        Play.Run(null, Paint(1, 2));
        Play.Run(null, Layer(kind, 374));
        Play.Run(null, "wait 8");
        Assert.Equal(colors, Colors());
    }

    [Fact]
    public void SpecialWaterPicksBothArrowsThenRightThenUp()
    {
        Play.Run(Start, "wait 0.1");
        BoxOb box = B(3).box.GetComponent<BoxOb>();
        // Sets box 3's three links to (hor, ver) pairs and asks which gets special water; the
        // result is the chosen link's index, or 0 when none points right or up.
        int Pick(params int[] arrows)
        {
            for (int i = 0; i < 3; i++)
            {
                B(3).linkArr[i].horArrow = arrows[2 * i];
                B(3).linkArr[i].verArrow = arrows[2 * i + 1];
            }
            return box.CheckSpecialWater(2);
        }
        // Link 2 (1, 1) has both arrows and wins over link 1 (1, -1), which points right only.
        Assert.Equal(2, Pick(-1, 1, 1, -1, 1, 1));
        // No link has both; link 2 points right and wins over link 0, which points up.
        Assert.Equal(2, Pick(-1, 1, -1, -1, 1, -1));
        // Only link 1 points up (-1, 1), so it is picked.
        Assert.Equal(1, Pick(-1, -1, -1, 1, -1, -1));
        Assert.Equal(0, Pick(-1, -1, -1, -1, -1, -1));
    }

    [Fact]
    public void ColourSumStopsAtFive()
    {
        Play.Run(Start);
        Play.Run(null, Paint(3, 4));
        // Boxes 4 and 2 both get 3; kind 2 at y 216 carries box 4's 3 up into box 2, and 3 + 3 = 6
        // is held at 5.
        Play.Run(null, Paint(3, 2));
        Play.Run(null, Layer(2, 216));
        Play.Run(null, "wait 8");
        Assert.Equal(5, B(2).color);
        Assert.Equal(3, B(3).color);
        Assert.Equal(DefaultColor.GetColor(5), B(2).box.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ParticlesOfAnotherColourDoNotClear()
    {
        Play.Run(Start);
        // Slot 1 paints colour 1 while the goal asks for 2.
        Play.Run(null, Paint(1, 0));
        Play.Run(null, Hold(0));
        Play.Run(null, "wait 3");
        Assert.Equal(0, Burst());
        Assert.Null(Play.Find("GameClear"));
    }
}
