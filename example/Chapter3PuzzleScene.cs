// The Chapter3Puzzle scene's builder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Wires the box prefab, BoxCon, palette toggles, water layers, the clear manager, the water
    /// creator and one watched particle. BoxCon, Chap3ButtonCon and WaterCon get references to one
    /// another.
    /// </summary>
    static void Chapter3Puzzle()
    {

        MainCamera();
        SceneMng sceneMng = SceneMng();
        UIMngC3 uiMng = Obj("UIMngC3").AddComponent<UIMngC3>();
        // One Goal sprite at (0, -4.9) is shared as goalPos by both BoxCon and Mng.
        Transform goal = Sprite("Goal", null, 0, -4.9f).transform;

        // The box prefab: a tagged sprite with its collider, BoxOb and the Circle child that watches it.
        GameObject boxPrefab = EngineHost.Prefab("Box", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BoxOb));
        boxPrefab.tag = "Box";
        BoxOb boxOb = boxPrefab.GetComponent<BoxOb>();
        boxOb.waveGame = EngineHost.Prefab("Wave", typeof(SpriteRenderer), typeof(Wave));
        // The burst's particle, which WaterCreator's stream uses too.
        boxOb.particleGame = EngineHost.Prefab("Particle", typeof(DynamicParticle), typeof(Rigidbody2D));
        // The particle's sprite lives on a child object, not on the particle prefab itself.
        Obj("ParticleSprite", boxOb.particleGame.transform, 0, 0, typeof(SpriteRenderer));
        // Circle is a child of the box prefab, so every box copy carries one that points back at
        // its own BoxOb. Its spin speed bounds are 30 and 60.
        Circle circle = Obj("Circle", boxPrefab.transform, 0, 0, typeof(SpriteRenderer), typeof(Circle)).GetComponent<Circle>();
        circle.myBox = boxOb;
        circle.rotateSpeedMin = 30;
        circle.rotateSpeedMax = 60;

        BoxCon boxCon = Obj("BoxCon").AddComponent<BoxCon>();
        boxCon.uiMng = uiMng;
        // An empty "Boxes" object is given to BoxCon as boxMom.
        boxCon.boxMom = Obj("Boxes");
        boxCon.createBox = boxPrefab;
        boxCon.createLine = EngineHost.Prefab("Line", typeof(LineRenderer));
        boxCon.goalPos = goal;
        boxCon.goalColorImage = Ui("GoalColor", null, 1200, 680, 60, 60).GetComponent<Image>();
        // Sprites("Goal", 7, 1) yields Goal1 to Goal7, numbered from 1.
        boxCon.goalSprite = Sprites("Goal", 7, 1);
        // The list starts empty.
        boxCon.backWater = new List<BoxCon.BackWaterKind>();

        Chap3ButtonCon buttonCon = Obj("Chap3ButtonCon").AddComponent<Chap3ButtonCon>();
        buttonCon.boxCon = boxCon;

        // Five palette slots right of the board; choosing one hands it to SetBoxColor.
        GameObject paletteWater = Ui("PaletteWater", null, 1200, 400, 100, 500, typeof(PaletteWater), typeof(ToggleGroup));
        // The palette gets Water1 to Water7 as its sprite set.
        paletteWater.GetComponent<PaletteWater>().newWaterSpr = Sprites("Water", 7, 1);
        for (int i = 0; i < 5; i++)
        {
            // Slots step down from y 600 by 100, so i = 0 to 4 gives y 600, 500, 400, 300 and 200.
            // Each count label sits 40 right and 30 lower.
            Palette palette = Ui("Palette" + (i + 1), paletteWater.transform, 1200, 600 - 100 * i, 80, 80, typeof(Image), typeof(Toggle), typeof(Palette)).GetComponent<Palette>();
            // The inner water image and the label below do not take the pointer, so clicks reach
            // the palette's own Image and Toggle.
            Ui("Water", palette.transform, 1200, 600 - 100 * i, 60, 60).GetComponent<Image>().raycastTarget = false;
            palette.myText = Label("Count" + (i + 1), palette.transform, 1240, 570 - 100 * i);
            palette.myText.raycastTarget = false;
            palette.uiMng = uiMng;
            Toggle toggle = palette.GetComponent<Toggle>();
            toggle.group = paletteWater.GetComponent<ToggleGroup>();
            // The listener ignores the new value, so SetBoxColor runs with this palette on every
            // change, on or off. Each loop pass declares its own palette variable, so each closure
            // keeps its own slot.
            toggle.onValueChanged.AddListener(on => buttonCon.SetBoxColor(palette));
        }

        // Three layer prefabs whose trigger grows upward from the base as WaterCon scales them.
        WaterCon waterCon = Obj("WaterCon").AddComponent<WaterCon>();
        waterCon.buttonCon = buttonCon;
        waterCon.boxCon = boxCon;
        waterCon.backWater = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject layer = EngineHost.Prefab("BackWater" + (i + 1), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BackWater));
            layer.tag = "BackWater";
            BoxCollider2D coll = layer.GetComponent<BoxCollider2D>();
            // The 18 by 1 trigger is offset by (9, 0.5), so it spans local x 0 to 18 and y 0 to 1
            // from the object's pivot.
            coll.isTrigger = true;
            coll.size = new Vector2(18, 1);
            coll.offset = new Vector2(9, 0.5f);
            waterCon.backWater[i] = layer;
        }
        waterCon.boundaryLine = EngineHost.Prefab("BoundaryLine", typeof(LineRenderer), typeof(BoundaryLine));
        // Layer copies are meant to go under the "BackWaters" parent.
        waterCon.momBackWater = Obj("BackWaters");
        // This closes the two-way link between the button controller and the water controller.
        buttonCon.waterCon = waterCon;

        Mng mng = Obj("Mng").AddComponent<Mng>();
        mng.sceneMng = sceneMng;
        mng.goalPos = goal;
        // The 600 by 300 clear panel is centred on screen and starts hidden.
        mng.gameClear = Ui("GameClear", null, 640, 360, 600, 300);
        mng.gameClear.SetActive(false);

        // The creator starts at (-7, 4) with its target at (-7, -4), and it uses the same particle
        // prefab as the box burst. Its delay is 0.5 and its colour starts at 1.
        WaterCreator creator = Obj("WaterCreator", null, -7, 4).AddComponent<WaterCreator>();
        creator.Water = boxOb.particleGame;
        creator.moveSpeed = 1;
        creator.createDelayTime = 0.5f;
        creator.currentColor = 1;
        creator.targetTrans = Obj("WaterTarget", null, -7, -4).transform;

        // An index of 3 makes WatchBox pick BoxCon.Instance.box[3], the fourth box.
        Obj("WaterPaticle", null, 0, 0, typeof(ParticleSystem), typeof(WaterPaticle), typeof(WatchBox)).GetComponent<WatchBox>().index = 3;
        Sprite("Obstacle", null, 5, 4, typeof(Obstacle));
    }
}

// Points the scene's WaterPaticle at a box that BoxCon lays out in its own Awake, which a scene file cannot.
public class WatchBox : MonoBehaviour
{
    /// <summary>
    /// This is an index into BoxCon.Instance.box; it must be below that array's length.
    /// </summary>
    public int index;

    /// <summary>
    /// Needs BoxCon.Instance and its box array to be filled when this Awake runs, and the object to
    /// also carry a WaterPaticle.
    /// </summary>
    void Awake()
    {
        GetComponent<WaterPaticle>().myBox = BoxCon.Instance.box[index];
    }
}
