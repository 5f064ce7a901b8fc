/*
 * Static helpers that build and arrange UI elements. CreateImage makes an Image object with no
 * parent, and the child helpers switch or tint the Images among a parent's direct children. The
 * geometry helpers work out corners and positions from anchoredPosition, sizeDelta, pivot and
 * scale, and the full-screen helpers resize or inset a RectTransform against the root canvas.
 * GetScreenRect depends on UIPositionToScreenPosition, which divides by the canvas size held by
 * UFSingleton<UFUIManager>, so both expect canvas-centred coordinates and a live manager instance.
 * SetFullScreen reads its inset amounts from UFUIDefine on every call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityFramework;
using UnityFramework.Tools;
using UnityFramework.UI;

namespace UnityFramework.Tools
{
    /// <summary>
    /// UI游戏工具类
    /// </summary>
    public class UITools
    {

        /// <summary>
        /// 创建指定位置和尺寸的Image
        /// </summary>
        public static Image CreateImage(Vector2 _size, Sprite _sprite, string _name = "")
        {
            // Only an exact empty string triggers the fallback, so a null _name skips it; when the
            // fallback runs, _sprite must be non-null or reading its name throws.
            if(_name == string.Empty)
            {
                _name = _sprite.name;
            }
            // The object is created at the scene root with no parent, and callers place it, for
            // example with SetParent. Adding Image also gives the object a RectTransform, which
            // the following lines size.
            GameObject o = new GameObject(_name);
            Image image = o.AddComponent<Image>();
            image.sprite = _sprite;
            image.GetComponent<RectTransform>().sizeDelta = _size;

            return image;
        }

        /// <summary>
        /// 只对UI中第一层子对象中的Image组件设置状态
        /// </summary>
        /// <param name="parent">父类</param>
        /// <param name="state">状态</param>
        /// <param name="number">兼容List<Button>的取消按钮组，当赋值时为对应的从起始子对象的第n个开始</param>
        public static void SetChildImageState(Transform parent, bool state, int number = -1)
        {
            if (parent == null)
            {
                Debug.LogError("Transform is null");
                return;
            }

            // -1 means every direct child; any other value n touches children 0 to n-1. n must not
            // exceed childCount or GetChild throws, and 0 or any negative other than -1 touches
            // none.
            int _stop = 0;

            if(number == -1)
            {
                _stop = parent.childCount;
            }
            else
            {
                _stop = number;
            }

            for(int i = 0; i < _stop; i++)
            {
                // Only direct children are visited, and children without an Image are skipped, so
                // grandchildren and mixed containers are left alone.
                Image image = parent.GetChild(i).GetComponent<Image>();

                if(image != null)
                {
                    image.enabled = state;
                }
            }
        }

        /// <summary>
        /// 只对指定父类的子物体的Image设置Color
        /// </summary>
        public static void SetChildImageColor(Transform parent, Color color, int number = -1)
        {
            if (parent == null)
            {
                Debug.LogError("Transform is null");
                return;
            }

            // number follows the same rule as in SetChildImageState: -1 for all direct children,
            // otherwise the first number children.
            int _stop = 0;

            if(number == -1)
            {
                _stop = parent.childCount;
            }
            else
            {
                _stop = number;
            }

            for (int i = 0; i < _stop; i++)
            {
                Image image = parent.GetChild(i).GetComponent<Image>();

                if (image != null)
                {
                    image.color = color;
                }
            }
        }

        /// <summary>
        /// 获取矩形的四个顶点位置，左下角，左上角，右上角，右下角
        /// </summary>
        public static Vector2[] GetRectVertexPosition(RectTransform rect)
        {
            Vector2[] positions = new Vector2[4];
            // Corners are in the parent's anchored space: anchoredPosition minus pivot times the
            // scaled size gives the bottom-left. Example: anchoredPosition (100,50), sizeDelta
            // (200,100), scale 1 and pivot (0.5,0.5) give (0,0), (0,100), (200,100), (200,0).
            // Anchors are not taken into account.
            Vector2 rectSize = new Vector2(rect.sizeDelta.x * rect.localScale.x, rect.sizeDelta.y * rect.localScale.y);

            Vector2 leftBottom = rect.anchoredPosition + new Vector2(-rect.pivot.x * rectSize.x, -rect.pivot.y * rectSize.y);

            // 如果sizeDelta为负值，则将预设的基础上再加上sizeDelta
            leftBottom += new Vector2(rectSize.x < 0 ? rectSize.x : 0, rectSize.y < 0 ? rectSize.y : 0);

            positions[0] = leftBottom;
            positions[1] = leftBottom + new Vector2(0, rectSize.y);
            positions[2] = leftBottom + new Vector2(rectSize.x, rectSize.y);
            positions[3] = leftBottom + new Vector2(rectSize.x, 0);

            return positions;
        }

        /// <summary>
        /// 获取世界锚点位置
        /// </summary>
        public static Vector2 GetWorldAnchorPosition(RectTransform rect)
        {
            // A null rect yields (0,0) instead of throwing.
            if(rect == null)
            {
                return new Vector2();
            }

            // Adds up the anchoredPosition of rect and of each ancestor, stopping before the
            // topmost transform, so the root's own offset is left out. Example: rect (10,0) under
            // a panel at (5,5) under the root gives (15,5). Scale, rotation and anchors are
            // ignored, and every ancestor except the root must have a RectTransform.
            Vector2 anchoredPosition = rect.anchoredPosition;
            Transform parent = rect.parent;
            while(parent != null && parent.parent != null)
            {
                anchoredPosition = anchoredPosition + parent.GetComponent<RectTransform>().anchoredPosition;
                parent = parent.parent;
            }

            return anchoredPosition;
        }

        /// <summary>
        /// 获取相对屏幕大小的位置和尺寸
        /// 注意不是分辨率的绝对位置，而是相对于预设画布的大小
        /// </summary>
        public static Rect GetScreenRect(RectTransform rect)
        {
            Vector2 rectSize = new Vector2(rect.sizeDelta.x * rect.localScale.x, rect.sizeDelta.y * rect.localScale.y);
            // The corner is computed the same way as the bottom-left in GetRectVertexPosition.
            Vector2 leftBottom = rect.anchoredPosition + new Vector2(-rect.pivot.x * rectSize.x, -rect.pivot.y * rectSize.y);
            // 如果sizeDelta为负值，则将预设的基础上再加上sizeDelta
            leftBottom += new Vector2(rectSize.x < 0 ? rectSize.x : 0, rectSize.y < 0 ? rectSize.y : 0);
            // Converted to 0..1 fractions of the canvas, with (0,0) at the bottom-left and
            // (0.5,0.5) at the centre.
            leftBottom = UIPositionToScreenPosition(leftBottom);

            Canvas rootCanvas = rect.GetComponentInParent<Canvas>();
            Vector2 rootCanvasSize = rootCanvas.GetComponent<RectTransform>().sizeDelta;

            // Width and height come from rect.rect, so unlike the origin they ignore localScale.
            // Dividing by the root canvas sizeDelta gives fractions: a 540x960 rect on a 1080x1920
            // canvas gives 0.5 by 0.5. With no Canvas above rect, rootCanvas is null and this
            // throws.
            return new Rect(leftBottom.x, leftBottom.y, rect.rect.width / rootCanvasSize.x, rect.rect.height / rootCanvasSize.y);
        }

        /// <summary>
        /// UI面板坐标转换为屏幕坐标
        /// </summary>
        public static Vector2 UIPositionToScreenPosition(Vector2 uiPosition)
        {
            // Shifts by half the canvas and divides by its size. Example: for a 1000x2000 canvas,
            // uiPosition (-500,0) gives (0,0.5) and (0,0) gives (0.5,0.5).
            Vector2 uiSize = UFSingleton<UFUIManager>.Instance.GetCanvasSize();
            float positionX = (uiSize.x / 2 + uiPosition.x) / uiSize.x;
            float positionY = (uiSize.y / 2 + uiPosition.y) / uiSize.y;
            Debug.Log(positionX);
            return new Vector2(positionX, positionY);
        }

        /// <summary>
        /// 设置子面板
        /// 重置父对象，位置和大小
        /// </summary>
        public static void SetParent(Transform currentTran, Transform parentTran)
        {
            // SetParent keeps the world position here, so the next lines reset local position and
            // scale to put the object at the parent's origin at unit scale. Rotation is left
            // unchanged.
            currentTran.SetParent(parentTran);
            currentTran.localPosition = Vector3.zero;
            currentTran.localScale = Vector3.one;
        }

        /// <summary>
        /// 根据UIForm布局类型实现
        /// </summary>
        public static void SetFullScreen(RectTransform rect, bool adjustIPhoneX = false, int adjustBanner = -1)
        {
            // 适配iPhoneX
            Vector2 offsetMax = Vector2.zero;
            Vector2 offsetMin = Vector2.zero;
            // In portrait the x insets use IPHONEX_OFFSET_VERTICAL and the y insets use
            // IPHONEX_OFFSET_HORIZONTAL; landscape swaps them. With the defaults 20 and 90,
            // portrait gives offsetMin (20,90) and offsetMax (-20,-90).
            if (adjustIPhoneX)
            {
                offsetMax = new Vector2(-(UFUnityTools.DevicePortrait() ? UFUIDefine.IPHONEX_OFFSET_VERTICAL   : UFUIDefine.IPHONEX_OFFSET_HORIZONTAL), 
                    -(UFUnityTools.DevicePortrait() ? UFUIDefine.IPHONEX_OFFSET_HORIZONTAL  : UFUIDefine.IPHONEX_OFFSET_VERTICAL));
                offsetMin = new Vector2(UFUnityTools.DevicePortrait() ? UFUIDefine.IPHONEX_OFFSET_VERTICAL   : UFUIDefine.IPHONEX_OFFSET_HORIZONTAL, 
                    UFUnityTools.DevicePortrait() ? UFUIDefine.IPHONEX_OFFSET_HORIZONTAL: UFUIDefine.IPHONEX_OFFSET_VERTICAL);
            }

            // adjustBanner 0 adds 60 more at the top edge and 1 adds 60 at the bottom; -1 and any
            // other value add nothing. Example: portrait with both adjustments and banner 0 gives
            // offsetMax (-20,-150).
            if (adjustBanner != -1)
            {
                if (adjustBanner == 0)
                {
                    offsetMax += new Vector2(0, -60);
                }
                else if (adjustBanner == 1)
                {
                    offsetMin += new Vector2(0, 60);
                }
            }

            // Offsets are insets from the anchors, so the rect fills its anchor area less these
            // margins. It covers the whole parent only when the anchors already stretch across it.
            rect.offsetMax = offsetMax;
            rect.offsetMin = offsetMin;
            // Only z is reset; x and y keep whatever the offsets produced.
            rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0);
        }

        /// <summary>
        /// 根据UIForm布局类型实现，拉伸至全屏
        /// </summary>
        public static void StretchToFullScreen(RectTransform rect)
        {
            Canvas rootCanvas = rect.GetComponentInParent<Canvas>();
            if(rootCanvas == null)
            {
                return;
            }
            Vector2 rootCanvasSize = rootCanvas.GetComponent<RectTransform>().sizeDelta;
            // Each ratio is how much the rect must grow to match the canvas on that axis. A zero
            // sizeDelta component makes the ratio infinite.
            float xOffsetScale = rootCanvasSize.x / rect.sizeDelta.x;
            float yOffsetScale = rootCanvasSize.y / rect.sizeDelta.y;
            // The larger ratio scales the rect uniformly until both axes reach the canvas, so one
            // axis overflows. Example: a 1000x1000 rect on a 1080x1920 canvas gives ratios 1.08
            // and 1.92, so the scale is 1.92 and the result 1920x1920.
            float scale = (xOffsetScale > yOffsetScale) ? xOffsetScale : yOffsetScale;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x * scale, rect.sizeDelta.y * scale);
        }

        //
        // 摘要:
        //     根据UIForm布局类型实现，尽量拉伸，不留黑边
        public static void ExpandToFullScreen(RectTransform rect)
        {
            Canvas rootCanvas = rect.GetComponentInParent<Canvas>();
            if (rootCanvas == null)
            {
                return;
            }
            Vector2 rootCanvasSize = rootCanvas.GetComponent<RectTransform>().sizeDelta;
            float xOffsetScale = rootCanvasSize.x / rect.sizeDelta.x;
            float yOffsetScale = rootCanvasSize.y / rect.sizeDelta.y;

            // 根据长宽拉伸比例，判断采用哪个比例进行拉伸
            float scale = (xOffsetScale > yOffsetScale) ? xOffsetScale : yOffsetScale;
            // The larger ratio keeps the aspect and covers the canvas, leaving no space on either
            // axis. The same 1000x1000 rect scales by 1.92 to 1920x1920. Only sizeDelta
            // changes; position and anchors stay as they were.
            rect.sizeDelta = new Vector2(rect.sizeDelta.x * scale, rect.sizeDelta.y * scale);
        }
    }
}
