using UnityEngine;

public class ResourseMng : MonoBehaviour {

    /// <summary>
    /// The static field is set as the class loads, so GetInstance returns that object and never a
    /// scene component.
    /// </summary>
    public static ResourseMng Instance = new ResourseMng();

    public enum LoadKind
    {
        Load1,
        Load2,
    }

    public enum NoLoadKind
    {
        NoLoad,
        NoLoad2
    }

    public Sprite[] Load;
    public Sprite[] NoLoad;

    public static ResourseMng GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ResourseMng();
        }
        return Instance;
    }

    /// <summary>
    /// Clears the static field and returns it, so the result is always null.
    /// </summary>
    public static ResourseMng RemoveInstance()
    {
        if (Instance != null)
        {
            Instance = null;
        }
        return Instance;
    }
}
