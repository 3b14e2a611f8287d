/*
 * Moves this object's SpriteRenderer alpha toward a target, starting from the renderer's own
 * color. Each frame the step is fadeSpeed times SoccerUtilities.iDT. FadeIn, FadeOut and
 * FadeIn(alpha) only set the target. FadeInOut sets the target to 1 and marks a fade back to 0 for
 * when alpha reaches it.
 */
using UnityEngine;

public class SpriteFade : MonoBehaviour
{
    private float targetAlpha=0;
    [SerializeField]
    private float fadeSpeed=2;
    Color fadeColor = Color.white;
    SpriteRenderer spriteRenderer;
    bool fadeOutAfterFadeIn;
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogError(gameObject.name + " needs an SpriteRenderer attached. Please add one.");
        }
        fadeColor = spriteRenderer.color;
    }

    public void FadeInOut(float time)
    {
        FadeIn(1f);
        fadeOutAfterFadeIn = true;
    }


    public void FadeIn()
    {
        targetAlpha= 1;
    }

    public void FadeIn(float targetAlpha)
    {
        this.targetAlpha = targetAlpha;
    }

    public void FadeOut()
    {
        targetAlpha= 0;
    }

    void Update()
    {
        if (fadeColor.a != targetAlpha)
        {
            // With fadeSpeed 2 and an iDT of 0.016, alpha moves 0.032 per frame, and the overshoot
            // checks below clamp it onto the target.
            float delta = SoccerUtilities.iDT*fadeSpeed;
            if (fadeColor.a > targetAlpha)
            {
                fadeColor.a-=delta;
                if(fadeColor.a< targetAlpha)
                {
                    fadeColor.a = targetAlpha;
                }
            }
            else if (fadeColor.a < targetAlpha)
            {
                fadeColor.a += delta;
                if (fadeColor.a > targetAlpha)
                {
                    fadeColor.a = targetAlpha;
                }
            }

            // This is checked after clamping, so fading out begins on the frame alpha lands
            // exactly on its target.
            if (fadeColor.a == targetAlpha && fadeOutAfterFadeIn == true)
            {
                FadeOut();
                fadeOutAfterFadeIn = false;
            }
            spriteRenderer.color = fadeColor;
        }
    }
}
