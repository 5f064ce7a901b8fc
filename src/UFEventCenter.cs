/*
 * Routes events by GalveRelEvent through a static table with one combined delegate per event.
 * Adding and removing handlers updates that delegate. BroadCast calls it only when its type
 * matches the call: Action for no argument, Action<T> for one.
 */
using System;
using System.Collections.Generic;

public static class UFEventCenter
{
    private static Dictionary<GalveRelEvent, Delegate> listeners = new Dictionary<GalveRelEvent, Delegate>();

    private static void Add(GalveRelEvent eventType, Delegate handler)
    {
        Delegate current;
        listeners.TryGetValue(eventType, out current);
        // Combine with a null current delegate just returns handler. Combining an Action with an
        // Action<T> under the same event throws, because Delegate.Combine needs both delegates to
        // be of the same type.
        listeners[eventType] = Delegate.Combine(current, handler);
    }

    private static void Remove(GalveRelEvent eventType, Delegate handler)
    {
        Delegate current;
        listeners.TryGetValue(eventType, out current);
        // Removing the last handler stores null, and a later BroadCast then calls nothing.
        listeners[eventType] = Delegate.Remove(current, handler);
    }

    public static void AddListener(GalveRelEvent eventType, Action handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T>(GalveRelEvent eventType, Action<T> handler)
    {
        Add(eventType, handler);
    }

    public static void RemoveListener(GalveRelEvent eventType, Action handler)
    {
        Remove(eventType, handler);
    }

    public static void RemoveListener<T>(GalveRelEvent eventType, Action<T> handler)
    {
        Remove(eventType, handler);
    }

    public static void BroadCast(GalveRelEvent eventType)
    {
        Delegate current;
        listeners.TryGetValue(eventType, out current);
        Action callback = current as Action;
        if (callback != null)
        {
            callback();
        }
    }

    public static void BroadCast<T>(GalveRelEvent eventType, T arg)
    {
        Delegate current;
        listeners.TryGetValue(eventType, out current);
        // A handler type that does not match, such as Action<int> broadcast with a string, casts
        // to null, so nothing is called and no error is raised.
        Action<T> callback = current as Action<T>;
        if (callback != null)
        {
            callback(arg);
        }
    }
}
