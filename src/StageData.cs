/// <summary>
/// One Stage entry of the xmlData resource, filled by SingleTon.xmlLoad.
/// </summary>
public class StageData
{
    public int number;
    public string title;
    public string start;
    public string end;
}
