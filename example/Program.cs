// The start: builds the scene, then runs frames and reads commands from standard input, one a line,
// printing every text shown on screen that changed (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        // Seeding from the tick count makes every run draw other random numbers. Reset also clears
        // the scene and reads PlayerPrefs back from Host.PrefsFile.
        Host.Reset(Environment.TickCount);
        Run(Console.In, Console.Out);
    }

    /// <summary>Plays the game from its start on the commands read, writing the changed texts.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        // Maps each text component to the text last printed for it. Print compares against this
        // map, so only changes are written.
        var shown = new Dictionary<Component, string>();
        Scene.Build();
        // This first frame starts the built scene, so the opening texts exist before the first
        // Print.
        Host.Step();
        Print(shown, output);
        string line;
        // Reading stops at end of input or as soon as a command makes the game quit. Host.Quit
        // afterwards delivers OnApplicationQuit if that has not happened yet.
        while (!Host.HasQuit && (line = input.ReadLine()) != null)
        {
            // Empty entries are dropped, so runs of spaces count as one. For example, "tap  Main
            // Camera" gives rest "Main Camera".
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string rest = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "wait":
                    // "wait 2" runs round(2 / frame length) frames. A non-number throws here and
                    // ends Run.
                    Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                // Two words after tap, the first a number (as in "tap 100 200"), make a press at
                // that screen point. Anything else falls to the next case, which takes rest as an
                // object name.
                case "tap" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var x):
                    Host.Press(x, float.Parse(words[2], CultureInfo.InvariantCulture));
                    // The press lasts one frame, and 0.1 s of frames follows so its effects play
                    // out before printing.
                    Host.Run(0.1f);
                    break;
                case "tap":
                    var target = GameObject.Find(rest);
                    // continue skips Print, since nothing ran.
                    if (target == null) { Console.Error.WriteLine("no object named " + rest); continue; }
                    Host.Tap(target);
                    Host.Run(0.1f);
                    break;
                case "key":
                    // Enum.Parse matches the KeyCode name case-sensitively and throws for an
                    // unknown one.
                    Host.Key(Enum.Parse<KeyCode>(rest));
                    Host.Run(0.1f);
                    break;
                case "type":
                    // The field's name must be one word here, unlike tap. For example, "type
                    // InputField Ann Lee" sets the text "Ann Lee".
                    var inputField = GameObject.Find(words[1])?.GetComponent<InputField>();
                    if (inputField == null) { Console.Error.WriteLine("no input field named " + words[1]); continue; }
                    inputField.text = string.Join(" ", words.Skip(2));
                    Host.Step();
                    break;
                case "offline":
                case "online":
                    Host.InternetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    Host.Step();
                    break;
                default:
                    Console.Error.WriteLine("unknown command: " + line);
                    continue;
            }
            Print(shown, output);
        }
        Host.Quit();
    }

    /// <summary>Texts on active objects that an Animator with its "Show" bool off does not hide.</summary>
    public static IEnumerable<(Component label, string text)> ShownTexts() =>
        from g in Host.ActiveObjects
        where !Hidden(g.transform)
        from c in new Component[] { g.GetComponent<TextMesh>(), g.GetComponent<Text>(), g.GetComponent<GUIText>() }
        where c != null
        select (c, c is TextMesh m ? m.text : c is Text t ? t.text : ((GUIText)c).text);

    static bool Hidden(Transform t)
    {
        var animator = t.GetComponent<Animator>();
        return animator != null && !animator.GetBool("Show") || t.parent != null && Hidden(t.parent);
    }

    static void Print(Dictionary<Component, string> shown, TextWriter output)
    {
        var now = ShownTexts().ToList();
        // Labels no longer shown are dropped first, so a label that reappears with its old text is
        // printed again.
        foreach (var gone in shown.Keys.Except(now.Select(n => n.label)).ToList()) shown.Remove(gone);
        foreach (var (label, text) in now)
        {
            // A known label prints only when its text changed, even to empty. A new label prints
            // unless its text is null or empty, so a TextMesh still at "" stays silent.
            if (shown.TryGetValue(label, out var before) ? before == text : string.IsNullOrEmpty(text)) continue;
            shown[label] = text;
            // Newlines are written as a literal \n, so each change stays on one output line.
            output.WriteLine(label.name + ": " + text.Replace("\n", "\\n"));
        }
        // Flushing after each command lets a reader on a pipe see that command's output at once.
        output.Flush();
    }
}
