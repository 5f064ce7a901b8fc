/*
 * Manages the forms under the root canvas. Awake must run first: it instantiates the canvas and
 * maps each form type to its container. ShowUIForm makes each form once, caches it by name and
 * parents it by type. Popups go on a stack whose end is the top. CloseUIForm hides a form and
 * reopens the popup that becomes top if it was hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityFramework.Tools;
using UnityFramework.UI;

/// <summary>
/// 界面管理
/// </summary>
public class UFUIManager : UFSingleton<UFUIManager>
{
    private RectTransform rootCanvas;
    private Dictionary<UIFormType, Transform> containers = new Dictionary<UIFormType, Transform>();
    private Dictionary<UIFormName, UIFormBase> allForms = new Dictionary<UIFormName, UIFormBase>();
    // 弹出界面栈，末尾为最上层
    private List<UIFormBase> popupStack = new List<UIFormBase>();

    void Awake()
    {
        GameObject canvas = Instantiate(Resources.Load<GameObject>(UFUIDefine.ROOT_CANVAS_PREFAB_PATH + "/" + UFUIDefine.ROOT_CANVAS_NAME));
        canvas.name = UFUIDefine.ROOT_CANVAS_NAME;
        rootCanvas = canvas.GetComponent<RectTransform>();
        containers.Add(UIFormType.Normal, rootCanvas.Find(UFUIDefine.NORMAL_CONTAINER_NAME));
        containers.Add(UIFormType.Fixed, rootCanvas.Find(UFUIDefine.FIXED_CONTAINER_NAME));
        containers.Add(UIFormType.Popup, rootCanvas.Find(UFUIDefine.POPUP_CONTAINER_NAME));
        containers.Add(UIFormType.Toast, rootCanvas.Find(UFUIDefine.TOAST_CONTAINER_NAME));
    }

    public void ShowUIForm(UIFormName uiFormName)
    {
        UIFormBase uiForm;
        if (!allForms.TryGetValue(uiFormName, out uiForm))
        {
            uiForm = Instantiate(Resources.Load<GameObject>(UFUIDefine.GetUIFormPath(uiFormName))).GetComponent<UIFormBase>();
            // The container is chosen from uiFormType read right after Instantiate. That value
            // comes either from the prefab's field or from the form's own Awake, which Unity runs
            // during Instantiate for an active object.
            UITools.SetParent(uiForm.transform, containers[uiForm.uiFormType]);
            allForms.Add(uiFormName, uiForm);
        }
        if (uiForm.uiFormType == UIFormType.Popup)
        {
            if (UFUIDefine.AUTO_HIDE_FREEZED_POPUP && popupStack.Count > 0)
            {
                popupStack[popupStack.Count - 1].gameObject.SetActive(false);
            }
            // Removing before adding moves a popup that is shown again to the top instead of
            // listing it twice. For example, the stack [A, B] becomes [B, A] when A is shown.
            popupStack.Remove(uiForm);
            popupStack.Add(uiForm);
        }
        OpenUIForm(uiForm, true);
    }

    /// <summary>
    /// 关闭界面，不指定名称时关闭最上层弹出界面
    /// </summary>
    public void CloseUIForm(UIFormName uiFormName = UIFormName.None)
    {
        // With no name, this takes the top popup and throws on an empty stack. A name that was
        // never shown makes the dictionary lookup throw KeyNotFoundException.
        UIFormBase uiForm = uiFormName == UIFormName.None ? popupStack[popupStack.Count - 1] : allForms[uiFormName];
        if (uiForm.animationMode == UIFormAnimationMode.OpenOnly)
        {
            uiForm.gameObject.SetActive(false);
        }
        else
        {
            UFUIAnimation.PlayAnimation(uiForm, uiForm.animationType, () => { uiForm.gameObject.SetActive(false); }, 1);
        }
        // Remove is true only for popups that were on the stack. The popup now on top is reopened
        // only if it was hidden, as AUTO_HIDE_FREEZED_POPUP does. For example, with [A, B] and A
        // hidden, closing B reopens A.
        if (popupStack.Remove(uiForm) && popupStack.Count > 0 && !popupStack[popupStack.Count - 1].gameObject.activeSelf)
        {
            OpenUIForm(popupStack[popupStack.Count - 1], UFUIDefine.PLAY_ANIMATION_ON_REDISPLAY);
        }
    }

    public Vector2 GetCanvasSize()
    {
        return rootCanvas.sizeDelta;
    }

    void OpenUIForm(UIFormBase uiForm, bool playAnimation)
    {
        uiForm.gameObject.SetActive(true);
        // CloseOnly forms skip the open animation, while OpenOnly forms animate only here.
        if (playAnimation && uiForm.animationMode != UIFormAnimationMode.CloseOnly)
        {
            UFUIAnimation.PlayAnimation(uiForm, uiForm.animationType, () => { }, 0);
        }
    }
}
