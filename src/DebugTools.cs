/*
 * Writes diagnostic text to the Unity console. The Log overloads print only while the static
 * LOG_MESSAGE switch is true, and either join values or prefix a rich-text colored tag.
 * CustomDebug prints arrays whether or not that switch is set.
 */
using UnityEngine;

public class DebugTools : UFSingleton<DebugTools>
{
    public static bool LOG_MESSAGE = true;

    public static int debugTimes = 0;

    void Start()
    {

    }

    /// <summary>
    /// Each value's ToString is followed by three spaces, so a null element throws before anything
    /// is logged.
    /// </summary>
    public static void Log(params object[] messages)
    {
        if (LOG_MESSAGE)
        {
            string str = string.Empty;
            foreach (object m in messages)
            {
                str += m.ToString() + "   ";
            }
            UnityEngine.Debug.Log(str);
        }
    }

    public static void Log(string tag, string message)
    {
        if (LOG_MESSAGE)
        {
            UnityEngine.Debug.Log("<color=cyan>" + tag + "</color> : " + message);
        }
    }

    public static void Log(string tag, string message, string color)
    {
        if (LOG_MESSAGE)
        {
            UnityEngine.Debug.Log("<color=" + color + ">" + tag + "</color> : " + message);
        }
    }

    public static void CustomDebug<T>(T[] t_Array)
    {
        string str = string.Empty;
        for (int i = 0; i < t_Array.Length; i++)
        {
            str = str + t_Array[i] + "  ";
        }
        UnityEngine.Debug.Log(str);
    }

    /// <summary>
    /// Prints GetLength(0) rows as one console entry, with values separated by two spaces and each
    /// row ended by a newline.
    /// </summary>
    public static void CustomDebug<T>(T[,] t_Array)
    {
        string str = string.Empty;
        for (int i = 0; i < t_Array.GetLength(0); i++)
        {
            for (int j = 0; j < t_Array.GetLength(1); j++)
            {
                str = str + t_Array[i, j].ToString() + "  ";
            }
            str += "\n";
        }
        UnityEngine.Debug.Log(str);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDrawGizmos()
    {

    }

}
