// Stands in for the Unity engine: Input, Touch, TouchPhase and KeyCode.
// The host and the tests set the input state; the frame step turns it into what scripts read:
//   Input.SetTouch(position[, fingerId])  puts a finger down or moves it (Began, then Moved or Stationary)
//   Input.EndTouch([fingerId])            lifts it (Ended for one frame, then gone)
//   Input.mousePosition = v; Input.SetMouseButton(button, down)
//   Input.SetKey(KeyCode, down); Input.SetButton(name, down); Input.SetAxis(name, value)
// What is set between frames shows from the next frame on (and still reads the same after it);
// a key, mouse button or touch "down"/"up" shows only in the frame it changes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        class Finger { public int id; public Vector2 pos, lastPos; public bool seen, lifted; public TouchPhase phase; }

        static readonly List<Finger> fingers = new List<Finger>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), frameKeys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static readonly HashSet<int> mouse = new HashSet<int>(), frameMouse = new HashSet<int>(), lastMouse = new HashSet<int>();
        static readonly HashSet<string> buttons = new HashSet<string>(), frameButtons = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>(), frameAxes = new Dictionary<string, float>();
        static Touch[] current = new Touch[0];

        public static void SetTouch(Vector2 position, int fingerId = 0)
        {
            var f = fingers.FirstOrDefault(x => x.id == fingerId && !x.lifted);
            if (f == null) fingers.Add(f = new Finger { id = fingerId, pos = position, lastPos = position });
            f.pos = position;
        }

        public static void EndTouch(int fingerId = 0)
        {
            var f = fingers.FirstOrDefault(x => x.id == fingerId && !x.lifted);
            if (f != null) f.lifted = true;
        }

        public static Vector3 mousePosition { get; set; }
        public static void SetMouseButton(int button, bool down) { if (down) mouse.Add(button); else mouse.Remove(button); }
        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
        public static void SetButton(string buttonName, bool down) { if (down) buttons.Add(buttonName); else buttons.Remove(buttonName); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int index) { return current[index]; }

        public static bool GetMouseButton(int button) { return frameMouse.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return frameMouse.Contains(button) && !lastMouse.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !frameMouse.Contains(button) && lastMouse.Contains(button); }
        public static bool GetKeyUp(KeyCode key) { return !frameKeys.Contains(key) && lastKeys.Contains(key); }
        public static bool GetButton(string buttonName) { return frameButtons.Contains(buttonName); }
        public static float GetAxisRaw(string axisName) { return frameAxes.TryGetValue(axisName, out var v) ? v : 0; }

        static void Take<T>(HashSet<T> last, HashSet<T> frame, HashSet<T> now)
        {
            last?.Clear(); last?.UnionWith(frame);
            frame.Clear(); frame.UnionWith(now);
        }

        internal static void BeginFrame()
        {
            foreach (var f in fingers)
            {
                f.phase = !f.seen ? TouchPhase.Began : f.lifted ? TouchPhase.Ended : f.pos != f.lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
                f.seen = true;
            }
            current = fingers.Select(f => new Touch { position = f.pos, phase = f.phase }).ToArray();
            Take(lastKeys, frameKeys, keys);
            Take(lastMouse, frameMouse, mouse);
            Take(null, frameButtons, buttons);
            frameAxes.Clear();
            foreach (var a in axes) frameAxes[a.Key] = a.Value;
        }

        internal static void EndFrame()
        {
            fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
            foreach (var f in fingers) f.lastPos = f.pos;
        }

        internal static void Reset()
        {
            fingers.Clear(); keys.Clear(); frameKeys.Clear(); lastKeys.Clear(); mouse.Clear(); frameMouse.Clear(); lastMouse.Clear();
            buttons.Clear(); frameButtons.Clear(); axes.Clear(); frameAxes.Clear();
            current = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
