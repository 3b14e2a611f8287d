// Stand-in of the Unity 4 engine (UnityEngine): Mesh and MeshFilter, plain holders of vertex data.
// Written from the calls in src/, not Unity's code. As in Unity, the arrays are copied in and out, assigning
// triangles recalculates the bounds, and MeshFilter.mesh is the filter's own copy of its shared mesh.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] verticesValue = new Vector3[0];
        private Vector2[] uvValue = new Vector2[0];
        private int[] trianglesValue = new int[0];
        private Color[] colorsValue = new Color[0];

        public Mesh()
        {
        }

        internal Mesh(Mesh source)
        {
            name = source.name;
            verticesValue = source.verticesValue;
            uvValue = source.uvValue;
            trianglesValue = source.trianglesValue;
            colorsValue = source.colorsValue;
            bounds = source.bounds;
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])verticesValue.Clone(); }
            set { verticesValue = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])uvValue.Clone(); }
            set { uvValue = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
        }

        public int[] triangles
        {
            get { return (int[])trianglesValue.Clone(); }
            set
            {
                trianglesValue = value != null ? (int[])value.Clone() : new int[0];
                RecalculateBounds();
            }
        }

        public Color[] colors
        {
            get { return (Color[])colorsValue.Clone(); }
            set { colorsValue = value != null ? (Color[])value.Clone() : new Color[0]; }
        }

        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (verticesValue.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = verticesValue[0];
            Vector3 max = verticesValue[0];
            foreach (Vector3 v in verticesValue)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>
        /// An empty body in this stub: Unity computes each vertex normal from the triangles, while
        /// this Mesh keeps no normals to compute.
        /// </summary>
        public void RecalculateNormals()
        {
        }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh meshValue;
        [NonSerialized] private bool ownsMesh;

        public Mesh mesh
        {
            get
            {
                if (!ownsMesh)
                {
                    meshValue = meshValue != null ? new Mesh(meshValue) : new Mesh();
                    ownsMesh = true;
                }
                return meshValue;
            }
            set
            {
                meshValue = value;
                ownsMesh = true;
            }
        }

        public Mesh sharedMesh
        {
            get { return meshValue; }
            set
            {
                meshValue = value;
                ownsMesh = false;
            }
        }
    }
}
