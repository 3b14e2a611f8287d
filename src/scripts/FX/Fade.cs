/*
 * Provides a single screen fade that persists across scene loads; any later copy destroys itself
 * in Awake. FadeOut plays the overlay's alpha tween forward and blocks buttons. FadeIn plays the
 * tween in reverse, and its finish handler hides the overlay and allows buttons again. The static
 * calls do nothing without an instance, and they rely on Start having set overlayTween.
 */
using UnityEngine;

public class Fade : MonoBehaviour 
{
	private GameObject overlay;
	
	public TweenAlphaSprite overlayTween {get; private set;}
	public static Fade instance {get; private set;}
	
	
	
	private void Awake()
	{
		
		if(instance == null)
		{
			instance = this;
	        DontDestroyOnLoad(gameObject);    
		}
		else
			Destroy(gameObject);   		   
	}
	
	private void Start()
	{
		// Requires a child named Overlay that carries a TweenAlphaSprite.
		overlay = transform.FindChild("Overlay").gameObject;
		overlayTween = overlay.GetComponent<TweenAlphaSprite>();
		overlay.SetActive(false);
	}
	
	public static void SetValue(float value)
	{
		if(instance == null)
			return;
		
		instance.overlayTween.value = value;
	}
	
	public static void FadeOut(float duration = 0.45f)
	{
		if(instance == null)
			return;
		
		instance.overlayTween.duration = duration;
		instance.overlay.SetActive(true);
		// A finish handler is added on every fade, and each handler removes itself when it runs.
		instance.overlayTween.AddOnFinished(instance.OnFadeOutTweenFinished);
        instance.overlayTween.PlayForward();
		// Buttons stay blocked until a FadeIn finishes, because the FadeOut finish handler never
		// re-enables them.
		ButtonBase.buttonsAllowed = false;
	}
	
	public static void FadeIn(float duration = 0.5f)
	{
		if(instance == null)
			return;
		
		instance.overlayTween.duration = duration;
		instance.overlay.SetActive(true);
		instance.overlayTween.AddOnFinished(instance.OnFadeInTweenFinished);
		instance.overlayTween.PlayReverse();
	}
	
	public void OnFadeOutTweenFinished()
	{
		overlayTween.RemoveOnFinished(new EventDelegate(instance.OnFadeOutTweenFinished));
	}
	
	public void OnFadeInTweenFinished()
	{
		
		overlayTween.RemoveOnFinished(new EventDelegate(instance.OnFadeInTweenFinished));
		overlay.SetActive(false);
		ButtonBase.buttonsAllowed = true;
	}
}
