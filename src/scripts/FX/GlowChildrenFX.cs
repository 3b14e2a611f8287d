/*
 * Drives one clamped sine alpha pulse for all child sprites together. Start disables any GlowFX
 * among the children, since both would write the same sprite colors.
 */
using UnityEngine;

public class GlowChildrenFX : MonoBehaviour
{
    [Range(0, 1)]
    [SerializeField]
    private float baseBrightness = 1;
    
    [SerializeField]
    [Range(0, 10)]
    private float pulseAmplitude = 1;

    [Range(0, 10)]
    [SerializeField]
    private float pulsedSpeed = 1;
	

	private float currentAlpha = 1;
	private Color currentColor;
	
	private SpriteRenderer[] spriteRenderers;
	
	private float timer;
	
	private void Start()
	{
		spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		
		foreach(GlowFX g in GetComponentsInChildren<GlowFX>())
		{
			g.enabled = false;
		}
	}
	private void Update()
	{
		timer += SoccerUtilities.DT()*pulsedSpeed;
		// RGB is taken from the first renderer in the array and applied to every child. The
		// object's own transform is skipped in the loop.
		currentColor = spriteRenderers[0].color;
		currentAlpha = Mathf.Clamp(baseBrightness + Mathf.Sin(timer)*pulseAmplitude,0,1);
		currentColor.a = currentAlpha;
		
		foreach(SpriteRenderer s in spriteRenderers)
		{
			if(s.transform != transform)
			{
			 s.color = currentColor;
			}
		}
	}
}
