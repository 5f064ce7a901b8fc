/*
 * One selectable beer entry in a list. SetData assigns the BeerUnitData, sets the sprite and
 * degree label, and refreshes which unlock control is visible. Clicking select broadcasts
 * SelectBeer only for unlocked beers. Every unit listens to that event and unmasks only the one
 * whose data matches. The video, share and purchase buttons each go through SDKController and call
 * GameData.UnlockBeer on success; the BeerUnlock event then makes every unit rerun
 * RefreshLockState. Listeners are added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeerUnit : MonoBehaviour
{
    public BeerUnitData beerData;
    public Image beerImage;
    public Image selectedImage;
    public Button selectButton;
    public GameObject mask;
    public GameObject lockIcon;
    public Text degreeText;
    public Button unlockButton;
    public Button shareButton;
    public GameObject specialUnlockGo;
    
    public Button purchaseButton;

    bool selected = false;

    void Awake()
    {
        selectButton.onClick.AddListener(()=> {
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
            // Locked beers ignore the click. The broadcast reaches every unit, this one included,
            // through SelectBeerHandler.
            if(!UFSingleton<GameData>.Instance.GetBeerLockState(beerData.type))
            {
                UFEventCenter.BroadCast<BeerUnitData>(GalveRelEvent.SelectBeer, beerData); 
            }
        });

        unlockButton.onClick.AddListener(()=> {
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
            // The beer is unlocked only when the ad reports success; on failure nothing changes
            // and the button stays visible.
            Singleton<SDKController>.Instance.ShowVideoAds((isSuccess) => {
                if (isSuccess)
                {
                    UFSingleton<GameData>.Instance.UnlockBeer(beerData.type, true);
                }
            }, false);
        });

        shareButton.onClick.AddListener(()=> {
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
            // shareMini chooses between sharing the mini program and the plain share; both paths
            // unlock only on success.
            if (Singleton<SDKController>.Instance.shareMini)
            {
                Singleton<SDKController>.Instance.ShareMiniProgram((isSuccess) =>
                {
                    if (isSuccess)
                    {
                        UFSingleton<GameData>.Instance.UnlockBeer(beerData.type, true);
                    }
                }); 
            }
            else
            {
                Singleton<SDKController>.Instance.Share((isSuccess) =>
                {
                    if (isSuccess)
                    {
                        UFSingleton<GameData>.Instance.UnlockBeer(beerData.type, true);
                    }
                }, true); 
            }
        });
        
        
        purchaseButton.onClick.AddListener(()=> {
            UFSingleton<AudioManager>.Instance.PlayAudio("OnClick");
            // Item names are offset by one from beer types: a beer type with value 3 is bought as
            // ItemName value 2. The same mapping picks the purchase button sprite in
            // RefreshLockState.
            Singleton<SDKController>.Instance.PurchaseItem((ItemName)((int)beerData.type-1),(isSuccess) =>
            {
                if (isSuccess)
                {
                    UFSingleton<GameData>.Instance.UnlockBeer(beerData.type, true);
                }
                
            }); 
        });
        
        
        UFEventCenter.AddListener<BeerUnitData>(GalveRelEvent.SelectBeer, SelectBeerHandler);
        UFEventCenter.AddListener(GalveRelEvent.BeerUnlock,RefreshLockState);
        
        Initial();
    }
    void Initial()
    {
        selectedImage.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        UFEventCenter.RemoveListener<BeerUnitData>(GalveRelEvent.SelectBeer, SelectBeerHandler);
        UFEventCenter.RemoveListener(GalveRelEvent.BeerUnlock,RefreshLockState);
    }

    void SelectBeerHandler(BeerUnitData data)
    {
        // This is a reference comparison, so only the unit holding the very object that was
        // broadcast is unmasked; all others are masked.
        if(data == beerData)   //选中
        {
            mask.SetActive(false);
        }
        else
        {
            mask.SetActive(true);
        }
    }

    public void SetData(BeerUnitData data)
    {
        beerData = data;
        beerImage.sprite = data.sprite;
        // Beer7 shows fixed text instead of a number with a degree sign, with a smaller font and a
        // shifted position. Other types keep whatever font and position the prefab has.
        if (data.type == BeerType.Beer7)
        {
            degreeText.fontSize = 30;
            degreeText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-4.0f,4.8f);
            degreeText.text = "未知";
        }
        else
        {
            degreeText.text = data.degree + "°";    
        }
        // The lock state is applied at once, so the unit is correct before any BeerUnlock event
        // arrives.
        RefreshLockState();
    }

    void RefreshLockState()
    {
        var isLock = UFSingleton<GameData>.Instance.GetBeerLockState(beerData.type);
        lockIcon.SetActive(isLock);
        // All four unlock controls are hidden first, so at most one is visible afterward.
        purchaseButton.gameObject.SetActive(false);
        unlockButton.gameObject.SetActive(false);
        shareButton.gameObject.SetActive(false);
        specialUnlockGo.gameObject.SetActive(false);
        
        // In verifyMode only the purchase button can appear, and only for locked beers; the
        // unlock-type switch is skipped.
        if (Singleton<SDKController>.Instance.verifyMode)
        {
            purchaseButton.gameObject.SetActive(isLock);
            if(isLock)
                purchaseButton.GetComponent<Image>().sprite = UFSingleton<GameData>.Instance.GetPurchaseBtnSprite((ItemName)((int)beerData.type-1));
            return;
        }

        if (isLock)
        {
            // An unlock type not listed here leaves every control hidden, so only the lock icon
            // shows.
            switch (beerData.unlockType)
            {
                case BeerUnlockType.Video:
                    unlockButton.gameObject.SetActive(true);
                    break;
                case BeerUnlockType.Share:
                    shareButton.gameObject.SetActive(true);
                    break;
                case BeerUnlockType.UnlockOthers:
                    specialUnlockGo.gameObject.SetActive(true);
                    break;
            }
        }
    }
}
