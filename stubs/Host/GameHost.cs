// The host standing in for the Unity player: one play session. It loads build scene 0 (the scripts load _Intro
// and _Gameplay themselves), feeds the player's input as typed commands and prints what the player would see.
// Used by Program.Main and by the tests.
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

    // playerData: the folder for Config.plist, Player_N_NAME/ and Scores.plist (persistentDataPath); null = default.
    public GameHost(string playerData = null)
    {
        EngineHost.Reset();
        FreshStatics();
        EngineHost.PersistentDataPath = playerData;
        Scenes.Fill();
        EngineHost.MousePosition = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
        Guard(() => { EngineHost.LoadScene("0"); Run(Settle); });
    }

    // Commands (one a line; names are object names, KEYCODE a UnityEngine.KeyCode name):
    //   click [NAME]     point at the live object NAME that has a collider, press and release the left
    //                    button (held for 2 frames); without NAME: press and release wherever the pointer is
    //   press [NAME]     the left button down (over NAME, pointed as by click), and it stays held
    //   mouse X Y        move the pointer to screen pixels X Y; while the button is held the pressed object stays
    //                    pointed (a drag: `press bSoundVolume`, `mouse 600 300`, `release`), else the mini-game piece
    //                    listed under those pixels is pointed (PieceAt), or nothing
    //   release          the left button up
    //   key K[+K2...]    keys down then up; a combo (LeftAlt+F4) holds all, the last one pressed a frame later
    //   type TEXT        one character of Input.inputString a frame
    //   scroll N         turn the mouse wheel N steps (Input.GetAxis("Mouse ScrollWheel") 0.1 a step, one frame)
    //   wait SECONDS     run that much game time (and no more)
    //   gui LABEL        press the OnGUI Button/Toggle with that text; gui LABEL=TEXT types into that TextField
    //   focus off|on     the window loses / gets back focus: OnApplicationFocus(false / true) goes to the game
    //   quit             the window closes: Application.Quit, the game's OnApplicationQuit runs, the session ends
    // Every command but wait and quit then runs Settle seconds of frames. Returns the message and the screen.
    public string Command(string line)
    {
        line = (line ?? "").Trim();
        if (line.Length == 0 || line.StartsWith("#")) return "";
        if (Ended) return "(the game has ended)\n";
        int sp = line.IndexOf(' ');
        string verb = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
        string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        string msg = null;
        bool settle = true;
        Guard(() => {
            switch (verb) {
                case "click":
                    if (arg.Length > 0 && (msg = Point(arg)) != null) { settle = false; break; }
                    EngineHost.MouseDown(0); Frames(2); EngineHost.MouseUp(0); mouseHeld = false;
                    break;
                case "press":
                    if (arg.Length > 0 && (msg = Point(arg)) != null) { settle = false; break; }
                    EngineHost.MouseDown(0); mouseHeld = true;
                    break;
                case "release":
                    EngineHost.MouseUp(0); mouseHeld = false;
                    break;
                case "mouse":
                    var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                        || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) {
                        msg = "usage: mouse X Y"; settle = false; break;
                    }
                    EngineHost.MousePosition = new Vector3(x, y, 0);
                    if (!mouseHeld) EngineHost.Pointed = PieceAt(x, y);
                    break;
                case "key":
                    var keys = new List<KeyCode>();
                    foreach (var k in arg.Split('+', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) {
                        if (Enum.TryParse<KeyCode>(k, true, out var code) && !int.TryParse(k, out _)) keys.Add(code);
                        else { msg = "no such KeyCode: " + k; break; }
                    }
                    if (msg != null || keys.Count == 0) { msg ??= "usage: key KEYCODE[+KEYCODE]"; settle = false; break; }
                    for (int i = 0; i < keys.Count - 1; i++) EngineHost.KeyDown(keys[i]);
                    if (keys.Count > 1) Frames(1);
                    EngineHost.KeyDown(keys[keys.Count - 1]); Frames(1);
                    for (int i = keys.Count - 1; i >= 0; i--) EngineHost.KeyUp(keys[i]);
                    break;
                case "type":
                    foreach (char c in arg) { EngineHost.InputString = c.ToString(); Frames(1); }
                    break;
                case "scroll":
                    if (!int.TryParse(arg, out var steps)) { msg = "usage: scroll N"; settle = false; break; }
                    EngineHost.ScrollWheel = steps / 10f;
                    break;
                case "wait":
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) || s < 0) { msg = "usage: wait SECONDS"; settle = false; break; }
                    Run(s); settle = false;
                    break;
                case "gui":
                    int eq = arg.IndexOf('=');
                    if (arg.Length == 0) { msg = "usage: gui LABEL or gui LABEL=TEXT"; settle = false; }
                    else if (eq < 0) EngineHost.GuiPress(arg);
                    else EngineHost.GuiType(arg.Substring(0, eq).Trim(), arg.Substring(eq + 1));
                    break;
                case "focus":
                    if (arg != "off" && arg != "on") { msg = "usage: focus off|on"; settle = false; break; }
                    EngineHost.Focus(arg == "on");
                    break;
                case "quit":
                    Application.Quit();   // OnApplicationQuit reaches O_Menu, which saves and quits (O_Menu.Quit)
                    Ended = true; settle = false;
                    break;
                default:
                    bool done = false;
                    FieldCommand(verb, arg, ref done, ref msg);   // cell X Y: a field cell by column and row
                    if (!done) { msg = "unknown command: " + verb + " (click, press, release, mouse, key, type, wait, scroll, gui, cell, focus, quit)"; settle = false; }
                    break;
            }
            if (settle) Run(Settle);
        });
        var sb = new StringBuilder();
        if (msg != null) sb.Append(msg).Append('\n');
        if (Ended) { sb.Append("(the window closed)\n"); return sb.Append(NewErrors()).ToString(); }
        return sb.Append(Screen()).ToString();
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
        PrintHint(sb);   // part 6: the hidden-object level
        PrintMiniGame(sb);
        return sb.Append(NewErrors()).ToString();
    }

    // ---- helpers ----
    // Each session is a new run of the player, so the game's static fields start as in a new process: the values
    // they had before the first session (taken then; game code has not run yet) are put back, arrays and
    // collections as fresh copies. Sessions in one process (the tests) stay apart.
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

    // What the cursor's raycast (Physics.Linecast on EngineHost.Pointed) can hit, by the engine's own rule.
    static IEnumerable<GameObject> Clickable(IEnumerable<GameObject> roots) =>
        Components(roots, typeof(Collider)).Select(c => c.gameObject).Distinct().Where(EngineHost.IsClickable);

    string Point(string name)
    {
        var go = Clickable(EngineHost.Roots()).FirstOrDefault(g => g.name == name);
        if (go == null) return "nothing clickable named " + name;
        EngineHost.Pointed = go;
        return null;
    }

    void Frames(int n) { for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Frame(); }

    void Run(float seconds) { if (seconds > 0) EngineHost.Run(seconds); }

    // A failure inside a frame is reported and the session goes on, as the Unity player logs and continues.
    void Guard(Action a)
    {
        try { a(); }
        catch (Exception e) { EngineHost.Errors.Add(e); }
        if (EngineHost.QuitRequested) Ended = true;
    }

    // Exceptions thrown by game code since the last printout (Unity logs them and goes on): what and where,
    // each once with its count (an exception in an Update comes every frame).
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
