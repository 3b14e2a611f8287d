/*
 * A floating clock-and-time popup that rises and fades each frame and destroys itself once fully
 * transparent.
 */
using UnityEngine;

public class TimePopup : MonoBehaviour
{
    private GameObject clockIcon;
    private GameObject timeText;

    private SpriteRenderer clockIconRenderer;
    private CCText timeCCText;

    private Color clockIconColor;
    private Color timeTextColor;
    private Color timeTextOutlineColor;

    private float alpha = 1f;
    private float fadeSpeed = 0.5f;
    private float moveSpeed = 0.8f;

    private void Awake()
    {
        clockIcon = transform.FindChild("ClockIcon").gameObject;
        timeText = transform.FindChild("TimeText").gameObject;

        clockIconRenderer = clockIcon.GetComponent<SpriteRenderer>();
        timeCCText = timeText.GetComponent<CCText>();

        // The starting colours are cached so only alpha changes each frame; the outline colour
        // lives on the text's material under _OutlineColor.
        clockIconColor = clockIconRenderer.color;
        timeTextColor = timeCCText.Color;
        timeTextOutlineColor = timeText.renderer.material.GetColor("_OutlineColor");
    }

    private void Update()
    {
        transform.localScale = Vector3.one;
        ColorFadeOut();
        MoveUp();
    }

    private void ColorFadeOut()
    {
        // With fadeSpeed 0.5, alpha drops from 1 to 0 in about two seconds, after which the popup
        // is destroyed.
        alpha -= Time.deltaTime * fadeSpeed;

        clockIconColor.a = alpha;
        timeTextColor.a = alpha;
        timeTextOutlineColor.a = alpha;

        clockIconRenderer.color = clockIconColor;
        timeCCText.Color = timeTextColor;
        timeText.renderer.material.SetColor("_OutlineColor", timeTextOutlineColor);

        if (alpha <= 0f)
        {
            Destroy(gameObject);
        }
    }

    private void MoveUp()
    {
        // Moves the two children, not the root, upward by moveSpeed units per second in local
        // space: about 1.6 units over the two-second fade.
        clockIcon.transform.localPosition += new Vector3(0, Time.deltaTime * moveSpeed, 0);
        timeText.transform.localPosition += new Vector3(0, Time.deltaTime * moveSpeed, 0);
    }


}
