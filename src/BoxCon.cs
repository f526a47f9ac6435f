/*
 * Builds one puzzle board from hard-coded layouts and then handles pointer input on it. Awake
 * reads the current stage and puzzle from SingleTon, and SetStage sends control to one layout
 * method. That method creates a Box node for each entry and spawns its object under boxMom. It
 * fills each node's link table through LinkSet, draws a LineRenderer for every link, and places
 * the goal marker with the goal colour's sprite. Update then acts on the spawned objects: a press
 * paints an uncoloured box with the current palette's colour and spends one use, and holding near
 * the pressed box for one second calls BoxBurst on it. The box list is the shared state, and links
 * name their target by its index in that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Awake assigns the static Instance, so with more than one BoxCon in a scene it points at
/// whichever one ran Awake last.
/// </summary>
public class BoxCon : MonoBehaviour
{
    /// <summary>
    /// Marked Serializable so Unity can show and edit entries of the backWater list in the
    /// Inspector; each entry pairs a scene object with an integer.
    /// </summary>
    [System.Serializable]
    public class BackWaterKind
    {
        public GameObject _backWater;
        public int _direcWater;
    }

    // Colour indices, the same as DefaultColor.GetColor uses
    public enum Color
    {
        /// <summary>
        /// NONE is the colour every stage method gives a new box, and Update paints only boxes that
        /// still hold it.
        /// </summary>
        NONE = 0,
        BLUE = 1,
        GREEN = 2,
        PURPLE = 4,
        YELLOW = 5,
        /// <summary>
        /// The values are not contiguous and two are negative. The goal sprite lookup maps a
        /// positive value v to index v - 1 and a negative value to |v| + 4, so ORANGE reads index 5
        /// and RED index 6. Inside BoxCon the name Color means this enum, so Unity's colour struct
        /// must be written as UnityEngine.Color here.
        /// </summary>
        ORANGE = -1,
        RED = -2
    }

    /// <summary>
    /// Assigned in Awake; other scripts can reach this controller through it once Awake has run.
    /// </summary>
    public static BoxCon Instance;

    public UIMngC3 uiMng;

    /// <summary>
    /// Parent transform for every spawned box object. Reparenting keeps each box's world position,
    /// so its local position depends on where boxMom sits.
    /// </summary>
    public GameObject boxMom;
    /// <summary>
    /// Prefab cloned once per node. Update and the stage methods expect it to carry BoxOb and
    /// SpriteRenderer components and the "Box" tag, and it needs a 2D collider for the raycast to
    /// find it.
    /// </summary>
    public GameObject createBox;
    /// <summary>
    /// Prefab cloned once per link; GetComponent&lt;LineRenderer&gt;() is used on it without a null
    /// check, so it must have a LineRenderer.
    /// </summary>
    public GameObject createLine;
    /// <summary>
    /// Rebuilt by each stage method. A node's position in this list equals its arr field, and
    /// LinkArr entries refer to targets by that position.
    /// </summary>
    public List<Box> box;
    public Transform goalPos;
    /// <summary>
    /// Holds a BoxCon.Color value cast to int; each stage method sets it and then uses it to pick
    /// the goal sprite.
    /// </summary>
    public int goalColor;
    public Image goalColorImage;
    /// <summary>
    /// Indexed through goalColor (BLUE 0, GREEN 1, PURPLE 3, YELLOW 4, ORANGE 5, RED 6), so the
    /// stages shown need at least seven entries.
    /// </summary>
    public Sprite[] goalSprite;

    /// <summary>
    /// Selected palette, assigned outside this file. While it is null, presses never paint; its
    /// useCount is decremented here on each paint.
    /// </summary>
    public Palette currectPalette;
    /// <summary>
    /// Private and not serialized, so it is 0 when Awake runs and is set to 1 there; board
    /// selection reads SingleTon, not this field.
    /// </summary>
    private int _stage = 0;
    private int currentPuzzle;
    private GameObject boundaryLine;

    public List<BackWaterKind> backWater;
    private GameObject currectBackWater;
    private GameObject upBackWater;

    /// <summary>
    /// Set on each press to the last Box-tagged object under the pointer.
    /// </summary>
    private GameObject currentBox = null;

    /// <summary>
    /// True from a press that hit a box until the pointer is released or a burst fires; it gates
    /// the hold timer in Update.
    /// </summary>
    private bool isBox = false;
    /// <summary>
    /// Index into hit of the held box. It refers to the array filled on press, and that array is
    /// refilled on release.
    /// </summary>
    private int heldHitIndex;
    /// <summary>
    /// Seconds accumulated while the pointer stays within 0.75 units of boxPos; reset on burst and
    /// on release.
    /// </summary>
    private float boxTime = 0;

    private RaycastHit2D[] hit;
    /// <summary>
    /// World position of the pressed box when it was pressed; it is the centre of the hold radius.
    /// </summary>
    private Vector2 boxPos;

    /// <summary>
    /// Builds the board during Awake, so the boxes exist before any Start or the first Update.
    /// SingleTon.GetInstance() must already hold the chosen stage and puzzle at this point.
    /// </summary>
    void Awake()
    {
        Instance = this;
        if(_stage == 0)
            _stage = 1;
        // SetStage does not read this value; the puzzle number comes from SingleTon.
        currentPuzzle = 1;
        SetStage();
    }

    /// <summary>
    /// Runs three independent checks each frame: press, hold and release. On the frame of a press
    /// both the press branch and the hold branch run, so timing starts at once.
    /// </summary>
    private void Update()
    {
        // Converts the pointer's screen position to world space with the main camera. Assigning
        // the result to a Vector2 drops z, which the 2D raycast and distance check do not need.
        // Camera.main must exist.
        Vector2 touchPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // A zero-direction RaycastAll returns every 2D collider that overlaps the point, so
            // stacked objects all appear in hit, not just the top one.
            hit = Physics2D.RaycastAll(touchPoint, Vector2.zero);

            for (int i = 0; i < hit.Length; ++i)
            {
                // A RaycastHit2D converts to true only when it struck a collider, and the tag
                // filter skips anything that is not a box.
                if (hit[i] && hit[i].transform.CompareTag("Box"))
                {
                    // When several boxes overlap the point the loop keeps overwriting these
                    // fields, so the last matching hit wins. For example, with boxes at hit
                    // indices 0 and 2, heldHitIndex ends as 2 and boxPos is box 2's position.
                    currentBox = hit[i].transform.gameObject;
                    isBox = true;
                    heldHitIndex = i;
                    boxPos = hit[i].transform.position;

                    // Paints only when a palette is selected, the box is still NONE and the
                    // palette has uses left. Example: palette GREEN (2) with useCount 3 on a NONE
                    // box paints it green and leaves useCount at 2. An already painted box is
                    // skipped, and each uncoloured box stacked under one press is painted and
                    // costs one use.
                    if (currectPalette != null && hit[i].transform.GetComponent<BoxOb>().myBox.color == (int)Color.NONE && currectPalette.useCount > 0 && hit[i].transform.GetComponent<BoxOb>().myBox.color != currectPalette.myColor)
                    {
                        // The sprite tint shows the colour, and the model's color field records
                        // it, which is what later presses and checks read.
                        hit[i].transform.GetComponent<SpriteRenderer>().color = DefaultColor.GetColor(currectPalette.myColor);
                        hit[i].transform.GetComponent<BoxOb>().myBox.color = currectPalette.myColor;
                        --currectPalette.useCount;
                        // Called after the decrement, so SetUseCount sees the reduced count.
                        currectPalette.SetUseCount();
                    }
                }
            }
        }

        if (Input.GetMouseButton(0))
        {
            if(isBox)
            {
                // Measured from the box's press-time position, not from the pointer's press
                // position, so pressing near a box's edge leaves less room to drift.
                float dist = Vector2.Distance(boxPos, touchPoint);

                // Leaving the 0.75 radius pauses the timer without resetting it. For example, 0.6
                // s held inside, then a drift out, then 0.4 s back inside still reaches 1.0 and
                // fires.
                if (dist <= 0.75f)
                {
                    boxTime += Time.deltaTime;
                    // One second of accumulated hold time triggers the burst; at 60 frames per
                    // second, deltaTime of about 0.0167 reaches it after roughly 60 frames.
                    if (boxTime >= 1)
                    {
                        Debug.Log(isBox);
                        Debug.Log(boxTime);
                        // isBox is cleared before the burst call, so one press fires BoxBurst at
                        // most once, even if the pointer stays down.
                        isBox = false;
                        boxTime = 0;
                        // Uses the array filled on press. Release refills hit, but by then isBox
                        // is false and this branch cannot run.
                        hit[heldHitIndex].transform.GetComponent<BoxOb>().BoxBurst();
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Refills hit at the release point, replacing the press-time array that heldHitIndex
            // referred to.
            hit = Physics2D.RaycastAll(touchPoint, Vector2.zero);

            // Ends the hold so the next press starts timing from zero.
            if (isBox)
            {
                boxTime = 0f;
                isBox = false;
            }
        }
    }

    /// <summary>
    /// Chooses a layout from SingleTon's stage, then its puzzle. Stages 1 to 4 accept puzzles 1 to
    /// 3 and stage 5 accepts 1 to 4. Any other pair matches no case, so no boxes or lines are built
    /// and the goal marker keeps its scene values.
    /// </summary>
    void SetStage()
    {
        switch (SingleTon.GetInstance().CurrentStage)
        {
            case 1:
                switch(SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        SetStage1_1();
                        break;
                    case 2:
                        SetStage1_2();
                        break;
                    case 3:
                        SetStage1_3();
                        break;
                }
                break;

            case 2:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        SetStage2_1();
                        break;
                    case 2:
                        SetStage2_2();
                        break;
                    case 3:
                        SetStage2_3();
                        break;
                }
                break;

            case 3:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        SetStage3_1();
                        break;
                    case 2:
                        SetStage3_2();
                        break;
                    case 3:
                        SetStage3_3();
                        break;
                }
                break;

            case 4:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        SetStage4_1();
                        break;
                    case 2:
                        SetStage4_2();
                        break;
                    case 3:
                        SetStage4_3();
                        break;
                }
                break;

            case 5:
                switch (SingleTon.GetInstance().CurrentPuzzle)
                {
                    case 1:
                        SetStage5_1();
                        break;
                    case 2:
                        SetStage5_2();
                        break;
                    case 3:
                        SetStage5_3();
                        break;
                    case 4:
                        SetStage5_4();
                        break;
                }
                break;


        }
    }
    

    /// <summary>
    /// Stage 1 puzzle 1: five boxes. Every link here has a matching link back (0-3, 1-2, 1-3, 2-4
    /// and 3-4), so the ten links draw ten lines, two over each pair. Box 0 is the goal box. All
    /// stage methods share this shape: a first pass creates every node, and a second pass draws
    /// lines once all targets exist.
    /// </summary>
    void SetStage1_1()
    {
        // A fresh list replaces the previous one; this method does not destroy box or line objects
        // spawned earlier.
        box = new List<Box>();
        // Reused for every box; each case sets both x and y, so no coordinate carries over from
        // the previous box.
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        // The bound must equal the number of cases. An index with no case would leave linkArr
        // unset, and the line pass would then fail on it.
        for(int i = 0; i <5; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                // Box 0 is marked isGoal; only this stage and stage 1 puzzle 3 set that flag, both
                // on box 0.
                case 0:
                    createVec.x = 1.5f;
                    createVec.y = 3.75f;
                    countIndex = 1;
                    // The array is sized to countIndex, and the LinkSet calls below must fill
                    // slots 0 to countIndex - 1 exactly. An extra call throws, and a missing one
                    // leaves a null slot the line pass dereferences.
                    createClass.linkArr = new LinkArr[countIndex];
                    createClass.isGoal = true;
                    // Arguments are target index 3, horizontal arrow -1, vertical arrow -1 and
                    // slot 0. The target may be a box not yet created, because only the index is
                    // stored here.
                    LinkSet(createClass, 3, -1, -1, 0);
                    break;

                case 1:
                    createVec.x = -3f;
                    createVec.y = 2.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, -1, 0);
                    LinkSet(createClass, 3, 1, -1, 1);
                    break;

                case 2:
                    createVec.x = -6.5f;
                    createVec.y = 0;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 4, 1, -1, 1);
                    break;

                case 3:
                    createVec.x = 3.85f;
                    createVec.y = 0;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 4, -1, -1, 1);
                    // Box 3 is the only node in this stage with three links; its third slot points
                    // back to the goal box 0.
                    LinkSet(createClass, 0, 1, 1, 2);
                    break;

                case 4:
                    createVec.x = -2.75f;
                    createVec.y = -3f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, 1, 0);
                    LinkSet(createClass, 3, 1, 1, 1);
                    break;

            }

            // Shared tail for every node: arr records its list position, color starts at NONE,
            // linkCount copies countIndex, and the spawned object is linked back to its model
            // through BoxOb.myBox.
            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            // Spawned at the case's coordinates with no rotation.
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            // Setting parent keeps the world position just given, so the layout coordinates stay
            // world coordinates.
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            // Nodes are appended in index order, so box[k].arr == k holds for every node, and link
            // targets rely on that.
            box.Add(createClass);
        }

        // Runs only after every node exists, because links point forward. For example, box 0's
        // link to 3 is declared before box 3 is created. The bound 5 must match the creation loop.
        for (int i = 0; i < 5; ++i)
        {
            Debug.Log(countIndex);
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                // The line object is spawned at createVec, which still holds the last box's
                // coordinates (-2.75, -3); the endpoints are set from the box transforms below.
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();
                lineRen.positionCount = 2;
                lineRen.SetPosition(0, box[i].box.transform.position);
                Debug.Log(' ' + i.ToString());
                Debug.Log(j);
                // The far end is the target node's object, found by list index. With links
                // declared in both directions, the same segment is drawn twice.
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);
            }
        }

        // Places the goal marker for this layout; every stage method sets it after the lines are
        // drawn.
        goalPos.position = new Vector2(1f, -4.9f);
        goalColor = (int)Color.GREEN;

        // GREEN is 2, so the positive branch reads goalSprite[1]. A goalColor of NONE (0) would
        // take the else branch and read index 4.
        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    
    
    /// <summary>
    /// Stage 1 puzzle 2: six boxes with no goal flag. All links come in pairs (0-1, 1-2, 1-3, 2-3,
    /// 2-4 and 3-5), so twelve lines cover six segments. Boxes 1, 2 and 3 form a triangle with
    /// three links each.
    /// </summary>
    void SetStage1_2()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 6; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -4.33f;
                    createVec.y = 2.18f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    break;

                case 1:
                    createVec.x = -0.58f;
                    createVec.y = 2.66f;
                    // Box 1 is a hub: it links up to the top-left box 0 and down to both middle
                    // boxes 2 and 3.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, -1, 0);
                    LinkSet(createClass, 2, -1, -1, 1);
                    LinkSet(createClass, 3, 1, -1, 2);
                    break;

                case 2:
                    createVec.x = -1.2f;
                    createVec.y = -0.33f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 3, 1, -1, 1);
                    LinkSet(createClass, 4, -1, -1, 2);
                    break;

                case 3:
                    createVec.x = 2.24f;
                    createVec.y = -0.6f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 2, -1, 1, 1);
                    LinkSet(createClass, 5, -1, -1, 2);
                    break;

                case 4:
                    createVec.x = -3.93f;
                    createVec.y = -2.47f;
                    // Boxes 4 and 5 are leaves with one link each, to 2 and to 3 respectively.
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, 1, 1, 0);
                    break;

                case 5:
                    createVec.x = 0.88f;
                    createVec.y = -3.3f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, 1, 1, 0);
                    break;



            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        // Bounded by box.Count, which equals the six created nodes; each node draws one line per
        // filled link slot.
        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();
                // Endpoint 0 is always the source box and endpoint 1 the target, whatever order
                // the two assignments run in.
                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                // Logs source index, slot and target index for each line.
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);
            }
        }

        goalPos.position = new Vector2(-1.3f, -4.9f);
        // RED is -2, so the else branch reads goalSprite[|-2| + 4] = goalSprite[6].
        goalColor = (int)Color.RED;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 1 puzzle 3: eight boxes in a tree under the goal box 0. Box 0 links to 1, but box 1
    /// links only to 4 and 5, so that one segment is drawn once. The other six pairs are mutual,
    /// giving thirteen lines in all.
    /// </summary>
    void SetStage1_3()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 8; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -0.5f;
                    createVec.y = 3.1f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    // The second goal-flagged box, again at index 0; isGoal is left at its default
                    // for every other node.
                    createClass.isGoal = true;
                    LinkSet(createClass, 1, 1, -1, 0);
                    break;

                case 1:
                    createVec.x = -0.5f;
                    createVec.y = 0.12f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, -1, -1, 0);
                    LinkSet(createClass, 5, 1, -1, 1);
                    break;

                case 2:
                    createVec.x = -5.7f;
                    createVec.y = 0.12f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, 1, -1, 0);
                    LinkSet(createClass, 6, 1, -1, 1);
                    break;

                case 3:
                    createVec.x = 4.8f;
                    createVec.y = 0.12f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 5, -1, -1, 0);
                    LinkSet(createClass, 7, 1, -1, 1);
                    break;

                case 4:
                    createVec.x = -3f;
                    createVec.y = -1.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    // Slot order is just array order: box 4 lists 2 before 1, so its slot 0 points
                    // at box 2.
                    LinkSet(createClass, 2, -1, 1, 0);
                    LinkSet(createClass, 1, 1, 1, 1);
                    break;

                case 5:
                    createVec.x = 2f;
                    createVec.y = -1.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, 1, 1, 0);
                    LinkSet(createClass, 1, -1, 1, 1);
                    break;

                // Boxes 6 and 7 are the bottom leaves under 2 and 3.
                case 6:
                    createVec.x = -5.7f;
                    createVec.y = -3.6f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, 1, 1, 0);
                    break;

                case 7:
                    createVec.x = 4.8f;
                    createVec.y = -3.6f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, 1, 1, 0);
                    break;

            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        // Uses the literal 8 rather than box.Count, so it must be kept equal to the creation
        // loop's bound.
        for (int i = 0; i < 8; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();
                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);
            }
        }

        goalPos.position = new Vector2(-1.3f, -4.9f);
        // BLUE is 1, so goalSprite[0] is shown.
        goalColor = (int)Color.BLUE;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 2 puzzle 1: six boxes with box 0 as the hub linking to 3, 4 and 5. All links are
    /// mutual, so ten lines cover five segments.
    /// </summary>
    void SetStage2_1()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 6; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = 0f;
                    createVec.y = 2f;
                    // Box 0 has three slots. Box 5, directly below at (0, -3), links only back to
                    // 0.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, -1, -1, 0);
                    LinkSet(createClass, 4, 1, -1, 1);
                    LinkSet(createClass, 5, 1, -1, 2);
                    break;

                case 1:
                    createVec.x = -4.5f;
                    createVec.y = 2f;
                    // The side boxes 1 and 2 each link only to the middle box on their side, 3 and
                    // 4.
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, 1, -1, 0);
                    break;

                case 2:
                    createVec.x = 4.5f;
                    createVec.y = 2f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, -1, -1, 0);
                    break;

                case 3:
                    createVec.x = -2.25f;
                    createVec.y = 0;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 1, -1, 1, 1);
                    break;

                case 4:
                    createVec.x = 2.25f;
                    createVec.y = 0;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 2, 1, 1, 1);
                    break;

                case 5:
                    createVec.x = 0;
                    createVec.y = -3f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        // Line pass bounded by box.Count; each of the ten link slots spawns one line.
        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();
                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);
            }
        }


        goalPos.position = new Vector2(-5.2f, -4.6f);
        // YELLOW is 5, so goalSprite[4] is shown.
        goalColor = (int)Color.YELLOW;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 2 puzzle 2: eight boxes. Mutual links join 0-1, 0-2, 1-3, 2-4, 3-4, 4-5, 5-6 and 6-7,
    /// giving sixteen lines. Box 4 is the only node with three links.
    /// </summary>
    void SetStage2_2()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 8; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -1f;
                    createVec.y = 2.6f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, -1, 0);
                    LinkSet(createClass, 2, 1, -1, 1);
                    break;

                case 1:
                    createVec.x = -5.75f;
                    createVec.y = 0.3f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 3, 1, -1, 1);
                    break;

                case 2:
                    createVec.x = 0.04f;
                    createVec.y = -0.37f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 4, -1, -1, 1);
                    break;

                case 3:
                    createVec.x = -4.4f;
                    createVec.y = -1.74f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 4, 1, -1, 1);
                    break;

                case 4:
                    createVec.x = -1.48f;
                    createVec.y = -3.06f;
                    // Box 4 joins the two branches from box 0 (through 2 and through 3) and
                    // continues the path to 5.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, 1, 1, 0);
                    LinkSet(createClass, 3, -1, 1, 1);
                    LinkSet(createClass, 5, 1, -1, 2);
                    break;

                case 5:
                    createVec.x = 1.51f;
                    createVec.y = -3.48f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, -1, 1, 0);
                    LinkSet(createClass, 6, 1, 1, 1);
                    break;

                case 6:
                    createVec.x = 4.57f;
                    createVec.y = -1.31f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    // Box 6 lists box 7 in slot 0 before box 5; only the lines and their order
                    // change with slot order.
                    LinkSet(createClass, 7, -1, 1, 0);
                    LinkSet(createClass, 5, -1, -1, 1);
                    break;

                case 7:
                    createVec.x = 2.53f;
                    createVec.y = 1.31f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 6, -1, 1, 0);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        // Literal bound 8, matching the eight created nodes.
        for (int i = 0; i < 8; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();
                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);
            }
        }


        goalPos.position = new Vector2(-5.2f, -4.6f);
        // GREEN is 2, so goalSprite[1] is shown at the bottom-left marker position.
        goalColor = (int)Color.GREEN;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 2 puzzle 3: six boxes. Mutual pairs 0-1, 0-2, 1-5, 3-4 and 4-5 give ten lines, and box
    /// 5 connects the left side to the right group 3-4.
    /// </summary>
    void SetStage2_3()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 6; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -0.8f;
                    createVec.y = 2.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, -1, 0);
                    LinkSet(createClass, 2, 1, -1, 1);
                    break;

                case 1:
                    createVec.x = -3.8f;
                    createVec.y = 0.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 5, 1, -1, 1);
                    break;

                case 2:
                    createVec.x = 2.2f;
                    createVec.y = 0.5f;
                    // Box 2 is a leaf whose only link goes back to the top box 0.
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    break;

                case 3:
                    createVec.x = -0.27f;
                    createVec.y = -1.05f;
                    // Box 3's only link goes to box 4, and box 4 links back to it in its slot 1.
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, 1, -1, 0);
                    break;

                case 4:
                    createVec.x = 5f;
                    createVec.y = -1f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 5, -1, -1, 0);
                    LinkSet(createClass, 3, -1, 1, 1);
                    break;

                case 5:
                    createVec.x = 1.82f;
                    createVec.y = -3.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 4, 1, 1, 1);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();
                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);
            }
        }



        goalPos.position = new Vector2(-5.2f, -4.6f);
        // ORANGE is -1, so the else branch reads goalSprite[|-1| + 4] = goalSprite[5].
        goalColor = (int)Color.ORANGE;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }


    /// <summary>
    /// Stage 3 puzzle 1: eight boxes in a single path 0-1-2-3-4-5-6-7, each pair linked both ways,
    /// giving fourteen lines. From this method on, the line pass also turns each link's arrow
    /// values into calVec.
    /// </summary>
    void SetStage3_1()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 8; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -2f;
                    createVec.y = 2.5f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, -1, 0);
                    break;

                case 1:
                    createVec.x = -5f;
                    createVec.y = 0;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 2, 1, -1, 1);
                    break;

                case 2:
                    createVec.x = -3f;
                    createVec.y = -2.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 3, 1, 1, 1);
                    break;

                case 3:
                    createVec.x = -1f;
                    createVec.y = -0;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, -1, 0);
                    LinkSet(createClass, 4, 1, -1, 1);
                    break;

                case 4:
                    createVec.x = 2f;
                    createVec.y = -0.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, -1, 1, 0);
                    LinkSet(createClass, 5, -1, -1, 1);
                    break;

                case 5:
                    createVec.x = 1.5f;
                    createVec.y = -3f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, 1, 1, 0);
                    LinkSet(createClass, 6, 1, 1, 1);
                    break;

                case 6:
                    createVec.x = 5f;
                    createVec.y = -2.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 5, -1, -1, 0);
                    LinkSet(createClass, 7, -1, 1, 1);
                    break;

                case 7:
                    createVec.x = 4.5f;
                    createVec.y = 2f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 6, 1, -1, 0);
                    break;

            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                // Starts at zero for every link, so values from the previous link never carry
                // over.
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                // A horArrow of 1 gives x = 0.4 and -1 gives x = -0.4; any other value leaves x at
                // 0.
                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                // The vertical arrow maps the same way onto y. For example, link 1 to 0 here has
                // arrows (1, 1), giving calVec (0.4, 0.4, 0).
                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                // The line still joins the two box centres taken from their transforms.
                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        goalPos.position = new Vector2(-1.3f, -4.9f);
        // PURPLE is 4, so goalSprite[3] is shown.
        goalColor = (int)Color.PURPLE;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 3 puzzle 2: seven boxes. Box 3 links to 4, but box 4 links only to 2 and 6, so that
    /// segment is drawn once. The other pairs are mutual (0-1, 1-2, 1-3, 2-4, 3-5 and 4-6), giving
    /// thirteen lines.
    /// </summary>
    void SetStage3_2()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 7; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -3;
                    createVec.y = 3.75f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, -1, 0);
                    break;

                case 1:
                    createVec.x = -1.5f;
                    createVec.y = 1f;
                    // Box 1 has three slots: back up to 0, and down to both 2 and 3.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 2, 1, -1, 1);
                    LinkSet(createClass, 3, 1, -1, 2);
                    break;

                case 2:
                    createVec.x = 1.4f;
                    createVec.y = 0.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 4, 1, -1, 1);
                    break;

                case 3:
                    createVec.x = -1.4f;
                    createVec.y = -2f;
                    // Box 3's three slots reach 1, 4 and the bottom-left leaf 5.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 4, 1, 1, 1);
                    LinkSet(createClass, 5, -1, -1, 2);
                    break;

                case 4:
                    createVec.x = 1.4f;
                    createVec.y = -1.75f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, 1, 0);
                    LinkSet(createClass, 6, 1, -1, 1);
                    break;

                case 5:
                    createVec.x = -5;
                    createVec.y = -4f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, 1, 1, 0);
                    break;

                case 6:
                    createVec.x = 4f;
                    createVec.y = -4f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, -1, 1, 0);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        // Same line pass as the other stages; calVec is recomputed per link from its arrows.
        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        goalPos.position = new Vector2(4.6f, -4.9f);
        // BLUE is 1, so goalSprite[0] is shown at (4.6, -4.9).
        goalColor = (int)Color.BLUE;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 3 puzzle 3: seven boxes. Box 2 has four links (0, 1, 4 and 5). Box 6 links to 5, but
    /// box 5 does not link back, so that segment is drawn once. The mutual pairs 0-2, 1-2, 1-5,
    /// 2-4, 2-5 and 3-5 give thirteen lines in all.
    /// </summary>
    void SetStage3_3()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 7; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = 2.5f;
                    createVec.y = 3f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, -1, 0);
                    break;

                case 1:
                    createVec.x = -3f;
                    createVec.y = 0.7f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, 1, 1, 0);
                    LinkSet(createClass, 5, -1, -1, 1);
                    break;

                case 2:
                    createVec.x = 1f;
                    createVec.y = 1f;
                    // The array has four slots, so LinkSet is called with slot indices 0 to 3.
                    countIndex = 4;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 1, -1, -1, 1);
                    LinkSet(createClass, 4, 1, -1, 2);
                    LinkSet(createClass, 5, -1, -1, 3);
                    break;

                case 3:
                    createVec.x = -6f;
                    createVec.y = -0.5f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 5, 1, -1, 0);
                    break;

                case 4:
                    createVec.x = 3f;
                    createVec.y = -0.5f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, 1, 0);
                    break;

                case 5:
                    createVec.x = -3.5f;
                    createVec.y = -2.5f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    // Box 5 has three slots. Slot 2 points to box 2, whose slot 3 points back to
                    // box 5.
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 3, -1, 1, 1);
                    LinkSet(createClass, 2, 1, 1, 2);
                    break;

                case 6:
                    createVec.x = 1.5f;
                    createVec.y = -3f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    // Box 6's only link targets box 5, whose link table does not include box 6.
                    LinkSet(createClass, 5, -1, 1, 0);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        goalPos.position = new Vector2(1.2f, -4.9f);
        // PURPLE is 4, so goalSprite[3] is shown.
        goalColor = (int)Color.PURPLE;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 4 puzzle 1: seven boxes on one path 1-0-2-3-5-4-6, each pair linked both ways, giving
    /// twelve lines.
    /// </summary>
    void SetStage4_1()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 7; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -2f;
                    createVec.y = 3.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, -1, 0);
                    LinkSet(createClass, 2, 1, -1, 1);
                    break;

                case 1:
                    createVec.x = -3.5f;
                    createVec.y = 2f;
                    // Box 1 is an end of the path, linked only to box 0.
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    break;

                case 2:
                    createVec.x = 0.5f;
                    createVec.y = 3f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 3, -1, -1, 1);
                    break;

                case 3:
                    createVec.x = -2f;
                    createVec.y = -0.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, 1, 1, 0);
                    LinkSet(createClass, 5, 1, -1, 1);
                    break;

                case 4:
                    createVec.x = 2.5f;
                    createVec.y = 0.5f;
                    // Box 4 sits between 5 and the bottom-right end box 6.
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 5, -1, -1, 0);
                    LinkSet(createClass, 6, 1, -1, 1);
                    break;

                case 5:
                    createVec.x = -0.5f;
                    createVec.y = -3f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, -1, 1, 0);
                    LinkSet(createClass, 4, 1, 1, 1);
                    break;

                case 6:
                    createVec.x = 3f;
                    createVec.y = -3f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, -1, 1, 0);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        // The goal marker is placed far left at (-8, -4.9). GREEN is 2, so goalSprite[1] is shown.
        goalPos.position = new Vector2(-8f, -4.9f);
        goalColor = (int)Color.GREEN;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 4 puzzle 2: ten boxes. Boxes 3, 4 and 5 form a triangle with three links each. The
    /// path 0-1-2 feeds into it, and 5-7-8-9 plus the leaf 6 under box 4 lead away from it. All
    /// links are mutual, giving twenty lines.
    /// </summary>
    void SetStage4_2()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        // The loop runs to 10, and the switch has cases 0 to 9 to match it.
        for (int i = 0; i < 10; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = 2f;
                    createVec.y = 4f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, -1, 0);
                    break;

                case 1:
                    createVec.x = -3f;
                    createVec.y = 2.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 2, -1, -1, 1);
                    break;

                case 2:
                    createVec.x = -3.5f;
                    createVec.y = 0;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 3, 1, 1, 1);
                    break;

                case 3:
                    createVec.x = 0.5f;
                    createVec.y = 2.5f;
                    // Box 3 is reached from 2 and links on to both 4 and 5.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, -1, 0);
                    LinkSet(createClass, 4, -1, -1, 1);
                    LinkSet(createClass, 5, 1, -1, 2);
                    break;

                case 4:
                    createVec.x = -0.65f;
                    createVec.y = 0.5f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, 1, 1, 0);
                    LinkSet(createClass, 5, 1, 1, 1);
                    LinkSet(createClass, 6, -1, -1, 2);
                    break;

                case 5:
                    createVec.x = 1.85f;
                    createVec.y = 0.7f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, -1, 1, 0);
                    LinkSet(createClass, 4, -1, -1, 1);
                    // Box 5's third slot leads down to box 7, starting the path to the far-right
                    // box 9.
                    LinkSet(createClass, 7, -1, -1, 2);
                    break;

                case 6:
                    createVec.x = -4f;
                    createVec.y = -3.5f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, 1, 1, 0);
                    break;

                case 7:
                    createVec.x = -1f;
                    createVec.y = -2.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 5, 1, 1, 0);
                    LinkSet(createClass, 8, 1, -1, 1);
                    break;

                case 8:
                    createVec.x = 2.5f;
                    createVec.y = -3f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 7, -1, 1, 0);
                    LinkSet(createClass, 9, 1, 1, 1);
                    break;

                case 9:
                    createVec.x = 5f;
                    createVec.y = 2f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 8, -1, -1, 0);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        goalPos.position = new Vector2(-1.8f, -4.9f);
        // RED is -2, so goalSprite[6] is shown.
        goalColor = (int)Color.RED;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 4 puzzle 3: eight boxes. Box 5 has four links (3, 4, 6 and 7), and 5, 6 and 7 form a
    /// triangle. Every link is mutual, giving eighteen lines.
    /// </summary>
    void SetStage4_3()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 8; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -4f;
                    createVec.y = 3f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    // Box 0 branches to 1 on one side and 2 on the other; both branches meet again
                    // at box 5.
                    LinkSet(createClass, 1, 1, -1, 0);
                    LinkSet(createClass, 2, -1, -1, 1);
                    break;

                case 1:
                    createVec.x = -1f;
                    createVec.y = 2.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 4, 1, -1, 1);
                    break;

                case 2:
                    createVec.x = -4.5f;
                    createVec.y = 0;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 3, 1, -1, 1);
                    break;

                case 3:
                    createVec.x = -2.5f;
                    createVec.y = -2f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, 1, 0);
                    LinkSet(createClass, 5, 1, -1, 1);
                    break;

                case 4:
                    createVec.x = 0f;
                    createVec.y = -0.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 5, 1, -1, 1);
                    break;

                case 5:
                    createVec.x = 1f;
                    createVec.y = -3f;
                    // The array has four slots for box 5, the only node here with more than two
                    // links.
                    countIndex = 4;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, -1, 1, 0);
                    LinkSet(createClass, 4, -1, 1, 1);
                    LinkSet(createClass, 6, 1, 1, 2);
                    LinkSet(createClass, 7, 1, -1, 3);
                    break;

                case 6:
                    createVec.x = 3f;
                    createVec.y = -1f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 5, -1, -1, 0);
                    LinkSet(createClass, 7, 1, -1, 1);
                    break;

                case 7:
                    createVec.x = 3.5f;
                    createVec.y = -4f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 5, -1, 1, 0);
                    LinkSet(createClass, 6, -1, 1, 1);
                    break;


            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        goalPos.position = new Vector2(-1.8f, -4.9f);
        // RED is -2, so goalSprite[6] is shown at (-1.8, -4.9), the same spot as stage 4 puzzle 2.
        goalColor = (int)Color.RED;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 5 puzzle 1: seven boxes. Box 1 has four links (0, 2, 3 and 6) and box 6 has three (1,
    /// 3 and 5). All links are mutual, giving fourteen lines.
    /// </summary>
    void SetStage5_1()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 7; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -4f;
                    createVec.y = 3f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, -1, 0);
                    break;

                case 1:
                    createVec.x = 0f;
                    createVec.y = 2f;
                    // Box 1's four slots, filled 0 to 3 by the LinkSet calls below.
                    countIndex = 4;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 2, 1, 1, 1);
                    LinkSet(createClass, 3, -1, -1, 2);
                    LinkSet(createClass, 6, -1, -1, 3);
                    break;

                case 2:
                    createVec.x = 4f;
                    createVec.y = 2.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, -1, 0);
                    LinkSet(createClass, 4, 1, -1, 1);
                    break;

                case 3:
                    createVec.x = -3.5f;
                    createVec.y = 0f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 6, 1, -1, 1);
                    break;

                case 4:
                    createVec.x = 4.5f;
                    createVec.y = -0.5f;
                    // Boxes 4 and 5 are leaves hanging from 2 and from 6.
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, 1, 0);
                    break;

                case 5:
                    createVec.x = -4f;
                    createVec.y = -3f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 6, 1, -1, 0);
                    break;

                case 6:
                    createVec.x = -0.5f;
                    createVec.y = -3.5f;
                    // Box 6 closes the loop 1-3-6 and also carries the leaf box 5.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 3, -1, 1, 1);
                    LinkSet(createClass, 5, -1, 1, 2);
                    break;

            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        goalPos.position = new Vector2(4.6f, -4.9f);
        // RED is -2, so goalSprite[6] is shown. Every stage 5 layout uses RED.
        goalColor = (int)Color.RED;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 5 puzzle 2: nine boxes with twenty-four mutual links (twelve pairs). No box is a leaf;
    /// each has two or three links.
    /// </summary>
    void SetStage5_2()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 9; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -4f;
                    createVec.y = 2f;
                    // Box 0 reaches 1 across the top, 2 just below it and 7 at the bottom-left.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 2, 1, -1, 1);
                    LinkSet(createClass, 7, 1, -1, 2);
                    break;

                case 1:
                    createVec.x = 5f;
                    createVec.y = 3f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, -1, 0);
                    LinkSet(createClass, 3, -1, -1, 1);
                    LinkSet(createClass, 4, 1, -1, 2);
                    break;

                case 2:
                    createVec.x = -2f;
                    createVec.y = 1f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 3, 1, 1, 1);
                    LinkSet(createClass, 5, 1, -1, 2);
                    break;

                case 3:
                    createVec.x = 3.5f;
                    createVec.y = 1.5f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 2, -1, -1, 1);
                    LinkSet(createClass, 6, -1, -1, 2);
                    break;

                case 4:
                    createVec.x = 5.5f;
                    createVec.y = 0;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    // Box 4 links to 1 above and 8 below, connecting the top-right and
                    // bottom-right corners.
                    LinkSet(createClass, 8, -1, -1, 1);
                    break;

                case 5:
                    createVec.x = -1.5f;
                    createVec.y = -1.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, 1, 0);
                    LinkSet(createClass, 6, 1, 1, 1);
                    break;

                case 6:
                    createVec.x = 2.5f;
                    createVec.y = -1f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, 1, 1, 0);
                    LinkSet(createClass, 5, -1, -1, 1);
                    LinkSet(createClass, 8, 1, -1, 2);
                    break;

                case 7:
                    createVec.x = -3f;
                    createVec.y = -3.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 8, 1, 1, 1);
                    break;

                case 8:
                    createVec.x = 3.5f;
                    createVec.y = -3f;
                    // Box 8 joins 4, 6 and 7, closing the bottom edge of the layout.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, 1, 1, 0);
                    LinkSet(createClass, 6, -1, 1, 1);
                    LinkSet(createClass, 7, -1, -1, 2);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        // The goal marker here sits at the right edge, (8.6, -0.15), not along the bottom.
        goalPos.position = new Vector2(8.6f, -0.15f);
        goalColor = (int)Color.RED;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 5 puzzle 3: eight boxes. Box 2 has four links (0, 3, 4 and 5), and every other box has
    /// two or three. All links are mutual, giving twenty-two lines.
    /// </summary>
    void SetStage5_3()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 8; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = -2f;
                    createVec.y = 3.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, -1, 0);
                    LinkSet(createClass, 2, 1, -1, 1);
                    break;

                case 1:
                    createVec.x = -4f;
                    createVec.y = 1.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 4, 1, -1, 1);
                    break;

                case 2:
                    createVec.x = 1f;
                    createVec.y = 2.5f;
                    // Four slots for box 2, the only four-link node here.
                    countIndex = 4;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, -1, 1, 0);
                    LinkSet(createClass, 3, 1, 1, 1);
                    LinkSet(createClass, 4, -1, -1, 2);
                    LinkSet(createClass, 5, 1, -1, 3);
                    break;

                case 3:
                    createVec.x = 4f;
                    createVec.y = 3.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, -1, 0);
                    LinkSet(createClass, 6, 1, -1, 1);
                    break;

                case 4:
                    createVec.x = -2.5f;
                    createVec.y = -1f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, 1, 0);
                    LinkSet(createClass, 2, 1, 1, 1);
                    LinkSet(createClass, 7, 1, -1, 2);
                    break;

                case 5:
                    createVec.x = 2.5f;
                    createVec.y = 0f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, 1, 0);
                    LinkSet(createClass, 6, 1, 1, 1);
                    LinkSet(createClass, 7, -1, -1, 2);
                    break;

                case 6:
                    createVec.x = 5f;
                    createVec.y = 0.5f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 3, -1, 1, 0);
                    LinkSet(createClass, 5, -1, -1, 1);
                    LinkSet(createClass, 7, -1, -1, 2);
                    break;

                case 7:
                    createVec.x = 1f;
                    createVec.y = -3f;
                    // Box 7 at the bottom joins 4, 5 and 6.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, -1, 1, 0);
                    LinkSet(createClass, 5, 1, 1, 1);
                    LinkSet(createClass, 6, 1, 1, 2);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        // Goal marker centred at (0, -4.9); RED is -2, so goalSprite[6] is shown.
        goalPos.position = new Vector2(0, -4.9f);
        goalColor = (int)Color.RED;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Stage 5 puzzle 4: nine boxes. Box 8 links to 4, but box 4 links only to 0, 1 and 3, so that
    /// segment is drawn once. The other ten pairs are mutual, giving nineteen lines.
    /// </summary>
    void SetStage5_4()
    {
        box = new List<Box>();
        Vector2 createVec = new Vector2(0, 0);

        int countIndex = 0;

        for (int i = 0; i < 9; ++i)
        {
            Box createClass = new Box();

            switch (i)
            {
                case 0:
                    createVec.x = 3f;
                    createVec.y = 3.5f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, -1, -1, 0);
                    LinkSet(createClass, 4, -1, -1, 1);
                    break;

                case 1:
                    createVec.x = 1f;
                    createVec.y = 2.5f;
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 3, -1, -1, 1);
                    LinkSet(createClass, 4, 1, -1, 2);
                    break;

                case 2:
                    createVec.x = -5f;
                    createVec.y = -1f;
                    // Box 2 is a leaf linked only to box 6.
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 6, 1, -1, 0);
                    break;

                case 3:
                    createVec.x = -1f;
                    createVec.y = 0f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 1, 1, 1, 0);
                    LinkSet(createClass, 4, 1, 1, 1);
                    break;

                case 4:
                    createVec.x = 2.5f;
                    createVec.y = 0.5f;
                    // Box 4's three slots point to 0, 1 and 3; box 8 is not among them.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 0, 1, 1, 0);
                    LinkSet(createClass, 1, -1, 1, 1);
                    LinkSet(createClass, 3, -1, -1, 2);
                    break;

                case 5:
                    createVec.x = 6f;
                    createVec.y = 2f;
                    countIndex = 1;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 8, -1, -1, 0);
                    break;

                case 6:
                    createVec.x = -4f;
                    createVec.y = -4f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 2, -1, 1, 0);
                    LinkSet(createClass, 7, 1, 1, 1);
                    break;

                case 7:
                    createVec.x = -1f;
                    createVec.y = -3f;
                    countIndex = 2;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 6, -1, -1, 0);
                    LinkSet(createClass, 8, 1, 1, 1);
                    break;

                case 8:
                    createVec.x = 3.5f;
                    createVec.y = -2f;
                    // Box 8 links to 4, 5 and 7. Only the link to 4 has no return link.
                    countIndex = 3;
                    createClass.linkArr = new LinkArr[countIndex];
                    LinkSet(createClass, 4, -1, 1, 0);
                    LinkSet(createClass, 5, -1, -1, 1);
                    LinkSet(createClass, 7, 1, 1, 2);
                    break;
            }

            createClass.arr = i;
            createClass.color = (int)Color.NONE;
            createClass.linkCount = countIndex;
            createClass.box = Instantiate(createBox, createVec, Quaternion.identity);
            createClass.box.transform.parent = boxMom.transform;
            createClass.box.GetComponent<BoxOb>().myBox = createClass;
            box.Add(createClass);
        }

        for (int i = 0; i < box.Count; ++i)
        {
            for (int j = 0; j < box[i].linkCount; ++j)
            {
                Vector3 calVec = Vector3.zero;
                LineRenderer lineRen = Instantiate(createLine, createVec, Quaternion.identity).GetComponent<LineRenderer>();

                if (box[i].linkArr[j].horArrow == 1)
                    calVec.x = 0.4f;
                else if (box[i].linkArr[j].horArrow == -1)
                    calVec.x = -0.4f;

                if (box[i].linkArr[j].verArrow == 1)
                    calVec.y = 0.4f;
                else if (box[i].linkArr[j].verArrow == -1)
                    calVec.y = -0.4f;


                lineRen.SetPosition(0, box[i].box.transform.position);
                lineRen.positionCount = 2;
                Debug.Log(i + " " + j + " " + box[i].linkArr[j].linkArr);
                lineRen.SetPosition(1, box[box[i].linkArr[j].linkArr].box.transform.position);

            }
        }

        // The goal marker sits at the left edge, (-8.5, 1); RED is -2, so goalSprite[6] is shown.
        goalPos.position = new Vector2(-8.5f, 1f);
        goalColor = (int)Color.RED;

        if (goalColor > 0)
            goalColorImage.sprite = goalSprite[goalColor - 1];
        else
            goalColorImage.sprite = goalSprite[Mathf.Abs(goalColor) + 4];
    }

    /// <summary>
    /// Writes one link into a node's table: the target's index in box, two arrow values and the
    /// slot to fill. The caller must have sized _box.linkArr first, and index must be below its
    /// length or the array access throws.
    /// </summary>
    void LinkSet(Box _box, int _linkArr, int _horArrow, int _verArrow, int index)
    {
        // A new LinkArr is created for each call, so it replaces whatever the slot held before.
        _box.linkArr[index] = new LinkArr();
        _box.linkArr[index].linkArr = _linkArr;
        _box.linkArr[index].horArrow = _horArrow;
        _box.linkArr[index].verArrow = _verArrow;
    }
}
