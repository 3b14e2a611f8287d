/*
 * Shows or hides a set of objects depending on whether gamepad input is in use, checking again
 * every frame. With enable true the objects are shown during gamepad use and hidden otherwise;
 * with enable false this is inverted. When spriteRendererOnly is set, only each object's
 * SpriteRenderer is toggled instead of the whole GameObject.
 */
using UnityEngine;
using InControl;


public class EnableChildrenIfGamepadUse : MonoBehaviour {
	[SerializeField] private GameObject[] enableObjects;
	[SerializeField] private bool spriteRendererOnly;
	[SerializeField] private bool enable = true;
	private SpriteRenderer[] spriteRenderers;
	
	void Start() {
		if(spriteRendererOnly) {
			// The renderers are cached once here, so in this mode every entry needs a
			// SpriteRenderer, and objects added to enableObjects after Start have no cached
			// renderer.
			spriteRenderers = new SpriteRenderer[enableObjects.Length];
			for(int i = 0;i < enableObjects.Length;i++) {
				spriteRenderers[i] = enableObjects[i].GetComponent<SpriteRenderer>();
			}
		}
		CheckAndDisable();
	}
	
	void Update() {
		CheckAndDisable();
	}
	
	void CheckAndDisable() {
		if(InputController.useGamepad) {
			for(int i = 0;i < enableObjects.Length;i++) {
				if(!spriteRendererOnly) {
					enableObjects[i].SetActive(enable);
				}else {
					spriteRenderers[i].enabled = enable;
				}
			}
		}else{
			for(int i = 0;i < enableObjects.Length;i++) {
				if(!spriteRendererOnly) {
					enableObjects[i].SetActive(!enable);
				}else {
					spriteRenderers[i].enabled = !enable;
				}
			}
		}
	}
}
