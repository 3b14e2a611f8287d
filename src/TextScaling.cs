/*
 * Once at Start, scales the object uniformly so its rendered width becomes sizeX times
 * ScreenInfo's screen width. For example, a screen width of 10, sizeX 0.5 and bounds of 2 at scale
 * 1 give scale 2.5, for a width of 5.
 */
using UnityEngine;

public class TextScaling : MonoBehaviour {
    [SerializeField] private float sizeX;
    [SerializeField] private bool usePerspectiveCamera;

	private void Start ()
	{
	    float size;

	    if (!usePerspectiveCamera)
	    {
	        size = ScreenInfo.GetScreenWidth() * sizeX / renderer.bounds.size.x * transform.localScale.x;
	        transform.localScale = new Vector3(size, size, 1);
	    }
	    else
	    {
            size = ScreenInfo.GetScreenWidth() * sizeX / renderer.bounds.size.x * transform.localScale.x;
            transform.localScale = new Vector3(size, size, 1);
        }
    }
}
