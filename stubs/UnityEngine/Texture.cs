// Stand-in of the Unity 4 engine (UnityEngine): Texture, Texture2D and RenderTexture, blank placeholders.
// Written from the calls in src/, not Unity's code.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public sealed class RenderTexture : Texture
    {
    }
}
