/*
 * Static helpers for scene and device queries: converting screen pixels to canvas-centred units,
 * the view corners of an orthographic camera, finding inactive objects under an active one,
 * clearing or toggling a parent's children, building a quaternion from an axis and an angle,
 * writing a text file, and classifying screen shape and orientation. ScreenToUIPosition reads the
 * canvas size from the same manager singleton as UITools.UIPositionToScreenPosition and maps the
 * other way, from pixels rather than fractions. UITools.SetFullScreen reads DevicePortrait to
 * decide which inset goes on which axis.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityFramework;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class UFUnityTools
{
    //
    // 摘要:
    //     屏幕坐标转UGUI画布的坐标点
    public static Vector3 ScreenToUIPosition(Vector3 screenPosition)
    {
        // 当前分辨率下1乘以实际点的百分比再减去一半的画布长宽，构成在画布中的位置
        Vector2 rootCanvasSize = UFSingleton<UFUIManager>.Instance.GetCanvasSize();

        // Each axis becomes a fraction of the screen, is scaled to canvas units, and is shifted by
        // half the canvas so the centre is 0. Example: with a 1080x1920 screen and canvas, pixel
        // (540,960) gives (0,0) and pixel (0,0) gives (-540,-960). z is always 0.
        Vector3 uiPosition = new Vector3(rootCanvasSize.x * (screenPosition.x / Screen.width) - rootCanvasSize.x / 2, 
            rootCanvasSize.y * (screenPosition.y / Screen.height) - rootCanvasSize.y / 2, 0);

        return uiPosition;
    }

    /// <summary>
    /// 获得正交相机的视野范围的四个点
    /// </summary>
    public static Vector2[] GetOrthCameraViewPoints(Camera camera)
    {
        var camSize = camera.orthographicSize;
        // The half-height is orthographicSize and the half-width is that times the screen aspect;
        // size 5 on 1920x1080 gives about 8.89 by 5. Points run top-left, top-right, bottom-right,
        // bottom-left, relative to the camera's centre and not offset by its position.
        var width = (float)Screen.width / Screen.height * camSize;
        var height = camSize;
        Vector2[] points = new Vector2[4];
        points[0] = new Vector2(-width, height);
        points[1] = new Vector2(width, height);
        points[2] = new Vector2(width, -height);
        points[3] = new Vector2(-width, -height);

        return points;
    }

    /// <summary>
    /// 根据路径查找未在Hierarchy中显示的对象
    /// </summary>
    public static GameObject FindHiddenGameObject(string explicitPath, string hiddenPath)
    {
        try
        {
            // GameObject.Find only finds active objects, while Transform.Find also reaches
            // inactive children. So explicitPath must name an active object, and hiddenPath is
            // relative to it. If either lookup misses, the null dereference throws and the catch
            // returns null.
            GameObject hiddenGameObject = GameObject.Find(explicitPath).transform.Find(hiddenPath).gameObject;

            // 成功则返回对象
            return hiddenGameObject;
        }
        catch
        {
            // 失败则返回空
            return null;
        }
    }

    /// <summary>
    /// 根据路径查找未在Hierarchy中显示的对象
    /// </summary>
    public static Transform FindHiddenTransform(string explicitPath, string hiddenPath)
    {
        try
        {
            // Transform.Find returns null on a miss without throwing, so only a missing
            // explicitPath object reaches the catch; both cases return null.
            Transform hiddenGameObject = GameObject.Find(explicitPath).transform.Find(hiddenPath);

            // 成功则返回对象
            return hiddenGameObject;
        }
        catch
        {
            // 失败则返回空
            return null;
        }
    }

    /// <summary>
    /// 设置子面板
    /// 重置父对象，位置和大小
    /// </summary>
    public static void SetParent(Transform currentTran, Transform parentTran)
    {
        // Same steps as UITools.SetParent: SetParent keeps the world position, then local position
        // and scale are reset.
        currentTran.SetParent(parentTran);
        currentTran.localPosition = Vector3.zero;
        currentTran.localScale = Vector3.one;
    }

    /// <summary>
    /// 管理Item的通用方法，复用的重要方法
    /// </summary>
    public static void DestroyAllChildObject(Transform parent)
    {
        if (parent == null)
        {
            return;
        }

        // Destroy is deferred to the end of the frame, so childCount stays the same during the
        // loop and every child is removed. The children still count as present until then.
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 管理Item的通用方法，复用的重要方法
    /// </summary>
    public static void SetChildObjectState(Transform parent, bool state)
    {
        if (parent == null)
        {
            return;
        }

        // Only direct children are toggled; grandchildren keep their own active flags.
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// 依据角度和角轴获取四元数
    /// </summary>
    public static Quaternion GetQuaternionByAxisAndAngle(Vector3 axis, float angle)
    {
        // Halves the angle and builds (axis times sine, cosine) from it, the usual axis-angle
        // form. The axis should be unit length, or the quaternion will not be normalised.
        angle /= 2;
        Quaternion quaternion = new Quaternion(axis.x * Mathf.Sin(Mathf.Deg2Rad * angle), axis.y * Mathf.Sin(Mathf.Deg2Rad * angle), axis.z * Mathf.Sin(Mathf.Deg2Rad * angle), Mathf.Cos(Mathf.Deg2Rad * angle));
        return quaternion;
    }

    /// <summary>
    /// 生成文本文件
    /// </summary>
    public static void GenerateTextFile(string content, string fileSavePath, string fileName, bool autoOpen = false)
    {
        Debug.Log(content);
        // An empty path or name falls back to a fixed default, and the folder is checked before
        // writing.
        if (String.IsNullOrEmpty(fileSavePath))
        {
            fileSavePath = "/Users/mivadex/Documents/Texts";
        }

        if (String.IsNullOrEmpty(fileName))
        {
            fileName = "text.txt";
        }

        CheckPath(fileSavePath);
        var savePath = fileSavePath + "/" + fileName;
        // FileMode.Create overwrites any existing file, and the text is written as UTF-8 bytes
        // with no byte-order mark.
        using (FileStream o = new FileStream(savePath, FileMode.Create))
        {
            Byte[] data = Encoding.UTF8.GetBytes(content);
            o.Write(data, 0, data.Length);
        }

        if (autoOpen)
        {
            // Hands the saved path to the operating system to open with its default program.
            Process.Start(savePath);
        }
    }

    private static void CheckPath(string filePath)
    {
        if (!System.IO.File.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
    }

    /// <summary>
    /// 设备方向
    /// </summary>
    public static bool DevicePortrait()
    {
        // A square screen counts as landscape.
        if (Screen.width < Screen.height)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 获取iPhoneX设备标记
    /// </summary>
    /// <returns>The iphone x mark.</returns>
    public static IPhoneDeviceType GetDeviceType()
    {
        IPhoneDeviceType deviceType;
        float longEdge = Screen.height > Screen.width ? Screen.height : Screen.width;
        float shortEdge = Screen.height > Screen.width ? Screen.width : Screen.height;

        // Uses the long-to-short edge ratio, so orientation makes no difference. Examples:
        // 2048x1536 gives 1.33, IPad; 1920x1080 gives 1.78, IPhone; 2436x1125 gives 2.17, IPhoneX.
        float ratio = longEdge / shortEdge;
        if (ratio < 1.34f)
        {
            deviceType = IPhoneDeviceType.IPad;
        }
        else if (ratio < 2.1f)
        {
            deviceType = IPhoneDeviceType.IPhone;
        }
        else
        {
            deviceType = IPhoneDeviceType.IPhoneX;
        }

        return deviceType;
    }

    /// <summary>
    /// WWW存储空间
    /// </summary>
    public static string GetStreamingDataPath()
    {
        string evaluate = string.Empty;

        {
            // Always returns the jar-style URL built from Application.dataPath with !/assets
            // appended, whatever the platform.
            evaluate = "jar:file://" + Application.dataPath + "!/assets";
        }

        return evaluate;
    }

    /// <summary>
    /// 是否是下周
    /// </summary>
    public static bool IsNextWeek()
    {
        DateTime datetime1 = DateTime.Now;
        DateTime datetime2 = System.DateTime.Now.AddDays(-1);      //昨天时间
        // Each date is moved back by its DayOfWeek number to the Sunday that starts its week. The
        // result is true when today and yesterday do not share that Sunday, which holds only on
        // Sunday.
        DateTime week1 = datetime1.AddDays(-(int)datetime1.DayOfWeek).Date;
        DateTime week2 = datetime2.AddDays(-(int)datetime2.DayOfWeek).Date;

        bool isSameWeek = week1 == week2;

        return !isSameWeek;
    }
}
