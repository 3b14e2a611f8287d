/*
 * Popup that plays its required TweenScale from zero scale each time it is enabled and reverses it
 * on Hide, tracking visibility in isVisible.
 */
using UnityEngine;

[RequireComponent(typeof(TweenScale))]
public class PopupBase2 : MonoBehaviour
{
    public TweenScale scaleAnimation { get; private set; }
    protected bool isVisible { get; private set; }

    void OnEnable()
    {
        RestartAnimation();
    }

    public void RestartAnimation()
    {
        // scaleAnimation is assigned in Start, so the OnEnable that comes before the first Start
        // skips this; later re-enables restart from zero scale.
        if (scaleAnimation != null)
        {
            transform.localScale = new Vector3(0f, 0f, 1f);
            scaleAnimation.PlayForward();
            scaleAnimation.ResetToBeginning();
            isVisible = true;
        }
    }

	protected virtual void Start ()
    {
        scaleAnimation = GetComponent<TweenScale>();

        // Marks the popup visible at start only if the tween component is enabled.
        if (scaleAnimation.enabled)
        {
            isVisible = true;
        }
	}

    public void ResetStartAnimation()
    {
        scaleAnimation.enabled = true;
    }

    public void Hide()
    {
        scaleAnimation.PlayReverse();
        isVisible = false;
    }
}
