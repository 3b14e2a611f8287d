/*
 * Moves the object's local x and y scale toward targetScale at a fixed 2 units per second, and
 * puts the starting scale back when the component is disabled.
 */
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
            // Example: at 60 fps each axis moves about 0.033 per frame, and MoveTowards stops
            // exactly on the target without overshooting.
            float scalingOffset = Time.deltaTime * speed;

            currentScale.x = Mathf.MoveTowards(currentScale.x, targetScale.x, scalingOffset);
            currentScale.y = Mathf.MoveTowards(currentScale.y, targetScale.y, scalingOffset);
            // z jumps straight to the target instead of being animated.
            currentScale.z = targetScale.z;

            transform.localScale = currentScale;
        }
    }

    void OnDisable()
    {
        transform.localScale = startScale;
    }
}
