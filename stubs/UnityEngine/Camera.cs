// Stand-in of the Unity 4 engine (UnityEngine): Camera, with Unity's projection math, perspective and orthographic.
// Written from the calls in src/, not Unity's code. A camera looks along +z of its transform (position and
// rotation; its scale is not used). Viewport points are 0..1 across the camera's rect, screen points are pixels of
// the Screen (its size is set by the Host), and the z of a point is its distance from the camera along its forward.
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private float aspectValue;
        private bool aspectSet;

        public Camera()
        {
            fieldOfView = 60f;
            nearClipPlane = 0.3f;
            farClipPlane = 1000f;
            orthographicSize = 5f;
            rect = new Rect(0f, 0f, 1f, 1f);
            cullingMask = -1;
            Registry<Camera>.Add(this);
        }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Registry<Camera>.Scene())
                {
                    if (c.enabledFlag && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // The enabled cameras on active objects, highest depth first.
        internal static Camera[] Rendering()
        {
            return Registry<Camera>.Scene().Where(c => c.enabledFlag && c.gameObject.activeInHierarchy)
                .OrderByDescending(c => c.depth).ToArray();
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; }
        // Vertical, in degrees.
        public float fieldOfView { get; set; }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float depth { get; set; }
        public int cullingMask { get; set; }
        // Normalized viewport rect on the screen.
        public Rect rect { get; set; }

        // The pixel width over the pixel height of the camera's rect, until it is set.
        public float aspect
        {
            get
            {
                if (aspectSet)
                {
                    return aspectValue;
                }
                float h = pixelHeight;
                return h > 0f ? pixelWidth / h : 1f;
            }
            set
            {
                aspectValue = value;
                aspectSet = true;
            }
        }

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                float x0 = Clamp01(r.x);
                float y0 = Clamp01(r.y);
                float x1 = Clamp01(r.x + r.width);
                float y1 = Clamp01(r.y + r.height);
                return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
            }
        }

        public float pixelWidth
        {
            get { return pixelRect.width; }
        }

        public float pixelHeight
        {
            get { return pixelRect.height; }
        }

        private static float Clamp01(float v)
        {
            return v < 0f ? 0f : v > 1f ? 1f : v;
        }

        private Vector3 ToLocal(Vector3 world)
        {
            Transform t = transform;
            return Quaternion.Inverse(t.rotation) * (world - t.position);
        }

        private Vector3 ToWorld(Vector3 local)
        {
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        // Half the height of the view at a distance (in orthographic, everywhere); the half width is that times aspect.
        private float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = ToLocal(position);
            float halfHeight = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0) * local.z;
            if (halfHeight == 0f)
            {
                return new Vector3(0f, 0f, local.z);
            }
            float halfWidth = halfHeight * aspect;
            return new Vector3(0.5f + 0.5f * local.x / halfWidth, 0.5f + 0.5f * local.y / halfHeight, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z);
            float halfWidth = halfHeight * aspect;
            return ToWorld(new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * halfHeight, position.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        // From the near plane, through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }

        // Whether a world box is in this camera's view volume (a conservative test against its six planes),
        // and its layer is one the camera renders.
        internal bool Sees(Bounds bounds, int layer)
        {
            if ((cullingMask & (1 << layer)) == 0)
            {
                return false;
            }
            Vector3 c = bounds.center;
            Vector3 e = bounds.extents;
            Vector3[] corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                corners[i] = ToLocal(new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z)));
            }
            float tanV = orthographic ? 0f : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float tanH = tanV * aspect;
            float halfV = orthographic ? orthographicSize : 0f;
            float halfH = halfV * aspect;
            // Each plane: outside when x * px + y * py + z * pz > w for all corners.
            float[,] planes =
            {
                { 0f, 0f, -1f, -nearClipPlane },
                { 0f, 0f, 1f, farClipPlane },
                { 1f, 0f, -tanH, halfH },
                { -1f, 0f, -tanH, halfH },
                { 0f, 1f, -tanV, halfV },
                { 0f, -1f, -tanV, halfV }
            };
            for (int p = 0; p < 6; p++)
            {
                bool allOutside = true;
                foreach (Vector3 v in corners)
                {
                    if (v.x * planes[p, 0] + v.y * planes[p, 1] + v.z * planes[p, 2] <= planes[p, 3])
                    {
                        allOutside = false;
                        break;
                    }
                }
                if (allOutside)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
