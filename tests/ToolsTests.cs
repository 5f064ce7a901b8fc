// Tools: Unity, math and text tools, logging, HTTP, selection frame, link clicks, type check,
// the managers' container and the main-thread queue.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using DG.Tweening;
using UF;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises the utility classes on the fresh engine from TestHost. The tests cover Unity object
/// helpers, math and text helpers, console logging, HTTP calls against a local listener, a
/// drag-driven selection box, link clicks in inline text, a type check, the container kept across
/// scene loads, and the main-thread queue. Each test builds its objects with Make or new
/// GameObject, drives input and time through EngineHost, and reads results from the objects or from
/// output captured by Printed. Static state such as LOG_MESSAGE, the current culture and
/// ScriptsContainer's flag is changed inside try and restored in finally.
/// </summary>
public class ToolsTests : TestHost
{
    [Fact]
    public void UnityToolsFindToggleDestroyAndDescribeDevice()
    {
        GameObject root = Make("Root");
        GameObject hidden = Make("Hidden");
        hidden.transform.SetParent(root.transform);
        Make("Other").transform.SetParent(root.transform);
        hidden.SetActive(false);
        // FindHiddenGameObject finds a child under the named root even while that child is
        // inactive.
        Assert.Same(hidden, UFUnityTools.FindHiddenGameObject("Root", "Hidden"));
        UFUnityTools.SetChildObjectState(root.transform, true);
        Assert.True(hidden.activeSelf);
        // Destroyed objects go at the end of a frame, so one frame runs before the child count
        // drops to 0.
        UFUnityTools.DestroyAllChildObject(root.transform);
        Frames(1);
        Assert.Equal(0, root.transform.childCount);

        Camera cam = Make("Cam", typeof(Camera)).GetComponent<Camera>();
        // The camera's orthographic size is 5 on a 1080x1920 screen, so the first corner is (-5 *
        // 1080 / 1920, 5) = (-2.8125, 5).
        Assert.Equal(new Vector2(-5 * 1080f / 1920, 5), UFUnityTools.GetOrthCameraViewPoints(cam)[0]);
        // A 180 degree turn about y is (0, sin 90°, 0, cos 90°) = (0, 1, 0, 0).
        Quaternion q = UFUnityTools.GetQuaternionByAxisAndAngle(new Vector3(0, 1, 0), 180);
        Assert.Equal(1f, q.y, 4);
        Assert.Equal(0f, q.w, 4);
        // The texts folder does not exist yet under the new SaveDir, which TestHost deletes
        // afterwards.
        UFUnityTools.GenerateTextFile("bar", Path.Combine(SaveDir, "texts"), "a.txt");
        Assert.Equal("bar", File.ReadAllText(Path.Combine(SaveDir, "texts", "a.txt")));
        Assert.True(UFUnityTools.DevicePortrait());
        // 2436x1125 is landscape, and that resolution is reported as iPhone X.
        EngineHost.SetScreen(2436, 1125);
        Assert.False(UFUnityTools.DevicePortrait());
        Assert.Equal(IPhoneDeviceType.IPhoneX, UFUnityTools.GetDeviceType());
        // The streaming path has the Android form: a jar URL into the assets folder.
        Assert.Equal("jar:file://" + Application.dataPath + "!/assets", UFUnityTools.GetStreamingDataPath());
    }

    [Fact]
    public void IsNextWeekOnlyOnTheFirstDayOfAWeek()
    {
        // The check is against today's weekday, so it passes on any day: true only on a Sunday.
        Assert.Equal(DateTime.Now.DayOfWeek == DayOfWeek.Sunday, UFUnityTools.IsNextWeek());
    }

    [Fact]
    public void MathAndTextTools()
    {
        int[] numbers = { 4, 1, 3 };
        MathTools.Sort(numbers);
        Assert.Equal(new[] { 1, 3, 4 }, numbers);
        // 0 percent never succeeds and 100 percent always does, so these two checks do not depend
        // on chance.
        Assert.False(MathTools.GetResultByPercent(0));
        Assert.True(MathTools.GetResultByPercent(100));
        // 17.6 / 5 = 3.52, and 20 = 4 * 5 is the multiple of 5 just above.
        Assert.Equal(20, MathTools.FloatToIntByDivisor(17.6f, 5));
        // -3 / 5 = -0.6 floors to -1, giving -5, where integer division would give 0.
        Assert.Equal(-5, MathTools.FloorToIntByDivisor(-3, 5));
        // Three values counted up from 3.
        Assert.Equal(new[] { 3, 4, 5 }, MathTools.GetArray(3, 3));
        // The result is 3 to 6 in random order, so it equals that range once sorted.
        Assert.Equal(new[] { 3, 4, 5, 6 }, MathTools.GetNoRepeatRandomArray(3, 4).OrderBy(n => n));
        // Twenty draws of the first element must give more than two distinct values, which rules
        // out a fixed order.
        Assert.True(Enumerable.Range(0, 20).Select(i => MathTools.GetNoRepeatRandomArray(0, 5)[0]).Distinct().Count() > 2);

        CultureInfo culture = CultureInfo.CurrentCulture;
        // Invariant culture fixes the grouping comma and the decimal point that these two checks
        // expect.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            Assert.Equal("$1,234,567", UFTextTools.GetCurrencyFormat(1234567));
            Assert.Equal(new[] { 1.5f, 2f }, UFTextTools.GetFloatArrayFromString("1.5|2", '|'));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        // 90061 s is 1 day, 1 hour, 1 minute and 1 second; the day does not show in the format.
        Assert.Equal("01:01:01", UFTextTools.GetTimeFormat(90061));
        Assert.Equal(new[] { 1, 22, 3 }, UFTextTools.GetIntArrayFromString("1,22,3", ','));
        char bad;
        // Letters, CJK characters, a hyphen and digits pass; the underscore is rejected and
        // returned through bad.
        Assert.False(UFTextTools.ContainsIllegalChar("Beer-啤酒9", out bad));
        Assert.True(UFTextTools.ContainsIllegalChar("a_b", out bad));
        Assert.Equal('_', bad);
    }

    [Fact]
    public void SortsHandleRepeatedValues()
    {
        // Repeated values and a 0 in mixed order test how each sort handles equal keys.
        int[] source = { 5, 3, 5, 1, 3, 3, 9, 1, 5, 0, 9, 2 };
        int[] sorted = source.OrderBy(n => n).ToArray();
        for (int type = 1; type <= 3; type++)
        {
            int[] copy = (int[])source.Clone();
            // The second argument picks the algorithm, and types 1 to 3 must all match LINQ's
            // order.
            MathTools.Sort(copy, type);
            Assert.Equal(sorted, copy);
        }
        int[] noRec = (int[])source.Clone();
        MathTools.QuickSortNoRev(noRec);
        Assert.Equal(sorted, noRec);
        // MergeSort takes inclusive bounds, and its returned array is what gets compared.
        Assert.Equal(sorted, MathTools.MergeSort(source, 0, source.Length - 1));
    }

    [Fact]
    public void LogFormsProfilerAndSdkLog()
    {
        string printed = Printed(() =>
        {
            DebugTools.Log("a", 1, 2.5f);
            DebugTools.Log("Tag", "msg");
            DebugTools.Log("Tag", "msg", "red");
            DebugTools.CustomDebug(new[] { 1, 2 });
            DebugTools.CustomDebug(new[,] { { 1, 2 }, { 3, 4 } });
            UFProfiler.StartTask("load");
            UFProfiler.EndTask("load");
            UFProfiler.EndTask("load");
            SDKController.SDKLog("shown", "Vungle");
        });
        // Each value is followed by three spaces.
        Assert.Contains("a   1   2.5   ", printed);
        // The tag is wrapped in a color tag, cyan unless a color is passed.
        Assert.Contains("<color=cyan>Tag</color> : msg", printed);
        Assert.Contains("<color=red>Tag</color> : msg", printed);
        Assert.Contains("1  2  ", printed);
        // A two-dimensional array prints one row per line.
        Assert.Contains("1  2  \n3  4  \n", printed);
        // The second EndTask for a task that already ended adds no second timing line.
        Assert.Single(printed.Split('\n'), line => line.Contains("<color=cyan>Profiler</color> : load - "));
        Assert.Contains("-----SDK LOG-----: 【Vungle】shown", printed);

        // With LOG_MESSAGE off, Log prints nothing. The flag is static, so finally turns it back
        // on.
        DebugTools.LOG_MESSAGE = false;
        try
        {
            Assert.Equal(string.Empty, Printed(() => DebugTools.Log("Tag", "msg")));
        }
        finally
        {
            DebugTools.LOG_MESSAGE = true;
        }
    }

    [Fact]
    public void HttpGetPostAndAsyncGetReachTheServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port + "/";
        using HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        // Answers each request with its method, query and body.
        Action serve = () =>
        {
            HttpListenerContext context = server.GetContext();
            // Reading the body is what makes POST data come back; a GET has an empty body.
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] reply = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + context.Request.Url.Query + body);
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        };
        // Exactly three requests are served: the GET, the POST and the async GET. The call to port
        // 9 never reaches this server.
        Thread serving = new Thread(() => { serve(); serve(); serve(); });
        serving.Start();

        var query = new System.Collections.Generic.Dictionary<string, string> { { "a", "1" }, { "b", "2" } };
        Assert.Equal("a=1&b=2", HttpUtils.GetDicStringFormat(query));
        // HttpGet appends the dictionary as a query string.
        Assert.Equal("GET ?a=1&b=2", HttpUtils.HttpGet(url, query));
        // HttpPost_Dic sends the same text as the body, with no query.
        Assert.Equal("POST a=1&b=2", HttpUtils.HttpPost_Dic(url, query));
        string asyncReply = null;
        ManualResetEventSlim done = new ManualResetEventSlim();
        // The async call answers on another thread, so the test waits on an event for up to 5 s.
        HttpUtils.AsyncHttpGet(url, null, reply => { asyncReply = reply; done.Set(); });
        Assert.True(done.Wait(5000));
        // Null parameters give no query, so only the method and a space come back.
        Assert.Equal("GET ", asyncReply);
        // A closed port gives an empty string instead of an exception.
        Assert.Equal(string.Empty, HttpUtils.HttpGet("http://127.0.0.1:9/", null));
        Assert.NotEqual(HttpUtils.GuidToLongID(), HttpUtils.GuidToLongID());
        Assert.NotEqual(HttpUtils.GuidTo16String(), HttpUtils.GuidTo16String());
        Assert.True(serving.Join(5000));
    }

    [Fact]
    public void SelectionFrameFollowsTheDrag()
    {
        GameObject go = new GameObject("Selector");
        // Kept inactive until selectionRect is set, so the component does not wake before it has
        // its box.
        go.SetActive(false);
        RectTransform box = new GameObject("Box").AddComponent<RectTransform>();
        go.AddComponent<SelectionFrame>().selectionRect = box;
        go.SetActive(true);
        // The pointer goes down at (100, 300) and is dragged to (160, 200).
        EngineHost.SetPointer(new Vector2(100, 300), true);
        Frames(1);
        EngineHost.SetPointer(new Vector2(160, 200), true);
        Frames(1);
        Assert.True(box.gameObject.activeSelf);
        // The pivot is top-left and the box sits at the drag start. Its size is |160 - 100| by
        // |300 - 200| = 60 by 100.
        Assert.Equal(new Vector2(0, 1), box.pivot);
        Assert.Equal(new Vector3(100, 300, 0), box.position);
        Assert.Equal(new Vector2(60, 100), box.sizeDelta);
        Assert.Equal(Vector3.one, box.localScale);
        EngineHost.SetPointer(new Vector2(40, 400), true);
        Frames(1);
        // Dragging to (40, 400), left of and above the start, flips the box with a scale of -1 on
        // both axes.
        Assert.Equal(new Vector3(-1, -1, 1), box.localScale);
        EngineHost.SetPointer(new Vector2(40, 400), false);
        // Two frames after release the box is hidden.
        Frames(2);
        Assert.False(box.gameObject.activeSelf);
    }

    [Fact]
    public void ClickTestLogsClickedLinkWhileEnabled()
    {
        GameObject go = Make("Links", typeof(InlineText), typeof(ClickTest));
        InlineText text = go.GetComponent<InlineText>();
        text.text = "<a href=beer>Beer</a> or <a href=bar>Bar</a>";
        // Links are numbered in text order, so index 1 is the bar link; its href and id are
        // printed.
        Assert.Contains("点击了 bar  id:1", Printed(() => text.ClickLink(1)));
        // With ClickTest disabled nothing is printed, so it reacts only while enabled.
        go.GetComponent<ClickTest>().enabled = false;
        Assert.DoesNotContain("点击了", Printed(() => text.ClickLink(0)));
    }

    [Fact]
    public void IsSameOrSubclassOf()
    {
        // Singleton<UFTimerManager> is a base of UFTimerManager, and a type also matches itself.
        Assert.True(typeof(UFTimerManager).IsSameOrSubclassOf(typeof(Singleton<UFTimerManager>)));
        Assert.True(typeof(UFTimerManager).IsSameOrSubclassOf(typeof(UFTimerManager)));
        Assert.False(typeof(MonoBehaviour).IsSameOrSubclassOf(typeof(UFTimerManager)));
        Assert.False(typeof(InlineText.HrefClickEvent).IsSameOrSubclassOf(typeof(IDisposable)));
    }

    [Fact]
    public void ContainerSurvivesSceneLoadsOnlyOnce()
    {
        // The flag lives for the whole process; start from a fresh run's value, as another test's
        // scene may already have set it.
        FieldInfo flag = typeof(ScriptsContainer).GetField("setDontDestroy", BindingFlags.NonPublic | BindingFlags.Static);
        object before = flag.GetValue(null);
        flag.SetValue(null, false);
        try
        {
            GameObject first = Make("ScriptsContainer", typeof(ScriptsContainer));
            Frames(1);
            // The first container has marked itself to survive, so unloading the scene keeps it.
            EngineHost.UnloadScene();
            Assert.True(first != null);
            GameObject second = Make("ScriptsContainer", typeof(ScriptsContainer));
            Frames(1);
            EngineHost.UnloadScene();
            Assert.True(first != null);
            // The second container is destroyed on unload because the static flag is already set.
            // A destroyed Unity object compares equal to null.
            Assert.True(second == null);
        }
        finally
        {
            flag.SetValue(null, before);
        }
    }

    [Fact]
    public void ThreadLoomRunsQueuedWorkOnMainThread()
    {
        Make("Loom", typeof(UFThreadLoom));
        int mainThread = Thread.CurrentThread.ManagedThreadId, ranOn = 0;
        // The worker only queues the action, and nothing runs on the worker thread itself.
        Thread worker = new Thread(() => UFThreadLoom.QueueOnMainThread(() => ranOn = Thread.CurrentThread.ManagedThreadId));
        worker.Start();
        worker.Join();
        // Still 0 after the worker has finished, because queued work waits for a frame.
        Assert.Equal(0, ranOn);
        Frames(1);
        // The next frame runs it on the test's thread, which is the thread driving the engine.
        Assert.Equal(mainThread, ranOn);
    }
}
