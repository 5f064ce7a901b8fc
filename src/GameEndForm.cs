/*
 * A popup shown at the end of a game. Its Awake subscribes to GameEndArgs, whose handler writes
 * the score and shows the best mark when bestScore is set. The restart button closes the top popup
 * and then broadcasts GameRestart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityFramework.UI;

public class GameEndForm : UIFormBase
{
    public Text scoreText;
    public GameObject bestMark;
    public Button restartButton;
    void Awake()
    {
        uiFormName = UIFormName.GameEndForm;
        uiFormType = UIFormType.Popup;
        animationType = UIFormAnimationType.Popup;
        animationMode = UIFormAnimationMode.OpenOnly;

        restartButton.onClick.AddListener(() => {
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
            UFSingleton<UFUIManager>.Instance.CloseUIForm();
            UFEventCenter.BroadCast(GalveRelEvent.GameRestart);
        });
        UFEventCenter.AddListener<GameEndArgs>(GalveRelEvent.GameEndArgs, GameEndArgsHandler);

        OnAwake();
    }

    void OnDestroy()
    {
        // The event center keeps handlers in a static table. Without this removal, a destroyed
        // form's handler would still be called on the next GameEndArgs.
        UFEventCenter.RemoveListener<GameEndArgs>(GalveRelEvent.GameEndArgs, GameEndArgsHandler);
    }

    void Start()
    {
        OnStart();
    }

    void GameEndArgsHandler(GameEndArgs args)
    {
        scoreText.text = args.score.ToString();
        bestMark.SetActive(args.bestScore);
    }
}
