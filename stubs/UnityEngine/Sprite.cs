// Stand-in of the Unity 4 engine (UnityEngine): Sprite, a blank placeholder with the size it would have.
// Written from the calls in src/, not Unity's code. Sprite.Create makes one of a given size for the Host (example/
// and the tests): rect in pixels of the texture, pivot normalized (0..1), pixelsPerUnit as in Unity.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        // In the sprite's own space, from its rect and pivot; Unity gives sprites a depth of 0.2.
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            float w = rect.width / pixelsPerUnit;
            float h = rect.height / pixelsPerUnit;
            sprite.bounds = new Bounds(new Vector3((0.5f - pivot.x) * w, (0.5f - pivot.y) * h, 0f), new Vector3(w, h, 0.2f));
            return sprite;
        }
    }
}
