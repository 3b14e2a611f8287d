/*
 * Keeps the object's x scale sized to the visible world width times additionalStrechFactor. The
 * width is recomputed either every frame or only at start and when the OnResize event fires.
 */
using UnityEngine;

public class ScaleToScreenWidth : MonoBehaviour {

    private float xScale;

    [SerializeField]
    private bool scaleInUpdate = false;

    [SerializeField]
    private float additionalStrechFactor = 1.5f;

    // Use this for initialization
	void Start () 
    {
        xScale = ScreenInfo.GetScreenWidth() / renderer.bounds.size.x * transform.localScale.x * additionalStrechFactor;
        // Subscribed here and removed in OnDestroy, so the event stops calling this object once it
        // is destroyed.
        GameController.OnResize += RescaleOnResChange;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (scaleInUpdate)
        {
            xScale = ScreenInfo.GetScreenWidth() / renderer.bounds.size.x * transform.localScale.x * additionalStrechFactor;
        }
        // Applied every frame even when the width is not recomputed, so any other change to the x
        // scale is overwritten.
        transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
	}

    void RescaleOnResChange()
    {
        // Skipped when scaleInUpdate is on, because Update already recomputes the width each
        // frame.
        if (!scaleInUpdate)
        {
            xScale = ScreenInfo.GetScreenWidth() / renderer.bounds.size.x * transform.localScale.x * additionalStrechFactor;
            transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
        }
    }

    void OnDestroy()
    {
        GameController.OnResize -= RescaleOnResChange;
    }
}
