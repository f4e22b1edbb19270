// Stand-in for Unity's UnityEngine.Input and KeyCode: buttons by name, keys and the mouse, all set by the
// host (SetButton, SetKey, SetMouse, SetMouseButton). A "down" or "up" is seen in the frame after the
// change, and cleared at the end of that frame. The host moves no axis (the scroll wheel stays still).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97, D = 100, S = 115, W = 119,
    }

    public static class Input
    {
        class States<T>
        {
            public readonly HashSet<T> held = new HashSet<T>(), down = new HashSet<T>(), up = new HashSet<T>();
            public void Set(T key, bool value)
            {
                if (value ? held.Add(key) : held.Remove(key)) (value ? down : up).Add(key);
            }
            public void EndFrame() { down.Clear(); up.Clear(); }
            public void Reset() { held.Clear(); EndFrame(); }
        }

        static readonly States<string> buttons = new States<string>();
        static readonly States<KeyCode> keys = new States<KeyCode>();
        static readonly States<int> mouse = new States<int>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetButton(string buttonName) => buttons.held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.down.Contains(buttonName);
        public static bool GetKey(KeyCode key) => keys.held.Contains(key);
        public static bool GetMouseButton(int button) => mouse.held.Contains(button);
        public static bool GetMouseButtonDown(int button) => mouse.down.Contains(button);
        public static bool GetMouseButtonUp(int button) => mouse.up.Contains(button);
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;

        // Host side.
        public static void SetButton(string name, bool held) => buttons.Set(name, held);
        public static void SetKey(KeyCode key, bool held) => keys.Set(key, held);
        public static void SetMouseButton(int button, bool held) => mouse.Set(button, held);
        public static void SetMouse(Vector3 pos) => mousePosition = pos;

        internal static void EndFrame() { buttons.EndFrame(); keys.EndFrame(); mouse.EndFrame(); }
        internal static void Reset()
        {
            buttons.Reset(); keys.Reset(); mouse.Reset();
            mousePosition = default;
        }
    }
}
