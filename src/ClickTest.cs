/*
 * Logs the name and id of a link clicked in the InlineText on the same object, listening only
 * while this component is enabled.
 */
using UnityEngine;

public class ClickTest : MonoBehaviour
{
    private InlineText _text;

    private void Awake()
    {
        _text = GetComponent<InlineText>();
    }

    private void OnEnable()
    {
        // Awake runs before OnEnable, so _text is already set. The removal in OnDisable stops a
        // re-enable from adding a second listener.
        _text.OnHrefClick.AddListener(OnHrefClick);
    }

    private void OnDisable()
    {
        _text.OnHrefClick.RemoveListener(OnHrefClick);
    }

    private void OnHrefClick(string hrefName, int id)
    {
        Debug.Log("点击了 " + hrefName + "  id:" + id);
    }
}
