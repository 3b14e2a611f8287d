/*
 * Stretches the background sprite to the screen width, once at Start and on each
 * GameController.OnResize, or every frame while inUpdate is set.
 */
using UnityEngine;

public class MainMenuBackgroundScale : MonoBehaviour {

	[SerializeField]
	private bool inUpdate;
	
	[Range(0,10)]
	[SerializeField]
	private float size = 1;
	
	// Use this for initialization
	void Start () {
	
		GameController.OnResize += RescaleOnScreenSize;
		
		ScaleToScreen();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(inUpdate) {
			ScaleToScreen();
		}
	}
	
	private void ScaleToScreen() {
		float screenRatio = ScreenInfo.GetScreenWidth () ;
		
		float screenWidth = ScreenInfo.GetScreenWidth ();
		
		// Multiplying by the current scale cancels the scale already in the bounds: unscaled width
		// 2 at scale 3 has bounds 6, and screen width 10 gives 10/6*3 = 5, a rendered width of 10.
		transform.localScale = new Vector3 (screenWidth / renderer.bounds.size.x *transform.localScale.x*size, screenRatio /renderer.bounds.size.y* transform.localScale.y*size, 1);
		
	}
	
	private void RescaleOnScreenSize() {
		if(!inUpdate) {
			ScaleToScreen();
		}
	}
	
	private void OnDestroy() {
		GameController.OnResize -= RescaleOnScreenSize;
	}
}
