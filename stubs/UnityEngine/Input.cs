// Stand-in for the Unity engine: mouse, keys and touches, set by the host between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    // Set* change the held state; the edge (Down/Up) lasts for the next frame only.
    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>
        /// Touches stay until the host removes them or Engine.Reset clears them; in Unity the list
        /// holds only this frame's fingers, and an ended touch drops out on the next frame.
        /// </summary>
        public static readonly List<Touch> touches = new List<Touch>();
        static readonly bool[] mouse = new bool[3];
        static readonly HashSet<int> mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keyDown = new HashSet<KeyCode>(), keyUp = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static void AddTouch(Touch t) => touches.Add(t);

        public static bool GetMouseButton(int button) => mouse[button];
        public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);
        public static void SetMouseButton(int button, bool down)
        {
            if (mouse[button] == down) return;
            mouse[button] = down;
            (down ? mouseDown : mouseUp).Add(button);
        }

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keyDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keyUp.Contains(key);
        public static void SetKey(KeyCode key, bool down)
        {
            if (down ? keys.Add(key) : keys.Remove(key)) (down ? keyDown : keyUp).Add(key);
        }

        internal static void EndFrame()
        {
            mouseDown.Clear(); mouseUp.Clear(); keyDown.Clear(); keyUp.Clear();
        }

        internal static void ResetState()
        {
            EndFrame();
            keys.Clear(); Array.Clear(mouse); touches.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
