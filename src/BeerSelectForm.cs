/*
 * A popup that lists the beers. In Awake it sets its popup settings and wires the close button to
 * play the click sound and close the top popup. It then clones one BeerUnit under content for each
 * entry of GameData's beer list, in list order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityFramework.UI;

public class BeerSelectForm : UIFormBase
{
    public BeerUnit beerUnitPrefab;
    public Transform content;
    public Button closeButton;
    void Awake()
    {
        uiFormName = UIFormName.BeerSelectForm;
        uiFormType = UIFormType.Popup;
        animationType = UIFormAnimationType.Popup;
        animationMode = UIFormAnimationMode.OpenOnly;

        closeButton.onClick.AddListener(() => {
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
            UFSingleton<UFUIManager>.Instance.CloseUIForm();
        });
        foreach (BeerUnitData data in UFSingleton<GameData>.Instance.beerDataList)
        {
            Instantiate(beerUnitPrefab, content).SetData(data);
        }

        OnAwake();
    }

    void Start()
    {
        OnStart();
    }
}
