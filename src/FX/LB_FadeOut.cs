/*
 * After the LimbBehaviour base is triggered, fades this sprite and all child sprites linearly from
 * opaque to transparent over fadeTime seconds, then destroys the object.
 */
using UnityEngine;

public class LB_FadeOut : LimbBehaviour 
{
	[SerializeField]
	private float fadeTime = 1.5f;
	
	private SpriteRenderer mySpriteRenderer;
	private SpriteRenderer[] childSpriteRenderer;
	
	private float fadeTimer;
	private float currentAlpha = 1;
	
	private void Start()
	{
		mySpriteRenderer = GetComponent<SpriteRenderer>();
		if(childSpriteRenderer == null)
		{
			// GetComponentsInChildren includes this object's own renderer, so the loop also sets
			// the root sprite.
			childSpriteRenderer = GetComponentsInChildren<SpriteRenderer>();
		}
	}
	
	private void Update()
	{
		if(triggered)
		{
			fadeTimer += Time.deltaTime;
			if(mySpriteRenderer != null)
			{
				mySpriteRenderer.color = new Color(mySpriteRenderer.color.r,mySpriteRenderer.color.g,mySpriteRenderer.color.b,currentAlpha);
			}
			for(int i = 0; i < childSpriteRenderer.Length;i++)
			{
				childSpriteRenderer[i].color = new Color(childSpriteRenderer[i].color.r,childSpriteRenderer[i].color.g,childSpriteRenderer[i].color.b, currentAlpha);
			}
			// Alpha is computed after it is applied, so each frame shows the previous frame's
			// value. Lerp clamps at 1, so the object is destroyed on the frame where fadeTimer
			// reaches fadeTime, for example 1.5 seconds.
			currentAlpha = Mathf.Lerp(1, 0, fadeTimer/fadeTime);
			if(currentAlpha <= 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
