/*
 * Renders one customizable slot of a character, applying the assigned info to the sibling
 * SpriteRenderer whenever that info changes.
 */
using UnityEngine;

public class CustomizablePart : MonoBehaviour {

	public CustomizableType type;

	public CustomizationInfo CustomizationInfo { get { return customizationInfo; } set { customizationInfo = value; UpdateData(); } }

	protected CustomizationInfo customizationInfo;
	protected SpriteRenderer spriteRenderer;

	void Start() {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	protected virtual void UpdateData() {
		// The setter can run before Start, so the renderer is fetched here if it is still missing.
		if (spriteRenderer == null) spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = customizationInfo.replacementSprite;
		spriteRenderer.color = customizationInfo.spriteColor;
		spriteRenderer.enabled = customizationInfo.hairRendererEnabled;
	}

}
