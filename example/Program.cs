// Runs the game on the engine stand-in at real-time pace. Keys come from standard input, one name
// a line (left, right, up, down, a, d, enter, esc), each held down for a moment; `screen` prints
// every text on screen and the selected object. End of input ends the run.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Loads one scene, the first argument or menu, then loops: each pass hands at most one input step
/// to Input, runs one Engine.Frame and sleeps. A background thread queues standard input so frames
/// keep running while no line waits. Screen and its helpers walk the live object tree for visible
/// texts and the selection.
/// </summary>
public static class Program
{
    /// <summary>
    /// 0.02 seconds of game time a frame, with the same 20 ms sleep after each, so at most 50
    /// frames a second.
    /// </summary>
    private const float FrameTime = 0.02f;

    private static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow,
        ["down"] = KeyCode.DownArrow, ["a"] = KeyCode.A, ["d"] = KeyCode.D, ["enter"] = KeyCode.Return,
        ["esc"] = KeyCode.Escape
    };

    public static void Main(string[] args)
    {
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (var line = System.Console.ReadLine(); line != null; line = System.Console.ReadLine())
                lines.Add(line.Trim());
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "menu");
        var held = KeyCode.None;
        var frames = 0;
        // A key is held for six frames (the pass that takes its line plus five countdown passes),
        // released on the seventh, and five more passes run before the next line is taken: twelve
        // frames a key. The loop ends only after that pause.
        while (held != KeyCode.None || frames > 0 || !lines.IsCompleted)
        {
            if (frames > 0) frames--;
            else if (held != KeyCode.None)
            {
                Input.SetKey(held, false);
                held = KeyCode.None;
                frames = 5;
            }
            else if (lines.TryTake(out var line))
            {
                // `screen` prints at once and starts no countdown. A name not in Keys makes
                // TryGetValue set held to KeyCode.None, so that line is skipped.
                if (line == "screen") Print();
                else if (Keys.TryGetValue(line, out held))
                {
                    Input.SetKey(held, true);
                    frames = 5;
                }
            }
            Engine.Frame(FrameTime);
            Thread.Sleep((int)(FrameTime * 1000));
        }
    }

    // The renderer's plain stand-in: what a player would see.
    public static IEnumerable<string> Screen()
    {
        foreach (var go in Engine.Roots.SelectMany(Tree))
        {
            var text = go.GetComponent<TMP_Text>();
            // Shown rejects a text under a disabled Canvas on itself or any ancestor. Only the
            // first maxVisibleCharacters characters print: "Hello" with 3 gives "Hel".
            if (text && text.isActiveAndEnabled && text.text != "" && Shown(go.transform))
                yield return $"{Path(go.transform)}: {text.text.Substring(0, System.Math.Min(text.text.Length, text.maxVisibleCharacters))}";
        }
        var selected = EventSystem.current ? EventSystem.current.currentSelectedGameObject : null;
        yield return "selected: " + (selected ? Path(selected.transform) : "none");
    }

    private static void Print()
    {
        foreach (var line in Screen()) System.Console.WriteLine(line);
    }

    private static IEnumerable<GameObject> Tree(GameObject go)
    {
        yield return go;
        for (var i = 0; i < go.transform.childCount; i++)
            foreach (var child in Tree(go.transform.GetChild(i).gameObject))
                yield return child;
    }

    private static bool Shown(Transform t) => t == null || (!(t.GetComponent<Canvas>() is Canvas c) || c.enabled) && Shown(t.parent);

    private static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
