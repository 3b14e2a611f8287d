// Not a Unity API: the small host interface through which example/ and the tests play the Unity player's part.
// They register the scenes' builders, build prefabs, set the screen, platform and data folder, feed the input,
// and step the frames.
using System;

namespace UnityEngine
{
    public static class Host
    {
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            Engine.RegisterScene(name, buildIndex, build);
        }

        // Builds a prefab: an asset that is not in the scene and does not run until it is instantiated.
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool wasCreatingAssets = Engine.creatingAssets;
            Engine.creatingAssets = true;
            try
            {
                return build();
            }
            finally
            {
                Engine.creatingAssets = wasCreatingAssets;
            }
        }

        // Loads the scene with build index 0, as the player does when it starts.
        public static void Start()
        {
            Engine.LoadFirst();
        }

        public static void Reset()
        {
            Engine.Reset();
        }

        public static void Step(float deltaTime)
        {
            Engine.Step(deltaTime);
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetPlatform(RuntimePlatform platform)
        {
            Application.platform = platform;
        }

        public static void SetDataFolder(string path)
        {
            Application.persistentDataPath = System.IO.Path.GetFullPath(path);
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
        }

        public static void AddResourceFolder(string path)
        {
            Resources.roots.Insert(0, System.IO.Path.GetFullPath(path));
        }

        public static bool QuitRequested
        {
            get { return Application.quitRequested; }
        }

        public static void Touch(int fingerId, Vector2 position, bool down)
        {
            Input.SetTouch(fingerId, position, down);
        }

        public static void Mouse(Vector2 position, int button, bool down)
        {
            Input.SetMouse(position, button, down);
        }

        public static void Key(KeyCode key, bool down)
        {
            Input.SetKey(key, down);
        }

        public static void Axis(string axisName, float value)
        {
            Input.SetAxis(axisName, value);
        }

        public static void JoystickNames(params string[] names)
        {
            Input.joystickNames = names;
        }

        public static void ApplicationPause(bool paused)
        {
            Engine.SendToAll("OnApplicationPause", paused);
        }

        public static void ApplicationFocus(bool focused)
        {
            Engine.SendToAll("OnApplicationFocus", focused);
        }

        public static void ApplicationQuit()
        {
            Engine.SendToAll("OnApplicationQuit", null);
        }
    }
}
