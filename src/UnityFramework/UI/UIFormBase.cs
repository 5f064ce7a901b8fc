/*
 * Base class of every form. It holds the four settings that either the prefab or a subclass's
 * Awake fills, and caches its RectTransform and CanvasGroup in OnAwake. Subclasses that declare
 * their own Awake and Start call OnAwake and OnStart themselves.
 */
using UnityEngine;

namespace UnityFramework.UI
{
    public class UIFormBase : MonoBehaviour
    {
        public UIFormName           uiFormName;
        public UIFormType           uiFormType;
        public UIFormAnimationType  animationType;
        public UIFormAnimationMode  animationMode;

        public RectTransform rect;
        public CanvasGroup canvasGroup;

        private void Awake()
        {
            OnAwake();
        }

        private void Start()
        {
            OnStart();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void OnAwake()
        {
            rect = GetComponent<RectTransform>();
            canvasGroup = GetComponent<CanvasGroup>();
            // Adds a CanvasGroup when none exists, so canvasGroup is never null after OnAwake.
            if (canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
        }

        public virtual void OnStart()
        {

        }
    }
}
