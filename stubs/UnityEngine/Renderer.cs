// Stand-in of the Unity 4 engine (UnityEngine): Renderer and the renderers src/ uses (SpriteRenderer, MeshRenderer,
// TrailRenderer, ParticleSystemRenderer), plain holders that draw nothing, and the engine's render step, which only
// keeps isVisible and sends OnBecameVisible/OnBecameInvisible. Written from the calls in src/, not Unity's code.
// bounds: the world box around the sprite's bounds (SpriteRenderer) or the MeshFilter mesh's bounds (MeshRenderer)
// mapped through the object's transform; other renderers, and those with nothing to show, have an empty box at the
// object's position. A renderer is visible when it is enabled, on an active object, has something to show (a
// sprite, a mesh or a TextMesh; trails and particles always) and its bounds are in the view of an enabled camera
// that renders its layer.
using System;

namespace UnityEngine
{
    internal static partial class Engine
    {
        static partial void Render()
        {
            Renderer.UpdateVisibility();
        }
    }

    public class Renderer : Component
    {
        private bool enabledValue = true;
        private Material sharedMaterialValue;
        [NonSerialized] private bool ownsMaterial;
        [NonSerialized] internal bool visible;

        public Renderer()
        {
            sortingLayerName = "Default";
            Registry<Renderer>.Add(this);
        }

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        public string sortingLayerName { get; set; }
        public int sortingOrder { get; set; }

        // The renderer's own copy of its shared material, made at the first read, as in Unity.
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    sharedMaterialValue = sharedMaterialValue != null ? new Material(sharedMaterialValue) : new Material((Shader)null);
                    ownsMaterial = true;
                }
                return sharedMaterialValue;
            }
            set
            {
                sharedMaterialValue = value;
                ownsMaterial = true;
            }
        }

        public bool isVisible
        {
            get { return visible; }
        }

        public Bounds bounds
        {
            get
            {
                Bounds local;
                if (!LocalBounds(out local))
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Transform t = transform;
                Vector3 c = local.center;
                Vector3 e = local.extents;
                Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
                Vector3 max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = t.TransformPoint(new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z)));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        // The bounds in the object's own space; false when there is nothing to show.
        internal virtual bool LocalBounds(out Bounds local)
        {
            local = new Bounds(Vector3.zero, Vector3.zero);
            return false;
        }

        internal virtual bool HasContent
        {
            get
            {
                Bounds local;
                return LocalBounds(out local);
            }
        }

        internal static void UpdateVisibility()
        {
            Camera[] cameras = Camera.Rendering();
            foreach (Renderer r in Registry<Renderer>.Scene())
            {
                GameObject go = r.gameObject;
                bool active = go.activeInHierarchy;
                bool now = false;
                if (active && r.enabledValue && r.HasContent)
                {
                    Bounds b = r.bounds;
                    foreach (Camera c in cameras)
                    {
                        if (c.Sees(b, go.layer))
                        {
                            now = true;
                            break;
                        }
                    }
                }
                if (now == r.visible)
                {
                    continue;
                }
                r.visible = now;
                if (active)
                {
                    go.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public SpriteRenderer()
        {
            color = Color.white;
        }

        public Sprite sprite { get; set; }
        public Color color { get; set; }

        internal override bool LocalBounds(out Bounds local)
        {
            if (sprite == null)
            {
                local = new Bounds(Vector3.zero, Vector3.zero);
                return false;
            }
            local = sprite.bounds;
            return true;
        }
    }

    public sealed class MeshRenderer : Renderer
    {
        internal override bool LocalBounds(out Bounds local)
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            Mesh mesh = filter != null ? filter.sharedMesh : null;
            if (mesh == null)
            {
                local = new Bounds(Vector3.zero, Vector3.zero);
                return false;
            }
            local = mesh.bounds;
            return true;
        }

        internal override bool HasContent
        {
            get { return base.HasContent || GetComponent<TextMesh>() != null; }
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public TrailRenderer()
        {
            time = 5f;
        }

        public float time { get; set; }

        internal override bool HasContent
        {
            get { return true; }
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        internal override bool HasContent
        {
            get { return true; }
        }
    }
}
