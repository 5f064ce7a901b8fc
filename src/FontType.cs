/// <summary>
/// Three font choices, Default, Chinese and English, numbered zero to two.
/// </summary>
public enum FontType
{
    Default,
    Chinese,
    English,
}
