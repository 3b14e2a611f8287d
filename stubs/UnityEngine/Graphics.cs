// Stand-in of the Unity 4 engine (UnityEngine): Graphics, GUI and Gizmos, which draw nothing here.
// Written from the calls in src/, not Unity's code. No GUI button is ever pressed.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }

    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }
}
