/*
 * A settings popup that wires close, sound, music, channel and agreement buttons, and every click
 * also plays the OnClick sound. Awake sets the form's name, popup type and animation, registers
 * the click listeners and subscribes to sound and music change events, which OnDestroy later
 * unsubscribes. Start then runs Initial, which feeds the current AudioManager flags through the
 * same handlers, so the on and off icons are correct when the form opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityFramework.UI;

public class SettingForm : UIFormBase
{
    public Button closeButton;
    public Button soundButton;
    public Button musicButton;
    public Button channelButton;
    public Button aggreementButton;
    void Awake()
    {
        uiFormName = UIFormName.SettingForm;
        uiFormType = UIFormType.Popup;
        animationType = UIFormAnimationType.Popup;
        animationMode = UIFormAnimationMode.Intact;

        closeButton.onClick.AddListener(() => {
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
            UFSingleton<UFUIManager>.Instance.CloseUIForm();
        });
        soundButton.onClick.AddListener(() => {
            AudioManager.SwitchSound();
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
        });
        musicButton.onClick.AddListener(() => {
            AudioManager.SwitchMusic();
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
        });
        channelButton.onClick.AddListener(() => {
            UFSingleton<UFUIManager>.Instance.ShowUIForm(UIFormName.ChannelForm);
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
        });
        aggreementButton.onClick.AddListener(() => {
            UFSingleton<UFUIManager>.Instance.ShowUIForm(UIFormName.AgreementForm);
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
        });
        // These subscriptions pair with the removals in OnDestroy, which pass the same handler
        // methods so each removal matches its registration.
        UFEventCenter.AddListener<bool>(GalveRelEvent.SoundChange, SoundChangeHandler);
        UFEventCenter.AddListener<bool>(GalveRelEvent.MusicChange, MusicChangeHandler);

        OnAwake();
    }

    void OnDestroy()
    {
        UFEventCenter.RemoveListener<bool>(GalveRelEvent.SoundChange, SoundChangeHandler);
        UFEventCenter.RemoveListener<bool>(GalveRelEvent.MusicChange, MusicChangeHandler);
    }

    void Start()
    {
        OnStart();

        Initial();
    }

    /// <summary>
    /// Change events arrive only when a setting is toggled, so the icons are synced here from the
    /// stored flags when the form first starts.
    /// </summary>
    void Initial()
    {
        SoundChangeHandler(AudioManager.soundOn);
        MusicChangeHandler(AudioManager.musicOn);
    }

    /// <summary>
    /// Expects children named "on" and "off" under the button; if either is missing, Find returns
    /// null and the gameObject access throws. Passing true shows "on" and hides "off", and false
    /// does the reverse.
    /// </summary>
    void SoundChangeHandler(bool active)
    {
        soundButton.transform.Find("on").gameObject.SetActive(active);
        soundButton.transform.Find("off").gameObject.SetActive(!active);
    }

    /// <summary>
    /// Same on and off child swap as SoundChangeHandler, applied to the music button.
    /// </summary>
    void MusicChangeHandler(bool active)
    {
        musicButton.transform.Find("on").gameObject.SetActive(active);
        musicButton.transform.Find("off").gameObject.SetActive(!active);
    }
}
