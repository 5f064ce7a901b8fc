// The start: does Unity's part for the game's scripts and no more. It builds the scene and the
// prefabs from the game's own components with their inspector values (built inactive, fields set,
// then activated together, as a scene load does), runs frames at 60 per second, and reads one
// command a line from standard input:
//   wait SECONDS | press X Y | drag X Y | release | key NAME | click PATH | send PATH METHOD [ARG]
//   show PATH | quit
// PATH is a path of object names from a root, e.g. RootCanvas/Normal/MenuForm(Clone)/StartButton.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityFramework.UI;

static class Program
{
    const float Frame = 1f / 60f;

    static void Main(string[] args)
    {
        string root = args.Length > 0 ? args[0] : Scene.FindRoot();
        string save = args.Length > 1 ? args[1] : Path.Combine(root, "example", "save");
        EngineHost.Reset(Path.Combine(root, "src"), save);
        EngineHost.LoadScene(Scene.Build());

        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double next = 0;
        double waitUntil = 0;
        double now = 0;
        while (true)
        {
            string line;
            if (now >= waitUntil && lines.TryTake(out line))
            {
                Console.WriteLine("> " + line);
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                if (words[0] == "wait") waitUntil = now + float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                else Command(words);
            }
            else if (lines.IsCompleted && now >= waitUntil) break;

            // One frame after each command, so that a press and a release fall in different frames.
            double sleep = next - clock.Elapsed.TotalSeconds;
            if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
            next += Frame;
            now += Frame;
            EngineHost.RunFrame(Frame);
        }
        EngineHost.Quit();
    }

    static void Command(string[] words)
    {
        try
        {
            switch (words[0])
            {
                case "press":
                case "drag":
                    EngineHost.SetPointer(new Vector2(float.Parse(words[1]), float.Parse(words[2])), true);
                    break;
                case "release":
                    EngineHost.SetPointer(Input.mousePosition, false);
                    break;
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    break;
                case "click":
                    Target(words[1]).GetComponent<Button>().onClick.Invoke();
                    break;
                case "send":
                    Target(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "show":
                    GameObject go = Target(words[1]);
                    Text text = go.GetComponent<Text>();
                    Console.WriteLine(words[1] + ": " + (go.activeInHierarchy ? "shown" : "hidden")
                        + (text != null ? " \"" + text.text + "\"" : ""));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    static GameObject Target(string path)
    {
        GameObject go = EngineHost.Find(path);
        if (go == null) throw new ArgumentException("no object at " + path);
        return go;
    }
}
