using UnityEngine;

public class FadeInOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        // Fades in over half a second when this object starts.
        Fade.FadeIn(0.5f);
	}
}
