/*
 * Shows a draggable in-game window over the entries of Antares.Console and feeds Unity's own log
 * messages into it. The log callback logs each message under "UNITY DEBUG" with a colour by
 * severity, and openKey toggles the window. ConsoleWindow lists entries with foldouts, blends each
 * row toward its A(0.25f) colour over LifeTime seconds and can drop messages older than _dethTime;
 * removals are collected during the loops and applied afterwards. Disabling clears all entries and
 * destroying unregisters the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Antares;
using Antares.Layout;
using System;
using Console = Antares.Console;


[AddComponentMenu("Antares/Useful scripts/Antares Console")]
public class AntaresConsoleRuntime : MonoBehaviour
{
    /// <summary>
    /// Seconds after a row's last update over which its colour blends toward the A(0.25f) colour.
    /// </summary>
    private const float LifeTime = 10f;
    /// <summary>
    /// Age in seconds after which Autoclear removes a message.
    /// </summary>
    private int _dethTime = 180;
    /// <summary>
    /// Maximum history rows shown per message.
    /// </summary>
    private const float HistorySteps = 128;

    public KeyCode openKey = KeyCode.BackQuote;
    private Vector2 _scroll;
    public Rect position = new Rect(10, 10, 512, 512);
    private bool _show;
    private bool _autoClear;

    public void Start()
    {
        // The handler stays registered until OnDestroy passes null.
        Application.RegisterLogCallback(LogCallback);
    }

    private void LogCallback(string condition, string stackTrace, LogType type)
    {
        Color log = Color.white;

        // Error, Exception and Assert show red, Warning yellow, anything else white.
        switch (type)
        {
            case LogType.Error:
            case LogType.Exception:
            case LogType.Assert: log = Color.red; break;
            case LogType.Warning: log = Color.yellow; break;
        }

        Console.Log("UNITY DEBUG", string.Format("{0} : {1}", type, condition), stackTrace, log);
    }

    private void OnGUI()
    {
        if (!_show) return;

        // Storing the returned rect keeps the window where the user dragged it.
        position = GUI.Window(3280704, position, ConsoleWindow, "Antares Console");
    }

    private void Update()
    {
        if (Input.GetKeyDown(openKey))
            _show = !_show;
    }

    private void ConsoleWindow(int windowID)
    {
        bool existObj = true;
        // Keys are collected here because removing from Console.entries inside its foreach would
        // throw.
        List<object> deleted = new List<object>();

        if (Console.entries == null)
        {
            Debug.Log("No Entries Dictionary");
            return;
        }

        DrawHeader();

        _scroll = GUI.BeginScrollView(new Rect(0, 45, position.width - 5, position.height - 50), _scroll, new Rect(0, 5, position.width - 20, 5000), false, true);

        // Draw lines
        foreach (var item in Console.entries)
        {
            // temp is the remaining fade time in ms × 0.01, so LifeTime / temp grows toward 1: 5 s
            // left gives 10 / 50 = 0.2 of the blend, 1 s left gives 1. Once the whole-second part
            // reaches 0 the A(0.25f) colour is used directly.
            double temp = ((item.Value.lastTime.AddSeconds(LifeTime) - DateTime.Now).TotalMilliseconds) * 0.01;
            GUI.color = (item.Value.lastTime.AddSeconds(LifeTime) - DateTime.Now).Seconds > 0 ? Color.Lerp(item.Value.color, item.Value.color.A(0.25f), (float)(LifeTime / temp)) : item.Value.color.A(0.25f);

            using (new Horizontal())
            {
                if (existObj =  (item.Value.owner != null))
                    item.Value.open = GUILayout.Toggle(item.Value.open, string.Format("{0}, ({1}) (Events : {2})", item.Key, item.Value.owner != null ? item.Value.owner.name : "non MonoBehaviour", item.Value.GetMessageHolder().Count));
                else
                {
                    // An entry with a missing owner is dropped unless it is flagged noMonobeh.
                    if (!item.Value.noMonobeh)
                        deleted.Add(item.Key);
                }
            }

            // Entries with no messages left are removed too.
            if (item.Value.GetMessageHolder().Count == 0)
                deleted.Add(item.Key);

            // Runs on Repaint only, once per frame; expired keys are gathered first and removed
            // after the inner loop so the holder is not changed while being enumerated.
            if (_autoClear && Event.current.type == EventType.Repaint)
            {
                List<string> autoClearer = null;
                foreach (var gep in item.Value.GetMessageHolder())
                {
                    TimeSpan diff = (DateTime.Now - gep.Value.lastTime);
                    if (diff.TotalSeconds > _dethTime)
                    {
                        if (autoClearer == null)
                            autoClearer = new List<string>();
                        autoClearer.Add(gep.Key);
                    }
                }
                if (autoClearer != null)
                {
                    foreach (var clr in autoClearer)
                    {
                        item.Value.RemoveEntry(clr);
                    }
                }
            }

            if (item.Value.open)
            {
                foreach (var gep in item.Value.GetMessageHolder())
                {
                    GUI.color = Color.white;
                    gep.Value.open = GUILayout.Toggle(gep.Value.open, new GUIContent(string.Format("Show History (messages : {0})", gep.Value.history.Count), "Show last 128 records"));

                    using (new Horizontal())
                    {
                        // Time of day as unpadded hours:minutes:seconds:milliseconds.
                        string timeGen = string.Format("{0}:{1}:{2}:{3}", gep.Value.lastTime.TimeOfDay.Hours, gep.Value.lastTime.TimeOfDay.Minutes, gep.Value.lastTime.TimeOfDay.Seconds, gep.Value.lastTime.Millisecond);
                        GUILayout.Label(timeGen, GUILayout.Width(90));
                        temp = ((gep.Value.lastTime.AddSeconds(LifeTime) - DateTime.Now).TotalMilliseconds) * 0.01;
                        GUI.color = (gep.Value.lastTime.AddSeconds(LifeTime) - DateTime.Now).Seconds > 0 ? Color.Lerp(gep.Value.color, gep.Value.color.A(0.25f), (float)(LifeTime / temp)) : gep.Value.color.A(0.25f);

                        GUILayout.Label(string.Format("{0}\n{1}", gep.Key, gep.Value.Value));

                        GUILayout.Space(-60);
                        GUI.color = Color.white;
                    }

                    if (gep.Value.open)
                    {
                        gep.Value.scroll = GUILayout.BeginScrollView(gep.Value.scroll, false, true, GUI.skin.horizontalScrollbar, GUI.skin.verticalScrollbar, GUI.skin.textArea, GUILayout.Width(position.width - 45), GUILayout.MinHeight(256));

                        int his = 0;
                        foreach (var h in gep.Value.history)
                        {
                            using (new Horizontal())
                            {
                                string timeGen = string.Format("{0}:{1}:{2}:{3}", h.lastTime.TimeOfDay.Hours, h.lastTime.TimeOfDay.Minutes, h.lastTime.TimeOfDay.Seconds, h.lastTime.Millisecond);
                                GUILayout.Label(timeGen, GUILayout.Width(100));
                                GUILayout.TextArea(string.Format("{0}\n{1}", gep.Key, h.Value));
                                // Stops after HistorySteps rows; the break still runs the
                                // Horizontal scope's Dispose.
                                if (++his == HistorySteps) break;
                            }
                        }

                        GUILayout.EndScrollView();

                        GUILayout.FlexibleSpace();
                    }
                    GUI.color = Color.white;
                    GUILayout.Box(string.Empty, GUILayout.Height(-1), GUILayout.ExpandWidth(true));
                }
                GUI.color = Color.white;
            }
        }


        // Removal waits for the end of Repaint so the Layout and Repaint passes of one frame see
        // the same entries.
        if (Event.current.type == EventType.Repaint && deleted.Count > 0)
        {
            foreach (var delEntry in deleted)
            {
                if (Console.entries.ContainsKey(delEntry))
                    Console.entries.Remove(delEntry);
            }
            deleted.Clear();
        }

        GUI.EndScrollView();
        // With no rect argument, the whole window area acts as the drag handle.
        GUI.DragWindow();
    }

    private void DrawHeader()
    {
        GUI.Box(new Rect(0, 0, position.width, 18), string.Empty);

        using (new Horizontal())
        {
            GUILayout.Space(10);
            if (GUILayout.Button(new GUIContent("Clear", "Clear all entries"), GUILayout.Width(60)))
            {
                Console.ClearAll();
            }
            if (GUILayout.Button(new GUIContent("Collapse", "Collaps all foldouts"), GUILayout.Width(70)))
            {
                // close all opened lines in console
                var collapse = Console.entries;
                // Closes only the entry foldouts; each message's history foldout keeps its state.
                foreach (var item in collapse)
                {
                    item.Value.open = false;
                }
                _scroll = Vector2.zero;
            }
            if (GUILayout.Button(new GUIContent("Close", "Close Antares Console"), GUILayout.Width(60)))
            {
                _show = false;
                _scroll = Vector2.zero;
            }
            using (new Vertical())
            {
                GUILayout.Space(1);
                using (new Horizontal())
                {
                    _autoClear = GUILayout.Toggle(_autoClear, "Autoclear");
                }
            }
        }
    }

    /// <summary>
    /// Entries are cleared whenever this component is disabled, which also happens before it is
    /// destroyed.
    /// </summary>
    private void OnDisable()
    {
        Console.ClearAll();
    }

    private void OnDestroy()
    {
        Application.RegisterLogCallback(null);
    }
}
