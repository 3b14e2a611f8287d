// The example host: plays the Unity player's part for the game on the engine stand-in. It sets the screen (a phone
// in landscape), this machine's platform and the data folder (first argument, default "data"), registers the
// scenes built in code (Scenes), loads the first one and steps frames at a fixed 1/30 s of game time. The player's
// actions come from standard input, one a line (blank lines and lines starting with # are skipped):
//   tap <name or path>                  press and release on the object, as a touch on its collider would
//   touch <x> <y>                       press and release at a screen point (pixels, origin at the bottom left)
//   drag <x1> <y1> <x2> <y2> [seconds]  press at the first point, move to the second, release there
//   key <KeyCode>                       press and release a key (Escape is the phone's back key; a gamepad's
//                                       buttons are JoystickButton0.. : A, B, X, Y)
//   native <object> <method> <argument> a message from the device's Java side, as Android's UnitySendMessage
//                                       sends it to the named object (e.g. a native dialog's answer)
//   gamepad <name> | gamepad off        plug a gamepad of that name in, or plug it out
//   stick <left|right|dpad> <x> <y> [seconds]  hold a gamepad stick or its d-pad at x, y (-1..1), then let go
//   pinch <x> <y> <d1> <d2> [seconds]   two fingers about a screen point, d1 pixels apart, spread to d2, lifted
//   wait <seconds>                      let the game run
//   show                                print the loaded scene, where the game camera looks, the texts on the
//                                       screen and the sounds playing
//   quit                                stop; so does the end of the input or the game quitting
// The game's log (Debug.Log and the rest) goes to standard output.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public const float Frame = 1f / 30f;

        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "data");
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Execute(line))
            {
            }
        }

        public static void Start(string dataFolder)
        {
            Host.SetScreenSize(1280, 720);
            Host.SetPlatform(OperatingSystem.IsLinux() ? RuntimePlatform.LinuxPlayer
                : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.WindowsPlayer);
            Host.SetDataFolder(dataFolder);
            Scenes.Register();
            Host.Start();
            Step(Frame);
        }

        public static void Step(float seconds)
        {
            for (float t = 0f; t < seconds - 0.0001f; t += Frame)
            {
                Host.Step(Frame);
            }
        }

        // Runs one command line; false when the input asks to stop.
        public static bool Execute(string line)
        {
            string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#"))
            {
                return true;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (a[0])
                {
                    case "tap":
                        Vector2? p = ScreenPointOf(string.Join(" ", a.Skip(1)));
                        if (p.HasValue)
                        {
                            Press(p.Value, p.Value, 0f);
                        }
                        break;
                    case "touch":
                        Vector2 q = new Vector2(F(a[1]), F(a[2]));
                        Press(q, q, 0f);
                        break;
                    case "drag":
                        Press(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])), a.Length > 5 ? F(a[5]) : 0.5f);
                        break;
                    case "key":
                        KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
                        Host.Key(key, true);
                        Step(Frame);
                        Host.Key(key, false);
                        Step(Frame);
                        break;
                    case "native":
                        GameObject receiver = GameObject.Find(a[1]);
                        if (receiver != null)
                        {
                            receiver.SendMessage(a[2], string.Join(" ", a.Skip(3)));
                        }
                        else
                        {
                            Console.WriteLine("native: no object '" + a[1] + "'");
                        }
                        Step(Frame);
                        break;
                    case "gamepad":
                        Host.JoystickNames(a[1] == "off" ? new string[0] : new[] { string.Join(" ", a.Skip(1)) });
                        Step(Frame);
                        break;
                    case "stick":
                        string axis = a[1] == "dpad" ? "Joystick DPad" : a[1] == "right" ? "Joystick Right Stick" : "Joystick Left Stick";
                        float x = F(a[2]), y = F(a[3]), held = a.Length > 4 ? F(a[4]) : Frame;
                        Host.Axis(axis + " X", x);
                        Host.Axis(axis + " Y", y);
                        Step(held);
                        Host.Axis(axis + " X", 0f);
                        Host.Axis(axis + " Y", 0f);
                        Step(Frame);
                        break;
                    case "pinch":
                        Pinch(new Vector2(F(a[1]), F(a[2])), F(a[3]), F(a[4]), a.Length > 5 ? F(a[5]) : 0.5f);
                        break;
                    case "wait":
                        Step(F(a[1]));
                        break;
                    case "show":
                        Show();
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("unknown command: " + a[0]);
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line.Trim() + " (" + e.Message + ")");
            }
            return true;
        }

        private static float F(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        // A touch that goes down at from, moves to to over the given seconds, and goes up there.
        private static void Press(Vector2 from, Vector2 to, float seconds)
        {
            Host.Touch(0, from, true);
            Step(Frame);
            int moves = Math.Max(1, Mathf.RoundToInt(seconds / Frame));
            for (int i = 1; i <= moves && from != to; i++)
            {
                Host.Touch(0, Vector2.Lerp(from, to, (float)i / moves), true);
                Step(Frame);
            }
            Host.Touch(0, to, false);
            Step(Frame);
        }

        // Two fingers down on either side of the centre, from apart, moved until to apart, and lifted there.
        private static void Pinch(Vector2 centre, float from, float to, float seconds)
        {
            int moves = Math.Max(1, Mathf.RoundToInt(seconds / Frame));
            Vector2 half = Vector2.zero;
            for (int i = 0; i <= moves; i++)
            {
                half = new Vector2(Mathf.Lerp(from, to, (float)i / moves) / 2f, 0f);
                Host.Touch(0, centre - half, true);
                Host.Touch(1, centre + half, true);
                Step(Frame);
            }
            Host.Touch(0, centre - half, false);
            Host.Touch(1, centre + half, false);
            Step(Frame);
        }

        // Where the object's collider is on the screen, seen through the camera that renders it.
        public static Vector2? ScreenPointOf(string name)
        {
            GameObject go = GameObject.Find(name);
            Collider2D col = go != null ? go.GetComponentInChildren<Collider2D>() : null;
            if (col == null)
            {
                Console.WriteLine("tap: no active object '" + name + "' with a collider");
                return null;
            }
            foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>().OrderByDescending(c => c.depth))
            {
                Vector3 v = cam.WorldToViewportPoint(col.bounds.center);
                if (cam.enabled && (cam.cullingMask & (1 << col.gameObject.layer)) != 0 && v.x >= 0f && v.x < 1f && v.y >= 0f && v.y < 1f && v.z > 0f)
                {
                    return cam.WorldToScreenPoint(col.bounds.center);
                }
            }
            Console.WriteLine("tap: '" + name + "' is not in view of any camera");
            return null;
        }

        // What the screen would show: the scene, where the game camera looks and the text boxes on active objects that a
        // camera sees; and what one would hear: the sounds playing with their volume (the game's Audio keeps a source
        // until its clip ends).
        public static void Show()
        {
            Console.WriteLine("scene: " + Application.loadedLevelName);
            Camera cam = Camera.main;
            if (cam != null && !cam.orthographic)
            {
                Vector3 at = cam.transform.position;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  camera: x {0:0.00} y {1:0.00} z {2:0.00}, field of view {3:0.0}", at.x, at.y, at.z, cam.fieldOfView));
            }
            foreach (CCText text in UnityEngine.Object.FindObjectsOfType<CCText>())
            {
                if (text.enabled && text.Text.Length > 0 && text.renderer.isVisible)
                {
                    Console.WriteLine("  " + text.name + ": " + text.Text.Replace("\n", " / "));
                }
            }
            foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            {
                if (source.enabled && source.clip != null)
                {
                    Console.WriteLine("  sound " + source.clip.name + ": volume " + source.volume.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
