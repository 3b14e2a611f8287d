/*
 * Lets any code toggle one overlay's renderer; Awake stores the instance, otherwise the
 * GameController object's component is used.
 */
using UnityEngine;

public class OverlayController : MonoBehaviour
{

    public static OverlayController instance;

    void Awake()
    {
        instance = this;
    }

    public static void SetOverlayEnabled(bool state)
    {
        if (instance == null)
        {
            instance = GameController.instance.GetComponent<OverlayController>();
        }
        instance.renderer.enabled = state;
    }
}
