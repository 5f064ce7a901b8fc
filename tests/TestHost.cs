// Test helper: a fresh engine for each test (src/ as Application.dataPath, a new temporary
// persistent folder), frames run on demand, and script exceptions turned into failures.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TestHost : IDisposable
{
    public static readonly string Root = Scene.FindRoot();
    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "beer-tests-" + Guid.NewGuid().ToString("N"));

    public TestHost()
    {
        // A closed port on this machine: the parameter fetch fails at once unless a test serves one.
        Environment.SetEnvironmentVariable("DGPARAMS_URL", "http://127.0.0.1:9/");
        EngineHost.Reset(Path.Combine(Root, "src"), SaveDir);
        UnityEngine.Random.InitState(1);
        // Each test is a new launch of the game: statics kept for the process start over.
        typeof(AdMobSDKManagerAndroid).GetField("alreadyInitial", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>Builds and loads the game's scene, as the example program does.</summary>
    public static GameObject[] LoadGame()
    {
        GameObject[] roots = Scene.Build();
        EngineHost.LoadScene(roots);
        return roots;
    }

    /// <summary>Runs frames that take no game time until the manager's reply has reached the main
    /// thread (at most 5 s): the reply comes before SDKController reads it, 3 s in.</summary>
    public static DGParamManager Fetched(DGParamManager manager)
    {
        FieldInfo data = typeof(DGParamManager).GetField("paramsData", BindingFlags.NonPublic | BindingFlags.Instance);
        Stopwatch watch = Stopwatch.StartNew();
        while (data.GetValue(manager) == null)
        {
            Assert.True(watch.ElapsedMilliseconds < 5000, "the parameters never arrived");
            EngineHost.RunFrame(0f);
            Thread.Sleep(2);
        }
        return manager;
    }

    public static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++) EngineHost.RunFrame(1f / 60f);
    }

    public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds * 60 - 0.001)); }

    /// <summary>What the game prints while the action runs.</summary>
    public static string Printed(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    public static GameObject Find(string path) { return EngineHost.Find(path); }

    /// <summary>A new object with the given components, woken at once.</summary>
    public static GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public virtual void Dispose()
    {
        Exception[] errors = EngineHost.errors.ToArray();
        EngineHost.Quit();
        try { Directory.Delete(SaveDir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        if (errors.Length > 0) throw new AggregateException("scripts threw", errors);
    }
}
