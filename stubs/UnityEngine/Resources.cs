// Stand-in of the Unity 4 engine (UnityEngine): Resources and TextAsset. A text asset is a file under the
// Resources folder copied beside the game's assembly (or a folder the Host adds), found by its path without
// extension; any other asset is missing here, and Resources answers as Unity does for a missing asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        internal static readonly List<string> roots = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            foreach (string root in roots)
            {
                string directory = Path.GetDirectoryName(Path.Combine(root, path));
                if (!Directory.Exists(directory))
                {
                    continue;
                }
                foreach (string file in Directory.GetFiles(directory, Path.GetFileName(path) + ".*"))
                {
                    if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                    {
                        TextAsset asset = new TextAsset { text = File.ReadAllText(file) };
                        asset.name = Path.GetFileName(path);
                        return asset;
                    }
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return new T[0];
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }
}
