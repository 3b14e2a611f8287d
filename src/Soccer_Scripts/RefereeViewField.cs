/*
 * Keeps the view-field sprite at sorting order -1 and sways it ±5 degrees about z. The timer
 * advances by 2 per second, so one sway takes π seconds.
 */
using UnityEngine;

public class RefereeViewField : MonoBehaviour {

    private SpriteRenderer myRenderer;
    private float timer = 0f;

	// Use this for initialization
	void Start () 
    {
        myRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (myRenderer.sortingOrder != -1)
            myRenderer.sortingOrder = -1;

        timer += Time.deltaTime * 2f;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 5f * Mathf.Sin(timer));
	}

    public void RedCardOverlay()
    {
        // Halves green and blue on each call, so repeated calls make the red deeper; this Color
        // constructor also resets alpha to 1.
        myRenderer.color = new Color(myRenderer.color.r, myRenderer.color.g * 0.5f, myRenderer.color.b * 0.5f);
    }
}
