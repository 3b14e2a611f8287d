using UnityEngine;

public class DisableRendererOnStart : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		// Objects without a renderer are left as they are.
		if(this.renderer != null)
		{
			this.renderer.enabled = false;
		}
	}
}
