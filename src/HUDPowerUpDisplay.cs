/*
 * Shows the localized name of a power-up as a banner that slides in, waits stayTime and slides
 * out. It uses the same callback chain as the achievement banner: Show adds Hide, Hide swaps
 * itself for Reset, and Reset clears isShowing.
 */
using UnityEngine;

public class HUDPowerUpDisplay : MonoBehaviour
{
    [SerializeField] private float stayTime = 2f;
    [SerializeField] private float duration = 0.75f;

    private TBLocalize uiLocalize;
    private TweenPosition positionTween;

    public static HUDPowerUpDisplay instance { get; private set; }

    public bool isShowing { get; set; }

    private void Awake()
    {
        if (instance == null) instance = this;
        else Destroy(gameObject);
    }

    private void Start()
    {
        uiLocalize = GetComponentInChildren<TBLocalize>();
        positionTween = GetComponent<TweenPosition>();
    }
	
	/// <summary>
	/// Snaps the banner back to the tween's from position and stops the tween;
	/// HUDAchievementDisplay calls this when it takes an achievement from its queue.
	/// </summary>
	public void HideImmediately()
	{
		positionTween.ResetToBeginning();
		positionTween.enabled = false;
		transform.localPosition = positionTween.from;
		isShowing = false;
	}

    public void Reset()
    {
        positionTween.duration = duration;
        positionTween.delay = 0f;

        isShowing = false;
        positionTween.RemoveOnFinished(new EventDelegate(Reset));
    }

    public void Hide()
    {
        positionTween.delay = stayTime;
        positionTween.PlayReverse();
        positionTween.RemoveOnFinished(new EventDelegate(Hide));
        positionTween.AddOnFinished(Reset);
    }

    public void Show(PowerUp.PowerUpType type)
    {
        isShowing = true;
        // The power-up enum member's name serves directly as the localization key.
        uiLocalize.key = type.ToString();
        uiLocalize.OnLocalize();
        positionTween.PlayForward();
        positionTween.AddOnFinished(Hide);
    }
}
