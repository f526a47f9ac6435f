/// <summary>
/// One line of dialogue read from the story XML.
/// </summary>
public class XmlInfo
{
    public string name;
    public string sentence;
    public string face;
}
