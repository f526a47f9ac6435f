using System.Collections.Generic;

/// <summary>
/// The player's bag. A plain class with one instance for the whole run, so it outlives scene loads.
/// </summary>
public class Inventory
{
    private static Inventory _instance;

    public List<ItemInformation> itemList = new List<ItemInformation>();

    public static Inventory GetInstance()
    {
        if (_instance == null)
        {
            _instance = new Inventory();
        }
        return _instance;
    }

    public void AddItem(ItemInformation _item)
    {
        itemList.Add(_item);
    }
}
