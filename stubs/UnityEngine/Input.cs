// Stand-in for Unity's UnityEngine.Input and KeyCode: buttons by name, keys, axes and the mouse, all set by
// the host (SetButton, SetKey, SetAxis, SetMouse, SetMouseButton). A "down" or "up" is seen in the frame
// after the change, and cleared at the end of that frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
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
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetButton(string buttonName) => buttons.held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => buttons.up.Contains(buttonName);
        public static bool GetKey(KeyCode key) => keys.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keys.up.Contains(key);
        public static bool GetMouseButton(int button) => mouse.held.Contains(button);
        public static bool GetMouseButtonDown(int button) => mouse.down.Contains(button);
        public static bool GetMouseButtonUp(int button) => mouse.up.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        // Host side.
        public static void SetButton(string name, bool held) => buttons.Set(name, held);
        public static void SetKey(KeyCode key, bool held) => keys.Set(key, held);
        public static void SetMouseButton(int button, bool held) => mouse.Set(button, held);
        public static void SetMouse(Vector3 pos) => mousePosition = pos;
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame() { buttons.EndFrame(); keys.EndFrame(); mouse.EndFrame(); }
        internal static void Reset()
        {
            buttons.Reset(); keys.Reset(); mouse.Reset();
            axes.Clear();
            mousePosition = default;
        }
    }
}
