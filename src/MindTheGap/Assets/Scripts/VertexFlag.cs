/*
 * Waves a mesh like a flag. Start keeps the original vertices, and each Update adds a sine offset
 * to every vertex's y and then recomputes normals. The sine's phase is time times speed plus the
 * vertex's x+y+z, and its height is scaled by scale.
 */
using UnityEngine;

public class VertexFlag : MonoBehaviour
{
    private Vector3[] vertices;
    private Vector3[] baseHeight;
    [SerializeField]
    private float scale = 10f;
    [SerializeField]
    private float speed = 1;
    private Mesh mesh;

    private void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        if (baseHeight == null)
        {
            // Offsets are always applied to this untouched copy, so they never build up from frame
            // to frame.
            baseHeight = mesh.vertices;
        }
        vertices = new Vector3[baseHeight.Length];
    }

    private void Update()
    {
        for (int i = 0; i < vertices.Length; ++i)
        {
            Vector3 vertex = baseHeight[i];
            vertex.y += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale;
            vertices[i] = vertex;
        }

        mesh.vertices = vertices;
        mesh.RecalculateNormals();
    }
}
