/*
 * Keeps this object's background in step with GameData. On Start and on each BGChange event, a
 * SpriteRenderer receives curGameBG and an Image receives curUIBG, and an object with both gets
 * both. The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGChange : MonoBehaviour
{
    void Start()
    {
        if (GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().sprite = UFSingleton<GameData>.Instance.curGameBG;
            //CheckTV
            CheckTV();
        }

        if (GetComponent<Image>() != null)
        {
            GetComponent<Image>().sprite = UFSingleton<GameData>.Instance.curUIBG;
        }
    }

    void Awake()
    {
        // Registered in Awake so that a BGChange broadcast before Start still refreshes the
        // sprite.
        UFEventCenter.AddListener(GalveRelEvent.BGChange, BGChangeHandler);
    }

    void BGChangeHandler()
    {
        RefreshBG();
    }

    void RefreshBG()
    {
        if (GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().sprite = UFSingleton<GameData>.Instance.curGameBG;
            //CheckTV
            CheckTV();
        }

        if (GetComponent<Image>() != null)
        {
            GetComponent<Image>().sprite = UFSingleton<GameData>.Instance.curUIBG;
        }
    }
    /// <summary>
    /// Shows the first child only while the current game background is entry 0 of gameBGs. A
    /// SpriteRenderer object must have at least one child, or GetChild(0) throws.
    /// </summary>
    void CheckTV()
    {
        if (UFSingleton<GameData>.Instance.gameBGs[0] == UFSingleton<GameData>.Instance.curGameBG)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        UFEventCenter.RemoveListener(GalveRelEvent.BGChange, BGChangeHandler);
    }
}
