// Stand-in for the Unity player: a play session, driven by typed commands (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public partial class GameHost
{
    public const float Settle = 1.5f;   // game time run after each command (menu slides take 0.9 s)
    public bool Ended { get; private set; }
    bool mouseHeld;
    int errorsSeen;

    // playerData: persistentDataPath (null: the default)
    public GameHost(string playerData = null)
    {
        EngineHost.Reset();
        FreshStatics();
        EngineHost.PersistentDataPath = playerData;
        Scenes.Fill();
        EngineHost.MousePosition = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
        Guard(() => {
            EngineHost.LoadScene("0");
            Run(Settle);
        });
    }

    // One command; returns its message and the screen.
    public string Command(string line)
    {
        line = (line ?? "").Trim();
        if (line.Length == 0 || line.StartsWith("#")) return "";
        if (Ended) return "(the game has ended)\n";
        int sp = line.IndexOf(' ');
        string verb = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
        string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        string msg = null;
        Guard(() => {
            msg = Act(verb, arg);
            // Game time moves only inside a command, Settle seconds at a time (75 frames at the
            // 0.02 s frame). It stands still between commands, unlike a running Unity player,
            // whose frames go on without waiting for input.
            if (verb != "wait" && (msg == null || verb == "cell")) Run(Settle);   // a missed cell settles too
        });
        var sb = new StringBuilder();
        if (msg != null) sb.Append(msg).Append('\n');
        if (Ended) return sb.Append("(the window closed)\n").Append(NewErrors()).ToString();
        return sb.Append(Screen()).ToString();
    }

    // Does the command; returns null, or what went wrong.
    string Act(string verb, string arg)
    {
        switch (verb) {
            case "click":
                // The object is picked by name and the mouse position is left as it was, so
                // OnMouseOver and OnMouseDown reach an object that Unity would only pick from the
                // collider under the pointer.
                if (arg.Length > 0 && Point(arg) is string notFound) return notFound;
                Click(0);
                return null;
            case "press":
                if (arg.Length > 0 && Point(arg) is string notPressed) return notPressed;
                EngineHost.MouseDown(0);
                mouseHeld = true;
                return null;
            case "release":
                EngineHost.MouseUp(0);
                mouseHeld = false;
                return null;
            case "mouse":
                var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                    || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) return "usage: mouse X Y";
                EngineHost.MousePosition = new Vector3(x, y, 0);
                // Outside a mini-game PieceAt gives null, so moving the mouse clears the pointed
                // object, where Unity would find whatever collider lies under those pixels.
                if (!mouseHeld) EngineHost.Pointed = PieceAt(x, y);
                return null;
            case "key":
                var keys = new List<KeyCode>();
                foreach (var k in arg.Split('+', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) {
                    if (!Enum.TryParse<KeyCode>(k, true, out var code) || int.TryParse(k, out _)) return "no such KeyCode: " + k;
                    keys.Add(code);
                }
                if (keys.Count == 0) return "usage: key KEYCODE[+KEYCODE]";
                for (int i = 0; i < keys.Count - 1; i++) EngineHost.KeyDown(keys[i]);
                if (keys.Count > 1) Frames(1);
                EngineHost.KeyDown(keys[keys.Count - 1]);
                Frames(1);
                for (int i = keys.Count - 1; i >= 0; i--) EngineHost.KeyUp(keys[i]);
                return null;
            case "type":
                foreach (char c in arg) {
                    EngineHost.InputString = c.ToString();
                    Frames(1);
                }
                return null;
            case "scroll":
                if (!int.TryParse(arg, out var steps)) return "usage: scroll N";
                EngineHost.ScrollWheel = steps / 10f;
                return null;
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) || s < 0) return "usage: wait SECONDS";
                Run(s);
                return null;
            case "gui":
                int eq = arg.IndexOf('=');
                if (arg.Length == 0) return "usage: gui LABEL or gui LABEL=TEXT";
                if (eq < 0) EngineHost.GuiPress(arg);
                else EngineHost.GuiType(arg.Substring(0, eq).Trim(), arg.Substring(eq + 1));
                return null;
            case "focus":
                if (arg != "off" && arg != "on") return "usage: focus off|on";
                EngineHost.Focus(arg == "on");
                return null;
            case "quit":
                Application.Quit();   // OnApplicationQuit reaches O_Menu, which saves
                Ended = true;
                return null;
            case "cell":
                return Cell(arg);
            default:
                return "unknown command: " + verb + " (click, press, release, mouse, key, type, wait, scroll, gui, cell, focus, quit)";
        }
    }

    // What the player sees now.
    public string Screen()
    {
        var sb = new StringBuilder();
        var roots = EngineHost.Roots().ToList();
        var menu = roots.FirstOrDefault(r => r.name == "_Menu");
        sb.Append($"--- t={Time.time:0.00}s  menuLevel {O_Menu.menuLevel}  roots: ")
          .Append(string.Join(", ", roots.Where(Live).Select(r => r.name))).Append('\n');
        if (menu != null)
            sb.Append("tables: ").Append(string.Join(", ", Children(menu)
                .Where(c => c.name.StartsWith("M_") && c.name != "M_BG" && Live(c)).Select(c => c.name))).Append('\n');
        foreach (SpriteTextMesh t in Components(roots, typeof(SpriteTextMesh)))
            if (t.Text != "" && EngineHost.IsSeen(t.gameObject)) sb.Append("  ").Append(t.gameObject.name).Append(": ").Append(t.Text ?? "(null)").Append('\n');
        sb.Append("buttons: ").Append(string.Join(", ", Clickable(roots).Select(g => g.name).Distinct())).Append('\n');
        if (EngineHost.GuiDrawn.Count > 0) sb.Append("gui: ").Append(string.Join(" | ", EngineHost.GuiDrawn)).Append('\n');
        PrintField(sb);
        PrintHint(sb);
        PrintMiniGame(sb);
        return sb.Append(NewErrors()).ToString();
    }

    // The game's static fields as a new process has them (the tests run many sessions).
    static Dictionary<FieldInfo, object> initialStatics;
    static void FreshStatics()
    {
        if (initialStatics == null) {
            initialStatics = new Dictionary<FieldInfo, object>();
            const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var type in typeof(O_Menu).Assembly.GetTypes())
                if (!type.IsGenericTypeDefinition && !type.Name.Contains('<'))
                    foreach (var f in type.GetFields(all))
                        if (!f.IsLiteral && !f.IsInitOnly && !f.Name.Contains('<')) initialStatics[f] = f.GetValue(null);
        }
        foreach (var (f, v) in initialStatics)
            f.SetValue(null, v is Array a ? a.Clone() : v is ICloneable c && v is not UnityEngine.Object ? c.Clone() : v);
    }

    static IEnumerable<GameObject> Children(GameObject go)
    {
        foreach (Transform t in go.transform) yield return t.gameObject;
    }

    static bool Live(GameObject go) => EngineHost.IsLive(go);

    static IEnumerable<Component> Components(IEnumerable<GameObject> roots, Type type) =>
        roots.SelectMany(r => r.GetComponentsInChildren(type)).Where(c => Live(c.gameObject));

    // What Physics.Linecast can hit.
    static IEnumerable<GameObject> Clickable(IEnumerable<GameObject> roots) =>
        Components(roots, typeof(Collider)).Select(c => c.gameObject).Distinct().Where(EngineHost.IsClickable);

    string Point(string name)
    {
        var go = Clickable(EngineHost.Roots()).FirstOrDefault(g => g.name == name);
        if (go == null) return "nothing clickable named " + name;
        EngineHost.Pointed = go;
        return null;
    }

    void Click(int button)
    {
        EngineHost.MouseDown(button);
        // A click here always holds the button for exactly two frames of game time, 0.04 s at the
        // default frame, with no pointer travel in between.
        Frames(2);
        EngineHost.MouseUp(button);
        mouseHeld = false;
    }

    void Frames(int n) { for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Frame(); }

    void Run(float seconds) { if (seconds > 0) EngineHost.Run(seconds); }

    // An exception is kept and the session goes on, as in Unity.
    void Guard(Action a)
    {
        try { a(); }
        catch (Exception e) { EngineHost.Errors.Add(e); }
        if (EngineHost.QuitRequested) Ended = true;
    }

    // Exceptions since the last screen, each once with its count.
    string NewErrors()
    {
        var seen = new List<string>();
        for (; errorsSeen < EngineHost.Errors.Count; errorsSeen++) {
            var e = EngineHost.Errors[errorsSeen];
            var trace = (e.StackTrace ?? "").Split('\n');
            var at = trace.FirstOrDefault(l => l.Contains(" in ")) ?? trace[0];
            seen.Add(e.GetType().Name + ": " + e.Message + " " + at.Trim());
        }
        return string.Concat(seen.GroupBy(x => x).Select(g => "! " + g.Key + (g.Count() > 1 ? " (x" + g.Count() + ")" : "") + "\n"));
    }
}
