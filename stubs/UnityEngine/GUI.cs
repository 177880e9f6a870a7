// Stand-in for the Unity engine: immediate-mode GUI, recorded as the lines drawn in the last OnGUI pass (GUI.drawn) outside empty areas.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUISkin : Object { }

    public static class GUI
    {
        public class Line { public string text; public Color color; }
        public static readonly List<Line> drawn = new List<Line>();
        public static string typed = "";
        public static GUISkin skin;
        public static int depth;
        public static Color color = Color.white;
        internal static string focused, nextName;

        public static void Box(Rect position, string text) => Draw(text);
        public static void FocusControl(string name) => focused = name;
        public static void SetNextControlName(string name) => nextName = name;

        internal static void Draw(string text)
        {
            if (!GUILayout.emptyAreas.Contains(true)) drawn.Add(new Line { text = text, color = color });
            nextName = null;
        }

        // Each OnGUI call starts with the default colour, skin and depth.
        internal static void BeginCall() { color = Color.white; skin = null; depth = 0; }

        internal static void ResetState()
        {
            drawn.Clear(); typed = ""; focused = nextName = null; GUILayout.emptyAreas.Clear();
            BeginCall();
        }
    }

    public static class GUILayout
    {
        // Areas nest; what is drawn inside one of no width or height doesn't show.
        internal static readonly Stack<bool> emptyAreas = new Stack<bool>();
        public static void BeginArea(Rect screenRect) => emptyAreas.Push(screenRect.width <= 0 || screenRect.height <= 0);
        public static void EndArea() => emptyAreas.Pop();
        public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
        public static void EndScrollView() { }
        public static void Label(string text) => GUI.Draw(text);

        // The focused field (named by SetNextControlName) takes what the host typed (GUI.typed).
        public static string TextField(string text)
        {
            if (GUI.nextName != null && GUI.nextName == GUI.focused)
            {
                text += GUI.typed;
                GUI.typed = "";
            }
            GUI.Draw(text);
            return text;
        }
    }
}
