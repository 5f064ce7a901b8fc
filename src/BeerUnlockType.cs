/// <summary>
/// Four unlock kinds, Unlocked, Share, Video and UnlockOthers, with Unlocked as zero.
/// </summary>
public enum BeerUnlockType
{
    Unlocked,
    Share,
    Video,
    UnlockOthers,
}
