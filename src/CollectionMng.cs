/*
 * Shows which collectibles the player has unlocked. An unlock is the presence of a PlayerPrefs key
 * with the same name as the matching field. In Game mode, Start switches on the object for each
 * unlocked key. In Text mode it writes a name into each object's Text component, or "???" where
 * the key is missing. The check runs only once, in Start, so an unlock made while this screen is
 * open appears only after the object starts again.
 */
using UnityEngine;
using UnityEngine.UI;
    
public class CollectionMng : MonoBehaviour
{
    /// <summary>
    /// Chooses which branch Start runs; it is set per instance, so one scene can hold a Game
    /// collection and a Text collection side by side.
    /// </summary>
    public DataKind kind;
    public enum DataKind
    {
        Game, Text
    }
    //게임 컨텐츠 갯수가 적으니 그냥 하드 코딩
    public GameObject rabbit;
    public GameObject deer;
    public GameObject daram;
    public GameObject snake;
    public GameObject tiger;
    public GameObject wolf;
    public GameObject jungal;
    public GameObject cat; 
    public GameObject mouse;
    public GameObject sasm;
    public GameObject sau;
    public GameObject nimo;
    public GameObject ssol;
    public GameObject dol;
    public GameObject gore;

    void Start()
    {
        // Game mode only activates objects and never deactivates them, so a locked entry keeps the
        // active state it has in the scene. This branch checks ten keys, from rabbit to sasm; sau,
        // nimo, ssol, dol and gore are read only in Text mode.
        if(kind == DataKind.Game)
        {
            // Only the existence of the key counts, not its stored value, so a key saved with 0 or
            // an empty string still unlocks the entry.
            if (PlayerPrefs.HasKey("rabbit"))
            {
               rabbit.SetActive(true);
            }
            if (PlayerPrefs.HasKey("deer"))
            {
                deer.SetActive(true);
            }
            if (PlayerPrefs.HasKey("daram"))
            {
                daram.SetActive(true);
            }
            if (PlayerPrefs.HasKey("snake"))
            {
                snake.SetActive(true);
            }
            if (PlayerPrefs.HasKey("tiger"))
            {
                tiger.SetActive(true);
            }
            if (PlayerPrefs.HasKey("wolf"))
            {
                wolf.SetActive(true);
            }
            if (PlayerPrefs.HasKey("jungal"))
            {
                jungal.SetActive(true);
            }
            if (PlayerPrefs.HasKey("cat"))
            {
                cat.SetActive(true);
            }
            if (PlayerPrefs.HasKey("mouse"))
            {
                mouse.SetActive(true);
            }
            if (PlayerPrefs.HasKey("sasm"))
            {
                sasm.SetActive(true);
            }
        }
        else if(kind == DataKind.Text)
        {
            // Text mode calls GetComponent<Text>() on all fifteen objects, so each must carry a
            // Text component and every field must be assigned, or setting .text throws.
            if (PlayerPrefs.HasKey("rabbit"))
            {
                // The first five names are wrapped in <b> rich-text tags with a trailing space.
                // From wolf on, the names are plain, so the Text components must have rich text
                // enabled for the bold to show.
                rabbit.GetComponent<Text>().text = "<b>토끼</b> ";
            }
            else
            {
                // The same "???" placeholder is used for every locked entry, so a locked entry
                // never reveals which animal it is.
                rabbit.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("deer"))
            {
                deer.GetComponent<Text>().text = "<b>사슴</b> ";
            }
            else
            {
                deer.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("daram"))
            {
                daram.GetComponent<Text>().text = "<b>다람쥐</b> ";
            }
            else
            {
                daram.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("snake"))
            {
                snake.GetComponent<Text>().text = "<b>뱀</b> ";
            }
            else
            {
                snake.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("tiger"))
            {
                tiger.GetComponent<Text>().text = "<b>호랑이</b> ";
            }
            else
            {
                tiger.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("wolf"))
            {
                wolf.GetComponent<Text>().text = "여우";
            }
            else
            {
                wolf.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("jungal"))
            {
                jungal.GetComponent<Text>().text = "전갈";
            }
            else
            {
                jungal.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("cat"))
            {
                cat.GetComponent<Text>().text = "고양이";
            }
            else
            {
                cat.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("mouse"))
            {
                mouse.GetComponent<Text>().text = "모래쥐";
            }
            else
            {
                mouse.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("sasm"))
            {
                sasm.GetComponent<Text>().text = "사슴";
            }
            else
            {
                sasm.GetComponent<Text>().text = "???";
            }
            // From sau to gore, entries have no Game-mode counterpart in this script, so they only
            // ever change by text.
            if (PlayerPrefs.HasKey("sau"))
            {
                sau.GetComponent<Text>().text = "새우";
            }
            else
            {
                sau.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("nimo"))
            {
                nimo.GetComponent<Text>().text = "니모";
            }
            else
            {
                nimo.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("ssol"))
            {
                ssol.GetComponent<Text>().text = "쏠페감펭";
            }
            else
            {
                ssol.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("dol"))
            {
                dol.GetComponent<Text>().text = "돌고래";
            }
            else
            {
                dol.GetComponent<Text>().text = "???";
            }
            if (PlayerPrefs.HasKey("gore"))
            {
                gore.GetComponent<Text>().text = "고래";
            }
            else
            {
                gore.GetComponent<Text>().text = "???";
            }
        }
    }
}
