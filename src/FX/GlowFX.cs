/*
 * Pulses a sprite's alpha along a clamped sine wave each frame and can multiply it by the parent
 * sprite's alpha. One instance can publish its current alpha into
 * PersistentData.levelTransitionBackgroundAlpha, and another instance can start its phase from
 * that value in Awake, so a pulse can continue across a level change.
 */
using UnityEngine;

public class GlowFX : MonoBehaviour 
{
    [SerializeField]
    [Range(0,1)]
    private float baseBrightness = 1;
    
    [Range(0, 10)]
    [SerializeField]
    private float pulseAmplitude = 1;

    [Range(0, 10)]
    [SerializeField]
    private float pulsedSpeed = 1;
	
    [SerializeField]
    private bool fadeWithParent;
    
    [SerializeField]
    private bool storeAlphaForTransition;
    [SerializeField]
    private bool getStoredAlphaForTransition;
	
	private float currentAlpha = 1;
	private Color currentColor;
	
	private SpriteRenderer spriteRenderer;
	
	private float timer;
	
	private SpriteRenderer parentRenderer;
	
    private void Awake()
    {
        if(getStoredAlphaForTransition && PersistentData.levelTransitionBackgroundAlpha >= 0)
        {
            // Inverts the alpha formula alpha = baseBrightness + sin(timer) * pulseAmplitude to
            // recover the phase; for example, a stored 0.5 with base 1 and amplitude 1 gives
            // Asin(-0.5), about -0.52. A negative stored value skips this step.
            timer = Mathf.Asin((PersistentData.levelTransitionBackgroundAlpha-baseBrightness)/pulseAmplitude);
        }
    }
    
	private void Start()
	{
	    spriteRenderer = GetComponent<SpriteRenderer>();
		parentRenderer = transform.parent.GetComponent<SpriteRenderer>();
	}
	
	private void Update()
	{
		timer += SoccerUtilities.DT()*pulsedSpeed;
		currentColor = spriteRenderer.color;
		// The clamp keeps alpha within 0..1 when the amplitude exceeds the headroom; with base 1
		// and amplitude 1 the sprite stays fully opaque for half of each cycle.
		currentAlpha = Mathf.Clamp(baseBrightness + Mathf.Sin(timer)*pulseAmplitude,0,1);
		currentColor.a = currentAlpha;
		
        if(storeAlphaForTransition)
        {
            // The value is published before the parent's alpha is applied, so the stored alpha
            // never includes the parent fade.
            PersistentData.levelTransitionBackgroundAlpha = currentAlpha;
        }
        
		if(fadeWithParent && parentRenderer != null)
			currentColor.a = currentAlpha * parentRenderer.color.a;
			
		spriteRenderer.color = currentColor;
	}
}
