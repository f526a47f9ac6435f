/// <summary>
/// Chapter data holder; SingleTon only keeps a field of this type.
/// </summary>
public class ChapterData
{
}
