using UnityEngine;

public class ScaleToTargetScale : MonoBehaviour
{
    [SerializeField]
    private Vector3 targetScale;

    private Vector3 currentScale;
    private Vector3 startScale;

    private float speed = 2f;

    void Start()
    {
        currentScale = transform.localScale;
        startScale = transform.localScale;

    }

    void Update()
    {
        currentScale = transform.localScale;

        if (currentScale != targetScale)
        {
            float scalingOffset = Time.deltaTime * speed;

            if (currentScale.x < targetScale.x)
            {
                currentScale.x = Mathf.Min(currentScale.x + scalingOffset, targetScale.x);
                currentScale.y = Mathf.Min(currentScale.y + scalingOffset, targetScale.y);
            }
            else
            {
                currentScale.x = Mathf.Max(currentScale.x - scalingOffset, targetScale.x);
                currentScale.y = Mathf.Max(currentScale.y - scalingOffset, targetScale.y);
            }
            currentScale.z = targetScale.z;

            transform.localScale = currentScale;
        }
    }

    void OnDisable()
    {
        transform.localScale = startScale;
    }
}
