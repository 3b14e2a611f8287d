/*
 * Radial bar whose fill follows a 0–100 percentage through the material's texture x offset. It can
 * trail a target transform, and it shows or hides by easing its uniform scale toward 1 or 0.
 */
using UnityEngine;

public class RadialBar : MonoBehaviour
{
    //Fields

    [SerializeField]
    public Transform target;
    [SerializeField]
    private Vector2 offset;

    private float percentage;
    private float targetPercentage;

    private float speed = 6.5f;

    private float currentScale = 1;
    private float targetScale;

    public bool inversed;

    //Properties

    public void SetPercentage(float percentage)
    {
        // Values are clamped first, and an inversed bar stores the complement, so 30 becomes 70.
        if (inversed)
            targetPercentage = 100 - Mathf.Clamp(percentage, 0, 100);
        else
            targetPercentage = Mathf.Clamp(percentage, 0, 100);
    }

    public float GetPercentage()
    {
        return targetPercentage;
    }

    //Unity Methods

    private void Awake()
    {
        Show();
    }

    //Methods

    public void Hide()
    {
        targetScale = 0;
    }

    public void HideImmediate()
    {
        targetScale = 0;
        currentScale = 0;
        transform.localScale = Vector3.zero;
    }

    public void Show()
    {
        targetScale = 1;
    }

    private void LateUpdate()
    {
        percentage = Mathf.Lerp(percentage, targetPercentage, Time.deltaTime * 10);
        // The percentage eases toward the target each frame. The offset is percentage/200, so 100
        // maps to 0.5 and 50 maps to 0.25.
        renderer.material.mainTextureOffset = new Vector2(Mathf.Clamp01(percentage / 200), 0);

        if (target != null)
            transform.position = target.position + (Vector3)offset;

        Scaling();
    }

    private void Scaling()
    {
        // Read back from the transform so that scale changes made elsewhere are picked up.
        currentScale = transform.localScale.x;

        if (currentScale != targetScale)
        {
            // Dividing by timeScale keeps the scale animation at a real-time pace; at timeScale
            // 0.5 the step doubles.
            float scaleDelta = Time.deltaTime * (1 / Time.timeScale) * speed;

            if (currentScale > targetScale)
            {
                currentScale -= scaleDelta;
                if (currentScale < targetScale)
                    currentScale = targetScale;
            }
            else if (currentScale < targetScale)
            {
                currentScale += scaleDelta;
                if (currentScale > targetScale)
                    currentScale = targetScale;
            }

            transform.localScale = Vector3.one * currentScale;
        }
    }
}
