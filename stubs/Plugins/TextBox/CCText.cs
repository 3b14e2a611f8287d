// Stand-in of Catlike Coding's Text Box CCText, written from the calls in src/; not Text Box's code.
// A text on its object: it holds its text, color and modifier, and keeps a mesh with one quad per visible character
// (a cell 0.5 units wide and 1 unit high, in lines going down, the block centred on the object, vertex colors the
// text's color) in its MeshFilter, so that the mesh's and the renderer's bounds give the size of the text.
// Nothing draws it: the glyphs themselves are not there.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CCText : MonoBehaviour
{
    private const float CharacterWidth = 0.5f;
    private const float LineHeight = 1f;

    [SerializeField]
    private string text = "";
    [SerializeField]
    private Color color = Color.white;
    [SerializeField]
    private CCTextModifier modifier;

    private Mesh textMesh;

    public string Text
    {
        get { return text; }
        set
        {
            text = value ?? "";
            UpdateMesh();
        }
    }

    public Color Color
    {
        get { return color; }
        set
        {
            color = value;
            UpdateMesh();
        }
    }

    public CCTextModifier Modifier
    {
        get { return modifier; }
        set { modifier = value; }
    }

    public int Length
    {
        get { return text.Length; }
    }

    public Mesh mesh
    {
        get
        {
            if (textMesh == null)
            {
                UpdateMesh();
            }
            return textMesh;
        }
    }

    // A copy made by Instantiate gets a mesh of its own (its MeshFilter came with the original's).
    private void Awake()
    {
        UpdateMesh();
    }

    private void UpdateMesh()
    {
        if (textMesh == null)
        {
            textMesh = new Mesh();
            textMesh.name = "CCText";
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter != null)
            {
                filter.sharedMesh = textMesh;
            }
        }
        string[] lines = text.Split('\n');
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        float top = lines.Length * LineHeight * 0.5f;
        for (int l = 0; l < lines.Length; l++)
        {
            string line = lines[l];
            float left = -line.Length * CharacterWidth * 0.5f;
            float y0 = top - (l + 1) * LineHeight;
            for (int c = 0; c < line.Length; c++)
            {
                if (char.IsWhiteSpace(line[c]))
                {
                    continue;
                }
                float x0 = left + c * CharacterWidth;
                int first = vertices.Count;
                vertices.Add(new Vector3(x0, y0, 0f));
                vertices.Add(new Vector3(x0, y0 + LineHeight, 0f));
                vertices.Add(new Vector3(x0 + CharacterWidth, y0 + LineHeight, 0f));
                vertices.Add(new Vector3(x0 + CharacterWidth, y0, 0f));
                triangles.AddRange(new int[] { first, first + 1, first + 2, first, first + 2, first + 3 });
            }
        }
        Color[] colors = new Color[vertices.Count];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = color;
        }
        textMesh.triangles = new int[0];
        textMesh.vertices = vertices.ToArray();
        textMesh.colors = colors;
        textMesh.triangles = triangles.ToArray();
        textMesh.RecalculateBounds();
    }
}
