/*
 * Gives a world sprite its draw order from its height and kind, and switches its sorting layer
 * each frame by whether the player is lower or higher than it. It also decides whether the item
 * the player is wearing lets them use this object. Start sets the order once, Update keeps the
 * layer in step with the player, and CheckWearingItem is called from outside. A shared static flag
 * lets one SetEvent call switch off the event of every object that starts afterwards.
 */
using UnityEngine;

public class ObjectKind : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances; true until some object calls SetEvent.
    /// </summary>
    private static bool IsEvent = true;

    public Kind kind;
    public bool isItem;
    public bool isFreeItem;
    public bool isEvent;
    public bool emptyItem; // 아이템을 가질 수 있는 물건 
    public static bool IsGone; // 겟 아이템에서 아이템이 있냐 없냐 
    /// <summary>
    /// Start deactivates the object only when this and the shared IsGone are both true.
    /// </summary>
    public bool isGone;
    /// <summary>
    /// Select copies this into SingleTon.CurrentPuzzle when the player agrees to play this object's
    /// puzzle.
    /// </summary>
    public int puzzleKind;
    public Item.ItemKind item;
    
    // Use this for initialization
    void Start()
    {
        Debug.Log(IsGone);
   
        if (isGone == true && IsGone == true)
        {
            this.gameObject.SetActive(false);
        }

        // Lower objects draw in front. The cast truncates toward zero, so y 3.7 gives -3 and y
        // -2.5 gives 2.
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = -(int)this.transform.position.y ;
        switch (kind)
        {
            case Kind.Yahweh:
                break;
            case Kind.Item:
                break;

            case Kind.NoLoad:
                break;
            case Kind.Mouse:
                break;

            // Offsets lift some kinds above others at the same height, so a Tree at y 3.7 gets -3
            // + 50 = 47. Kinds with no case keep the base order.
            case Kind.Tree:
                gameObject.GetComponent<SpriteRenderer>().sortingOrder = -(int)this.transform.position.y + 50;
                break;
            case Kind.Grass:
            case Kind.None:
                gameObject.GetComponent<SpriteRenderer>().sortingOrder = -(int)this.transform.position.y + 5;
                break;

            case Kind.Marble:
                gameObject.GetComponent<SpriteRenderer>().sortingOrder = -(int)this.transform.position.y + 25;
                break;
            case Kind.PuzzleGround:
                break;

            default:
                break;
        }

        // An object marked as an event takes the shared flag, so after SetEvent(false) an event
        // object that starts later begins switched off. Unmarked objects stay false.
        if (isEvent == true)
        {
            isEvent = ObjectKind.IsEvent;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // When the player is lower than the object, every kind goes to backObject. Otherwise only
        // the kinds below change layer, and the rest keep the layer they last had.
        if (JoyStickSetting.instance.playerTrans.position.y < transform.position.y)
        {
            gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "backObject";
        }

        else
        {
            switch (kind)
            {
                case Kind.Yahweh:
                    break;
                case Kind.Item:
                    break;

                case Kind.NoLoad:
                    break;
                case Kind.Mouse:
            break;

            case Kind.Tree:
                gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "frontObject";
                    break;
            case Kind.Grass:
            case Kind.PuzzleGround:
            case Kind.None:
                gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "frontObject";
                    break;

            case Kind.Marble:
                gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "fallBackObject";
                    break;

            default:
                    break;
            }
        }
    }
    /// <summary>
    /// Unity saves enum fields by their integer value, so inserting a member anywhere but the end
    /// changes the kind of objects already set in the Inspector.
    /// </summary>
    public enum Kind
    {
        Yahweh,
        Item,
        NoLoad,
        Mouse,
        Tree,
        Grass,
        Marble,
        PuzzleGround,
        None,
        Cactus,
        Bone,
        Oasis,
        Water,
        Tiger,
        Coral,
        Clam,
        Stone,
        Seaweeds
    }

    /// <summary>
    /// Writes both this object's flag and the shared one that later-starting objects read.
    /// </summary>
    public void SetEvent(bool _event)
    {
        isEvent = _event;
        ObjectKind.IsEvent = _event;
    }

    /// <summary>
    /// Returns true for a free item whatever is worn. Otherwise it returns true only if isItem is
    /// set and the kind accepts the worn item. Grass, PuzzleGround, Oasis, Coral, Clam and Seaweeds
    /// accept anything; Item takes Puzzle, Hammer, Stick or Plank; Tree takes Hammer, Stick or
    /// Plank; Marble needs Hammer and Cactus needs Hand. For example, a Tree with Hand worn gives
    /// false.
    /// </summary>
    public bool CheckWearingItem()
    {
        // Read before the free-item check, so IngameCtrl.Instance.pCon must exist even for free
        // items.
        Item.ItemKind wornItem = IngameCtrl.Instance.pCon.wearingItem;
        bool isGetItem = false;

        if (isFreeItem == true)
        {
            return isFreeItem;
        }

        if (isItem == true)
        {
            switch (kind)
            {
                case Kind.Item:
                    switch (wornItem)
                    {
                        case Item.ItemKind.Puzzle:
                        case Item.ItemKind.Hammer:
                        case Item.ItemKind.Stick:
                        case Item.ItemKind.Plank:
                            isGetItem = true;
                            break;

                        default:
                            break;
                    }
                    break;

                case Kind.NoLoad:
                    break;
                case Kind.Mouse:
                    break;
                case Kind.Tree:
                    switch (wornItem)
                    {
                        case Item.ItemKind.Hammer:
                        case Item.ItemKind.Stick:
                        case Item.ItemKind.Plank:
                            isGetItem = true;
                            break;
                        default:
                            break;
                    }

                    break;
                case Kind.Grass:
                    isGetItem = true;
                    break;

                case Kind.Marble:
                    switch (wornItem)
                    {
                        case Item.ItemKind.Hammer:
                            isGetItem = true;
                            break;
                    }
                    break;

                case Kind.PuzzleGround:
                    isGetItem = true;
                    break;

                case Kind.Oasis:
                    isGetItem = true;
                    break;

                case Kind.Cactus:
                    switch (wornItem)
                    {
                        case Item.ItemKind.Hand:
                            isGetItem = true;
                            break;
                    }
                    break;

                case Kind.Coral:
                    isGetItem = true;
                    break;
                case Kind.Clam:
                    isGetItem = true;
                    break;

                case Kind.Seaweeds:
                    isGetItem = true;
                    break;
                default:
                    break;
            }
        }

        return isGetItem;
    }


}
