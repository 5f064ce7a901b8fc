/// <summary>
/// Six item identifiers, Item1 to Item6, numbered zero to five by default.
/// </summary>
public enum ItemName
{
    Item1,
    Item2,
    Item3,
    Item4,
    Item5,
    Item6,
}
