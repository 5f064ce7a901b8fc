/// <summary>
/// Seven beer kinds, Beer1 to Beer7, numbered zero to six by default.
/// </summary>
public enum BeerType
{
    Beer1,
    Beer2,
    Beer3,
    Beer4,
    Beer5,
    Beer6,
    Beer7,
}
