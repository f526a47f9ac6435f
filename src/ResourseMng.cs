using UnityEngine;

public class ResourseMng : MonoBehaviour {

    /// <summary>
    /// Set by the scene's component as it wakes, so GetInstance returns it and its sprites.
    /// </summary>
    public static ResourseMng Instance;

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

    void Awake()
    {
        Instance = this;
    }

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
