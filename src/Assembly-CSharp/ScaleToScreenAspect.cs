/*
 * Scales the object once at start so its renderer bounds fill the visible world area, multiplied
 * by size.
 */
using UnityEngine;

public class ScaleToScreenAspect : MonoBehaviour
{
    [SerializeField]
    [Range(0f, 10f)]
    private float size = 1f;

    void Start()
    {
        float screenHeight = ScreenInfo.GetScreenHeight();
        float screenWidth = ScreenInfo.GetScreenWidth();

        // Example: screen width 20, bounds width 10, local x scale 1 and size 1 give an x scale of
        // 2. z is set to 1.
        transform.localScale =
                    new Vector3(screenWidth / renderer.bounds.size.x * transform.localScale.x * size,
                    screenHeight / renderer.bounds.size.y * transform.localScale.y * size, 1);
    }
}
