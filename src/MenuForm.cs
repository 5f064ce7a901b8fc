/*
 * The main menu: a Normal form with no animation. Start plays the click sound, closes this form
 * and broadcasts GameStart. The setting and beer buttons open their popups and then play the click
 * sound.
 */
using UnityEngine.UI;
using UnityFramework.UI;

public class MenuForm : UIFormBase
{
    public Button startButton;
    public Button settingButton;
    public Button beerButton;
    void Awake()
    {
        uiFormName = UIFormName.MenuForm;
        uiFormType = UIFormType.Normal;
        animationType = UIFormAnimationType.None;
        animationMode = UIFormAnimationMode.Intact;

        startButton.onClick.AddListener(() => {
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
            // Closes the menu by name because a Normal form is never on the popup stack, and
            // CloseUIForm with no name would take the top popup instead. Since the mode is Intact,
            // the close goes through PlayAnimation, whose callback hides the form.
            UFSingleton<UFUIManager>.Instance.CloseUIForm(UIFormName.MenuForm);
            UFEventCenter.BroadCast(GalveRelEvent.GameStart);
        });
        settingButton.onClick.AddListener(() => {
            UFSingleton<UFUIManager>.Instance.ShowUIForm(UIFormName.SettingForm);
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
        });
        beerButton.onClick.AddListener(() => {
            UFSingleton<UFUIManager>.Instance.ShowUIForm(UIFormName.BeerSelectForm);
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
        });

        OnAwake();
    }

    void Start()
    {
        OnStart();
    }
}
