// Stand-in for Unity's Input and KeyCode (UnityEngine): keys the host holds down (EngineHost.SetKey), read as Unity's keys, axes and buttons.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32,
        A = 97, B, C, D,
        M = 109, N,
        P = 112,
        S = 115,
        W = 119, X,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        // True in the frame the key goes down.
        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        // "Horizontal": right arrow or D is 1, left arrow or A is -1; "Vertical": up arrow or W is 1, down arrow or S is -1.
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal")
            {
                return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
            }
            if (axisName == "Vertical")
            {
                return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
            }
            return 0f;
        }

        static float Axis(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
        {
            float value = 0f;
            if (held.Contains(plus) || held.Contains(plus2))
            {
                value += 1f;
            }
            if (held.Contains(minus) || held.Contains(minus2))
            {
                value -= 1f;
            }
            return value;
        }

        // "Jump" is the space key.
        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Jump" && pressed.Contains(KeyCode.Space);
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key))
            {
                pressed.Add(key);
            }
            else if (!down)
            {
                held.Remove(key);
            }
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
        }
    }
}
