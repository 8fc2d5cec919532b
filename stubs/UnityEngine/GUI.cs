// Stand-in for Unity's immediate-mode GUI: controls are recorded and answer what the host pressed or typed.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Draws nothing: each control only adds a line to EngineHost.GuiDrawn. A TextField is keyed by
    /// the last Label's text, with a count added from the second field on (label, then "label 2"),
    /// and DragWindow does nothing, unlike Unity's GUI.
    /// </summary>
    public class GUI
    {
        public delegate void WindowFunction(int id);

        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        static string lastLabel;   // names the TextFields after it
        static int fieldsAfterLabel;
        static GUISkin current = new GUISkin();

        public static GUISkin skin { get { return current; } set { current = value ?? new GUISkin(); } }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Draw("Window " + text);
            func?.Invoke(id);
            return clientRect;
        }

        public static void Box(Rect position, string text) { Draw("Box " + text); }

        public static void Label(Rect position, string text)
        {
            Draw("Label " + text);
            lastLabel = text;
            fieldsAfterLabel = 0;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            string name = lastLabel ?? "";
            if (++fieldsAfterLabel > 1) name += " " + fieldsAfterLabel;
            if (typed.TryGetValue(name, out string entered)) text = maxLength > 0 && entered.Length > maxLength ? entered.Substring(0, maxLength) : entered;
            Draw("TextField " + name + " = " + text);
            return text;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            if (pressed.Contains(text)) value = !value;
            Draw("Toggle " + text + (value ? " on" : " off"));
            return value;
        }

        public static bool Button(Rect position, string text)
        {
            Draw("Button " + text);
            return pressed.Contains(text);
        }

        public static void DragWindow() { }

        internal static void BeginCall()
        {
            lastLabel = null;
            fieldsAfterLabel = 0;
        }

        static void Draw(string what) { EngineHost.GuiDrawn.Add(what); }
    }

    public class GUISkin : Object
    {
        public GUIStyle textField { get; set; } = new GUIStyle();
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public enum TextAnchor { MiddleCenter = 4 }
}
