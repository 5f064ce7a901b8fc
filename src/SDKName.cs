/// <summary>
/// String constants naming the two SDKs.
/// </summary>
public class SDKName
{
    public const string Admob = "Admob";
    public const string ShareSDK = "ShareSDK";
}
