/// <summary>
/// Thirteen parameter keys, ZYVersion through VerifyMode, numbered zero to twelve by default.
/// </summary>
public enum DGParamsType
{
    ZYVersion,
    ZYIrate,
    ZYBug,
    ZYAdgame,
    Inter_UnityAds,
    Inter_Admob,
    Inter_Vungle,
    Video_UnityAds,
    Video_Vungle,
    ShowBanner,
    InterCount,    
    MiniProgram,
    VerifyMode,
}
