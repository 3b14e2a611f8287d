/*
 * Tween that fades a sprite by setting its colour alpha to a value interpolated from from to to.
 */
using UnityEngine;

public class TweenAlphaSprite : UITweener
{
	public float from = 0f;
	public float to = 1f;

	private SpriteRenderer spriteRenderer;

	public float value
	{
		set
		{
			// The SpriteRenderer is fetched on first use, so the setter works even before Awake or
			// Start.
			if(spriteRenderer == null)
				spriteRenderer = GetComponent<SpriteRenderer>();

			Color color = spriteRenderer.color;
			color.a = value;
			spriteRenderer.color = color;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		// With from 0 and to 1, a factor of 0.25 sets the alpha to 0.25.
		value = Mathf.Lerp(from, to, factor);
	}
}
