/*
 * Hands work from other threads to the main thread. Any thread adds to the list under the lock.
 * Update swaps the list out under the lock and runs the actions outside it, so an action that
 * queues another one runs on the next frame without deadlock.
 */
using System;
using System.Collections.Generic;

namespace UF
{
    /// <summary>
    /// 把其他线程的任务放到主线程执行
    /// </summary>
    public class UFThreadLoom : UFSingleton<UFThreadLoom>
    {
        private static List<Action> actions = new List<Action>();

        // 可在任意线程调用，不访问Unity对象
        public static void QueueOnMainThread(Action action)
        {
            lock (actions)
            {
                actions.Add(action);
            }
        }

        void Update()
        {
            List<Action> current;
            lock (actions)
            {
                current = new List<Action>(actions);
                actions.Clear();
            }
            foreach (Action action in current)
            {
                action();
            }
        }
    }
}
