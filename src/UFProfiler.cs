/*
 * Times named tasks in real seconds since startup. StartTask stores or restarts a start time for
 * each name, and EndTask logs the elapsed time under the Profiler tag through DebugTools.Log, then
 * removes the entry. EndTask does nothing for a name that has no stored start.
 */
using System.Collections.Generic;
using UnityEngine;

public class UFProfiler
{
    static Dictionary<string, float> dic_tasks = new Dictionary<string, float>();

    public static void StartTask(string taskName)
    {
        if (!dic_tasks.ContainsKey(taskName))
        {
            dic_tasks.Add(taskName, Time.realtimeSinceStartup);
        }
        else
        {
            dic_tasks[taskName] = Time.realtimeSinceStartup;
        }
    }

    public static void EndTask(string taskName)
    {
        if (dic_tasks.ContainsKey(taskName))
        {
            float usedTime = Time.realtimeSinceStartup - dic_tasks[taskName];
            DebugTools.Log("Profiler", taskName + " - " + usedTime);
            dic_tasks.Remove(taskName);
        }
    }
}
