/*
 * When ScreenData.densityScale is below 1, shrinks both pads by that factor at Start. It also sets
 * fixed anchor offsets: 40 for the scroll pad's right anchor and 150 for the analog pad's left
 * anchor.
 */
using UnityEngine;

public class HUDPad_scale : MonoBehaviour
{
    [SerializeField]
    private GameObject scrollPad;

	[SerializeField]
	private GameObject analogPad;

    // Use this for initialization
    void Start()
    {
        if (ScreenData.densityScale < 1)
        {
			scrollPad.transform.localScale *= ScreenData.densityScale;
            scrollPad.GetComponent<UI2DSprite>().rightAnchor.absolute = 40;

			analogPad.transform.localScale *= ScreenData.densityScale;
			analogPad.GetComponent<UI2DSprite>().leftAnchor.absolute = 150;
        }
    }
}
