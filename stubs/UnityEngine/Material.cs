// Stand-in of the Unity 4 engine (UnityEngine): Material and Shader, plain holders of named properties.
// Written from the calls in src/, not Unity's code. color is the "_Color" property, mainTextureOffset that of
// "_MainTex"; an unset property reads as its type's default (a color as black, as Unity answers for a missing one).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private Shader()
        {
        }
    }

    public sealed class Material : Object
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
            colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            CopyFrom(source);
        }

        private void CopyFrom(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy.CopyFrom(this);
            return copy;
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get
            {
                Vector2 offset;
                return offsets.TryGetValue("_MainTex", out offset) ? offset : Vector2.zero;
            }
            set { offsets["_MainTex"] = value; }
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color color;
            return colors.TryGetValue(propertyName, out color) ? color : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string propertyName, float value)
        {
        }

        public void SetTexture(string propertyName, Texture texture)
        {
        }
    }
}
