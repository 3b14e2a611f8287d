/*
 * Adds a shadow or outline behind a TextMesh by drawing extra copies of the text. Start first
 * builds a hidden template TextMesh that copies the main text's settings in the effect colour. It
 * then clones the template once at shadowOffset, or eight times around the text, as children, and
 * destroys the template. LateUpdate copies the main text into every clone whenever it changes.
 */
using UnityEngine;

public class TextEffect : MonoBehaviour {
	private enum TextStyle{
		Shadow,
		Outline
	}
	[SerializeField] private TextStyle textStyle;
	[SerializeField] private Color effectColor = Color.black;
	[SerializeField] private Vector3 shadowOffset = new Vector3(0,-0.1f,0);
	[SerializeField] private float OutlineWidth = 1.0f;
	
	
	private TextMesh textMesh;
	private string lastText = string.Empty;
	private GameObject[] shadowMeshs;
	private GameObject textObject;
	
	void Start () {
		BuildTextObject();
		
		textMesh = gameObject.GetComponent<TextMesh>();
		switch (textStyle)
		{
		case TextStyle.Outline:
			GenerateOutline();
			break;
		case TextStyle.Shadow:
			GenerateShadow();
			break;
		}
	}
	
	//create new textobject for the shadow and apply properties from the main textobject
	private void BuildTextObject()
	{
		textObject = new GameObject();
		
		textObject.AddComponent<TextMesh>();
		textObject.GetComponent<TextMesh>().text = GetComponent<TextMesh>().text;
		textObject.GetComponent<TextMesh>().anchor = GetComponent<TextMesh>().anchor;
		textObject.GetComponent<TextMesh>().alignment = GetComponent<TextMesh>().alignment;
		textObject.GetComponent<TextMesh>().fontSize = GetComponent<TextMesh>().fontSize;
		textObject.GetComponent<TextMesh>().fontStyle = GetComponent<TextMesh>().fontStyle;
		textObject.GetComponent<TextMesh>().font = GetComponent<TextMesh>().font;
		textObject.GetComponent<TextMesh>().color = effectColor;
		textObject.renderer.material = renderer.material;

		RendererSortingLayer sortingLayer = GetComponent<RendererSortingLayer>();
		if(sortingLayer != null)
		{
			textObject.renderer.sortingLayerName = sortingLayer.sortingLayerName;
			// One below the main text's order in the same layer, so the copies draw behind it;
			// without a RendererSortingLayer they go to the Text layer at order -5.
			textObject.renderer.sortingOrder = sortingLayer.orderInLayer - 1;
		}
		else
		{
			textObject.renderer.sortingLayerName = "Text";
			textObject.renderer.sortingOrder = -5;
		}
		
		// Hidden so the template itself never draws; each clone turns its renderer back on.
		textObject.renderer.enabled = false;
	}
	
	//generate a shadow with the offset from the shadowOffset vector
	private void GenerateShadow()
	{
		shadowMeshs = new GameObject[1];
		shadowMeshs[0] = (GameObject)Instantiate(textObject, transform.position, Quaternion.identity);
		// The offset is in world units: the default (0, -0.1, 0) puts the shadow 0.1 below the
		// text before parenting.
		shadowMeshs[0].transform.position += shadowOffset;
		shadowMeshs[0].name = "Text Shadow";
		shadowMeshs[0].transform.parent = transform;
		shadowMeshs[0].transform.localScale = new Vector3(1,1,1);
		shadowMeshs[0].renderer.enabled = true;
		
		Destroy(textObject);
	}
	
	//generate the eight meshs for the outline and offset them as a rectangle
	private void GenerateOutline()
	{ 
		shadowMeshs = new GameObject[8];
		// p only scales the offsets. With p = 1 and OutlineWidth = 1, each copy sits 0.05 units
		// away on x, y or both: four along the axes and four on the diagonals.
		float p = 1;
		
		shadowMeshs[0] = (GameObject)Instantiate(textObject, transform.position + new Vector3(0.05f * OutlineWidth* p, 0, 0), Quaternion.identity);
		shadowMeshs[1] = (GameObject)Instantiate(textObject, transform.position + new Vector3(-0.05f * OutlineWidth * p, 0, 0), Quaternion.identity);
		shadowMeshs[2] = (GameObject)Instantiate(textObject, transform.position + new Vector3(0, 0.05f * OutlineWidth * p, 0), Quaternion.identity);
		shadowMeshs[3] = (GameObject)Instantiate(textObject, transform.position + new Vector3(0, -0.05f * OutlineWidth * p, 0), Quaternion.identity);
		shadowMeshs[4] = (GameObject)Instantiate(textObject, transform.position + new Vector3(0.05f * OutlineWidth * p, 0.05f * OutlineWidth * p, 0), Quaternion.identity);
		shadowMeshs[5] = (GameObject)Instantiate(textObject, transform.position + new Vector3(-0.05f * OutlineWidth * p, 0.05f * OutlineWidth * p, 0), Quaternion.identity);
		shadowMeshs[6] = (GameObject)Instantiate(textObject, transform.position + new Vector3(0.05f * OutlineWidth * p, -0.05f * OutlineWidth * p, 0), Quaternion.identity);
		shadowMeshs[7] = (GameObject)Instantiate(textObject, transform.position + new Vector3(-0.05f * OutlineWidth * p, -0.05f * OutlineWidth * p, 0), Quaternion.identity);

		for(int i = 0; i < 8; i++)
		{
			// Parenting keeps the world transform, so localScale is set to one afterwards to make
			// every copy match the parent's scale.
			shadowMeshs[i].transform.localScale = Vector3.zero;
			shadowMeshs[i].transform.parent = transform;
			shadowMeshs[i].transform.localScale = Vector3.one;
			shadowMeshs[i].renderer.enabled = true;
		}
		
		Destroy(textObject);
	}
	
	void LateUpdate () {
		//if text is not the same as shown text update the shadow so its the same
		if(textMesh.text != lastText)
		{
			for(int i = 0; i < shadowMeshs.Length; i++)
			{
				shadowMeshs[i].GetComponent<TextMesh>().text = textMesh.text;
			}
		}
		
		lastText = textMesh.text;
	}


	}
