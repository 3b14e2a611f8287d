/*
 * Swaps each animation-chosen sprite for its mapped counterpart every frame, rather than applying
 * a single sprite when info is assigned.
 */
using UnityEngine;

public class AnimatedCustomizablePart : CustomizablePart {

	bool IsValidSetup() {
		return customizationInfo != null;
	}

	protected override void UpdateData() { }

	void LateUpdate() {
		if (!IsValidSetup()) return;
		Sprite replacement = null;
		if(spriteRenderer.sprite!=null) customizationInfo.sprites.TryGetValue(spriteRenderer.sprite, out replacement);
		// Sprites with no mapping stay as animated.
		if (replacement != null)	spriteRenderer.sprite = replacement;
	}
}
