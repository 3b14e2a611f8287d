/*
 * Slides one HUD element in or out with the UITweener on its own GameObject; isShown makes
 * repeated MoveIn or MoveOut calls do nothing.
 */
using UnityEngine;

public class HUDElement : MonoBehaviour
{
	private UITweener tween;
    public bool isShown { get; private set; }

    private void Start()
    {
        tween = GetComponent<UITweener>();
    }

    public void MoveIn()
    {
        if (tween != null && !isShown)
        {
			isShown = true;
            tween.PlayForward();
        }
    }

    public void MoveOut()
    {
        if (tween != null && isShown)
        {
			isShown = false;
            tween.PlayReverse();
        }
    }
}
