// Stand-in of the Unity 4 engine (UnityEngine): Input, fed by the Host between frames.
// Written from the calls in src/, not Unity's code. As on a phone, the first touch also drives mouse button 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        LeftControl = 306,
        JoystickButton0 = 330,
        JoystickButton1 = 331,
        JoystickButton2 = 332,
        JoystickButton3 = 333,
        JoystickButton4 = 334,
        JoystickButton5 = 335,
        JoystickButton6 = 336,
        JoystickButton7 = 337,
        JoystickButton8 = 338,
        JoystickButton9 = 339,
        JoystickButton10 = 340,
        JoystickButton11 = 341,
        JoystickButton12 = 342,
        JoystickButton13 = 343,
        JoystickButton14 = 344,
        JoystickButton15 = 345,
        JoystickButton16 = 346,
        JoystickButton17 = 347,
        JoystickButton18 = 348,
        JoystickButton19 = 349
    }

    public struct Touch
    {
        /// <summary>
        /// Only position and phase are carried, whereas Unity's Touch also reports fingerId,
        /// deltaPosition, deltaTime and tapCount.
        /// </summary>
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public sealed class Gyroscope
    {
        /// <summary>
        /// Turning this on changes nothing else in the stub, unlike Unity, where it starts the
        /// device gyroscope.
        /// </summary>
        public bool enabled { get; set; }
        public Vector3 userAcceleration { get; internal set; }
    }

    public static class Input
    {
        private class Finger
        {
            public int id;
            public Vector2 position;
            public Vector2 lastPosition;
            public bool isNew = true;
            public bool released;
            public TouchPhase phase;
        }

        private static readonly List<Finger> fingers = new List<Finger>();
        private static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly bool[] mouseHeld = new bool[3];
        private static readonly bool[] mouseBefore = new bool[3];
        private static readonly bool[] mouseNow = new bool[3];
        private static Vector3 mouseHostPosition;
        private static readonly Gyroscope gyroscope = new Gyroscope();

        internal static string[] joystickNames = new string[0];

        public static int touchCount
        {
            get { return fingers.Count; }
        }

        public static Touch GetTouch(int index)
        {
            Finger f = fingers[index];
            return new Touch { position = f.position, phase = f.phase };
        }

        public static Vector3 mousePosition
        {
            get { return fingers.Count > 0 ? (Vector3)fingers[0].position : mouseHostPosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return mouseNow[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseNow[button] && !mouseBefore[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !mouseNow[button] && mouseBefore[button];
        }

        public static bool GetKey(KeyCode key)
        {
            return keysNow.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysNow.Contains(key) && !keysBefore.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !keysNow.Contains(key) && keysBefore.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set reads as 0 here, whereas Unity throws an
            // ArgumentException for an axis not defined in the Input Manager.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static string[] GetJoystickNames()
        {
            return (string[])joystickNames.Clone();
        }

        public static Vector3 acceleration
        {
            // Always zero in this stub, unlike Unity, which returns the device accelerometer
            // reading.
            get { return Vector3.zero; }
        }

        public static Gyroscope gyro
        {
            get { return gyroscope; }
        }

        // ---- fed by the Host; a change is seen from the next frame on ----

        internal static void SetTouch(int fingerId, Vector2 position, bool down)
        {
            Finger f = fingers.Find(x => x.id == fingerId && !x.released);
            if (down)
            {
                if (f == null)
                {
                    fingers.Add(new Finger { id = fingerId, position = position, lastPosition = position });
                }
                else
                {
                    f.position = position;
                }
            }
            else if (f != null)
            {
                f.position = position;
                f.released = true;
            }
        }

        internal static void SetMouse(Vector2 position, int button, bool down)
        {
            mouseHostPosition = position;
            if (button >= 0)
            {
                mouseHeld[button] = down;
            }
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                keysHeld.Add(key);
            }
            else
            {
                keysHeld.Remove(key);
            }
        }

        internal static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void BeginFrame()
        {
            foreach (Finger f in fingers)
            {
                if (f.isNew)
                {
                    f.phase = TouchPhase.Began;
                    f.isNew = false;
                }
                else if (f.released)
                {
                    f.phase = TouchPhase.Ended;
                }
                else
                {
                    f.phase = f.position == f.lastPosition ? TouchPhase.Stationary : TouchPhase.Moved;
                }
                f.lastPosition = f.position;
            }
            keysBefore.Clear();
            keysBefore.UnionWith(keysNow);
            keysNow.Clear();
            keysNow.UnionWith(keysHeld);
            for (int i = 0; i < mouseNow.Length; i++)
            {
                mouseBefore[i] = mouseNow[i];
                mouseNow[i] = mouseHeld[i];
            }
            if (fingers.Count > 0)
            {
                mouseNow[0] = fingers[0].phase != TouchPhase.Ended;
            }
        }

        internal static void EndFrame()
        {
            if (fingers.Count > 0)
            {
                mouseHostPosition = fingers[0].position;
            }
            fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
        }
    }
}
