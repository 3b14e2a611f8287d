using UnityEngine;
using galrerel;

public class CameraAdCheck : MonoBehaviour
{
    private bool adsDeactivatedOnSnapView = false;

    // The banner lies along the bottom of the screen: while it shows, the camera draws above it.
    public void CheckForAdAndResize()
    {
        float adShare = 0f;
        if (!adsDeactivatedOnSnapView && AdManager.Instance.GetAdVisibility())
        {
            // Share of the screen height the banner covers. Example: a 100 px banner on a 1000 px
            // screen gives 0.1, so the viewport starts at 0.1 and is 0.9 high.
            adShare = GameController.instance.GetAdHeight() / Screen.height;
        }
        // With no banner, or ads turned off for snap view, adShare is 0 and the camera fills the
        // screen.
        GetComponent<Camera>().rect = new Rect(0f, adShare, 1f, 1f - adShare);
    }

    public void SetDeactivateAdsOnSnapView(bool adsDeactivate)
    {
        adsDeactivatedOnSnapView = adsDeactivate;
        // Applies the new flag right away instead of waiting for the next ad change.
        CheckForAdAndResize();
    }
}
