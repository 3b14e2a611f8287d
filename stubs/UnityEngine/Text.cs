// Stand-in of the Unity 4 engine (UnityEngine): text and screen elements as plain holders that draw nothing:
// TextMesh (which brings its MeshRenderer, as in Unity), Font, GUIElement, GUIText, GUITexture and their enums.
// Written from the calls in src/, not Unity's code.
using System;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public sealed class Font : Object
    {
        public Font()
        {
        }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        public TextMesh()
        {
            text = "";
            color = Color.white;
        }

        public string text { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Color color { get; set; }
    }

    public class GUIElement : Behaviour
    {
    }

    public sealed class GUIText : GUIElement
    {
        private Material materialValue;

        public GUIText()
        {
            text = "";
            color = Color.white;
        }

        public string text { get; set; }
        public Color color { get; set; }
        public TextAlignment alignment { get; set; }
        public TextAnchor anchor { get; set; }
        public Vector2 pixelOffset { get; set; }

        // A material of its own, made at the first read.
        public Material material
        {
            get
            {
                if (materialValue == null)
                {
                    materialValue = new Material((Shader)null);
                }
                return materialValue;
            }
            set { materialValue = value; }
        }
    }

    public sealed class GUITexture : GUIElement
    {
        public GUITexture()
        {
        }

        public Rect pixelInset { get; set; }
    }
}
