/*
 * Holds the UI framework's global settings as public static fields: resource paths for the root
 * canvas and form prefabs, names of the layer containers and the mask, render mode, animation and
 * toast timing, and device insets. Because they are static fields rather than constants, they can
 * be changed at run time, and readers such as UFUIAnimation and UITools.SetFullScreen pick up the
 * new value on their next call.
 */
using UnityEngine;
using UnityFramework.Tools;

namespace UnityFramework.UI
{
    /// <summary>  
    /// 定义框架的UI信息  
    /// </summary>  
    public class UFUIDefine
    {

        // UI根路径
        public static string ROOT_CANVAS_PREFAB_PATH = "Prefabs/UI";

        // UIForm预设路径
        public static string UIFORM_PREFAB_PATH = "Prefabs/UI/UIForms";

        // UI根节点名称
        public static string ROOT_CANVAS_NAME = "RootCanvas";
        // Normal界面容器名
        public static string NORMAL_CONTAINER_NAME = "Normal";
        // Fixed界面容器名
        public static string FIXED_CONTAINER_NAME = "Fixed";
        // RollText界面容器名
        public static string ROLL_TEXT_CONTAINER_NAME = "Roll";
        // Popup界面容器名
        public static string POPUP_CONTAINER_NAME = "Popup";
        // Toast界面容器名
        public static string TOAST_CONTAINER_NAME = "Toast";
        // Transition界面容器名
        public static string TRANSITION_CONTAINER_NAME = "Transition";

        // 模态黑色遮罩名称
        public static string UIMASK_NAME = "UIMask";

        // 屏幕匹配模式
        public static RenderMode RENDER_MODE = RenderMode.ScreenSpaceCamera;

        // 界面滑动距离
        public static int SLIDE_DISTANCE = 600;

        // 全局界面动画播放速度
        public static float UIFORM_ANIMATION_SPEED = 1f;

        // 自动隐藏界面
        public static bool AUTO_HIDE_FREEZED_POPUP = false;
        // 再次打开界面播放动画
        public static bool PLAY_ANIMATION_ON_REDISPLAY = false;

        // Toast界面持续时间
        public static float TOAST_FORM_DURATION = 1.5f;
        // Toast界面消失渐变速度
        public static float TOAST_GRADIENT_SPEED = 1.5f;

        // RollText界面滚动速度
        public static float ROLL_TEXT_SPEED = 60;

        // 自动适配机型
        public static bool AUTO_ADJUST_DEVICE = true;

        // iPhoneX垂直方向缩放距离
        public static float IPHONEX_OFFSET_VERTICAL = 20;
        // iPhoneX水平方向缩放距离
        public static float IPHONEX_OFFSET_HORIZONTAL = 90;

        //
        // 摘要:
        //     根据UIForm名称获取对应UIForm路径
        public static string GetUIFormPath(UIFormName uiFormName)
        {
            // uiFormName.ToString() gives the enum member's name, so a member named Login maps to
            // Prefabs/UI/UIForms/Login, with no file extension.
            return UFUIDefine.UIFORM_PREFAB_PATH + "/" + uiFormName.ToString();
        }
    }
}
