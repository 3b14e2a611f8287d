// Stand-in of the Unity 4 engine (UnityEngine): not a Unity API. The engine's own list of the cameras, colliders,
// rigidbodies and renderers that exist, so that physics, pointer messages and rendering need not walk the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Registry<T> where T : Component
    {
        private static readonly List<T> items = new List<T>();

        internal static void Add(T item)
        {
            items.Add(item);
        }

        // The components of the scene (not prefabs, not destroyed), in creation order, active or not.
        internal static List<T> Scene()
        {
            items.RemoveAll(c => c.isDestroyed);
            List<T> result = new List<T>(items.Count);
            foreach (T c in items)
            {
                if ((object)c.gameObject != null && !c.gameObject.isAsset)
                {
                    result.Add(c);
                }
            }
            return result;
        }
    }
}
