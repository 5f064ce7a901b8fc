/*
 * Plays open and close animations for UI forms with DOTween and reports the end through a
 * callback. PlayAnimation picks a routine by UIFormAnimationType, where param 0 plays the opening
 * motion and 1 the closing one. Each routine first forces the starting scale, position or alpha,
 * then tweens to the end value on unscaled time and calls callback on completion, so the caller's
 * next step waits for the motion. Popup and Slide durations are multiplied by
 * UFUIDefine.UIFORM_ANIMATION_SPEED, and Slide moves by UFUIDefine.SLIDE_DISTANCE.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UnityFramework.UI
{
    public class UFUIAnimation
    {
        //
        // 摘要:
        //     播放界面的动画
        public static void PlayAnimation(UIFormBase uiForm, UIFormAnimationType animationType, Action callback, int param)
        {
            // With a null form, or a type not listed below, callback is never called, so a caller
            // waiting on it does not continue.
            if (uiForm == null)
            {
                return;
            }
            switch (animationType)
            {
                case UIFormAnimationType.None:
                {
                    // None runs callback at once for any param. callback must be non-null here and
                    // in every routine.
                    callback();
                    break;
                }
                case UIFormAnimationType.Popup:
                {
                    Animation_Popup(uiForm, callback, param);
                    break;
                }
                case UIFormAnimationType.Slide:
                {
                    Animation_Slide(uiForm, callback, param);
                    break;
                }
                case UIFormAnimationType.Fade:
                {
                    Animation_Fade(uiForm, callback, param);
                    break;
                }
            }
        }

        private static void Animation_Popup(UIFormBase uiForm, Action callback, int param)
        {
            Tweener tweener = null;
            // param values other than 0 and 1 start no tween and never call callback.
            if(param == 0)
            {
                // Setting the start value first makes the tween begin from a known state, even if
                // an earlier tween left the form part-way.
                uiForm.transform.localScale = Vector3.zero;
                // OutBack overshoots past full size before settling. At speed 1 the opening takes
                // 0.4 seconds; a speed of 2 makes it 0.8, so larger values are slower.
                tweener = uiForm.transform.DOScale(Vector3.one, 0.4f * UFUIDefine.UIFORM_ANIMATION_SPEED).SetEase(Ease.OutBack);
                // Unscaled time keeps the tween running while Time.timeScale is 0.
                tweener.SetUpdate(true);
                tweener.OnComplete(() => { callback(); });
            }
            else if(param == 1)
            {
                uiForm.transform.localScale = Vector3.one;
                tweener = uiForm.transform.DOScale(Vector3.zero, 0.3f * UFUIDefine.UIFORM_ANIMATION_SPEED).SetEase(Ease.InBack);
                tweener.SetUpdate(true);
                tweener.OnComplete(() => { callback(); });
            }
        }

        private static void Animation_Slide(UIFormBase uiForm, Action callback, int param)
        {
            Tweener tweener = null;

            if (param == 0)
            {
                // Opening starts SLIDE_DISTANCE (600 by default) above the anchor and settles at
                // (0,0) in 0.55 seconds times the speed. Closing moves back up in 0.4 seconds
                // times the speed. The x offset is always 0.
                uiForm.rect.anchoredPosition = new Vector2(0, UFUIDefine.SLIDE_DISTANCE);
                tweener = uiForm.rect.DOAnchorPos(Vector2.zero, 0.55f * UFUIDefine.UIFORM_ANIMATION_SPEED).SetEase(Ease.OutBack);
                tweener.SetUpdate(true);
                tweener.OnComplete(() => { callback(); });
            }
            else if (param == 1)
            {
                uiForm.rect.anchoredPosition = new Vector2(0, 0);
                tweener = uiForm.rect.DOAnchorPos(new Vector2(0, UFUIDefine.SLIDE_DISTANCE), 0.4f * UFUIDefine.UIFORM_ANIMATION_SPEED).SetEase(Ease.InBack);
                tweener.SetUpdate(true);
                tweener.OnComplete(() => { callback(); });
            }
        }

        private static void Animation_Fade(UIFormBase uiForm, Action callback, int param)
        {
            Tweener tweener = null;

            if(param == 0)
            {
                // Fade uses the form's canvasGroup with fixed durations of 0.8 seconds in and 0.5
                // seconds out, unaffected by UIFORM_ANIMATION_SPEED.
                uiForm.canvasGroup.alpha = 0;
                tweener = uiForm.canvasGroup.DOFade(1, 0.8f);
                tweener.SetUpdate(true);
                tweener.OnComplete(() => { callback(); });
            }
            else if(param == 1)
            {
                uiForm.canvasGroup.alpha = 1;
                tweener = uiForm.canvasGroup.DOFade(0, 0.5f);
                tweener.SetUpdate(true);
                tweener.OnComplete(() => { callback(); });
            }
        }

        public static void PlayAnimation(Transform tran, Action callback, int param)
        {
            // Scales tran toward (1,1,1) over one second and repeats back and forth forever.
            tran.DOScale(Vector3.one, 1).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
