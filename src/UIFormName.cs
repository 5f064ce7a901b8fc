/// <summary>
/// UI form identifiers with None as the zero default; SettingForm uses three of them.
/// </summary>
public enum UIFormName
{
    None,
    AlertForm,
    TipsForm,
    ToastForm,
    MenuForm,
    GamePlayForm,
    GameEndForm,
    RankForm,
    GameShareForm,
    ScoreShareForm,
    BeerSelectForm,
    LogoForm,
    SettingForm,
    ChannelForm,
    AgreementForm
}
