/*
 * Replaces this object's mesh with a one-unit quad centred on the origin and colours its corners,
 * giving a gradient across the quad.
 */
using UnityEngine;

public class Gradient : MonoBehaviour 
{
	public Color[] colors = new Color[2];
	
	void Awake () 
	{
		MeshFilter mesh = gameObject.GetComponent<MeshFilter>();
		mesh.mesh = CreateQuad();
		// Colours are per vertex, in vertex order: top-right, bottom-right, top-left, bottom-left.
		mesh.mesh.colors = colors;
	}
	
	Mesh CreateQuad()
	{
		Mesh m = new Mesh();
		m.vertices = new Vector3[] 
		{
			new Vector3(0.5f, 0.5f, 0), 
			new Vector3(0.5f, -0.5f, 0), 
			new Vector3(-0.5f, 0.5f, 0), 
			new Vector3(-0.5f, -0.5f, 0)
		};
		
		m.uv = new Vector2[] 
		{ 
			new Vector2(1, 1), 
			new Vector2(1, 0), 
			new Vector2(0, 1), 
			new Vector2(0, 0)	
		};
		
		m.triangles = new int[] 
		{
			0, 1, 2, 
			2, 1, 3			
		};

		return m;
	}
}
