using UnityEngine;

public class ScreenData : MonoBehaviour
{
    private static ScreenData instance;

    /// <summary>
    /// Used when Screen.dpi reports zero or less, which Unity does when the density is unknown.
    /// </summary>
    private const float DEFAULT_DPI = 160;

    private const float DEFAULT_HEIGHT = 320;

    private const float MIN_DENSITY_SCALE = 0.75f;
    private const float MAX_DENSITY_SCALE = 1f;
    private const float DENSITY_SCALE_FACTOR = 1.5f;

    public static ScreenData GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("ScreenData").AddComponent<ScreenData>();
        }
        return instance;
    }

    /**
     * Cached dpi level
     */
    private static float _dpi = -1;

    /**
     * Cached density scale level
     */
    private static float _densityScale = -1;

    /**
     * Devices screen density value, the amount of native-colored pixels on one inch
     */
    public static float dpi
    {
        get
        {
            // -1 marks "not yet computed". The value is cached once and never re-read.
            if (_dpi <= 0)
            {
                _dpi = Screen.dpi <= 0 ? DEFAULT_DPI : Screen.dpi;
            }
            return _dpi;
        }
    }

    /**
     * Scaling factor for the density
     * The highter the devices resolution, the smaller the density scale. This scale shrinks UI which doesn't get more details
     */
    public static float densityScale
    {
        get
        {
            if (_densityScale <= 0)
            {
                // DEFAULT_HEIGHT is a float, so the division is fractional. For dpi 320 at height
                // 1280: 1.5*320/160/(1280/320) = 3/4 = 0.75. For dpi 160 at height 320: the result
                // is 1.5, clamped to 1.
                _densityScale = DENSITY_SCALE_FACTOR * dpi / DEFAULT_DPI / (Screen.height / DEFAULT_HEIGHT);
                _densityScale = Mathf.Clamp(_densityScale, MIN_DENSITY_SCALE, MAX_DENSITY_SCALE);
            }
            return _densityScale;
        }
    }
}
