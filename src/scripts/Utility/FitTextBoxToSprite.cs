/*
 * Shrinks a CCText object's X and Y scale by precision per step, starting from 1, until the text's
 * half-width plus margin fits within maxSize.x.
 */
using UnityEngine;

public class FitTextBoxToSprite : MonoBehaviour 
{
	public Vector2 maxSize;
	private CCText ccText;
	
	public float precision = 0.05f;
	public float margin = 0.3f;//in units
	
	private void Start()
	{
		ccText = GetComponent<CCText>();
	}
	
	public void FitToSprite()
	{
		ccText.mesh.RecalculateBounds();
		Bounds currentBounds = ccText.mesh.bounds;
	    Vector3 currntScale = Vector3.one;
	    // The bounds are read once and only the scale changes. For example, extents 2, margin 0.3
	    // and maxSize 1.5 stop at a scale of about 0.6, because 2 × 0.6 + 0.3 = 1.5.
	    while((currentBounds.extents.x) * transform.localScale.x + margin> maxSize.x)
		{
			currntScale.x -= precision;
			currntScale.y -= precision;
			transform.localScale = currntScale;
		}
	}
}
