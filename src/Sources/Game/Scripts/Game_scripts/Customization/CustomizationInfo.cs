/*
 * Describes how one part is restyled: either by a single replacement sprite or by a
 * sprite-to-sprite map, with a tint that defaults to white.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomizationInfo {

    public bool hairRendererEnabled {get; set;}
    public bool isHD { get; private set; }
	public Color spriteColor { get; private set; }
	public Sprite replacementSprite { get; private set; }
	public Dictionary<Sprite, Sprite> sprites { get; private set; }

	public CustomizationInfo(Sprite replacementSprite, bool isHD = false, bool hairRendererEnabled = true) {
		this.replacementSprite = replacementSprite;
		this.isHD = isHD;
        this.hairRendererEnabled = hairRendererEnabled;
        spriteColor = Color.white;
	}

	/// <summary>
	/// Chains to the first constructor, so hairRendererEnabled stays true and the white tint is
	/// overwritten by the given color.
	/// </summary>
	public CustomizationInfo(Sprite replacementSprite, Color spriteColor, bool isHD = false) : this(replacementSprite, isHD) {
		this.spriteColor = spriteColor;
	}

	/// <summary>
	/// hairRendererEnabled is left at false here, and replacementSprite stays null.
	/// </summary>
	public CustomizationInfo(Dictionary<Sprite, Sprite> sprites, bool isHD = false) {
		this.sprites = sprites;
		this.isHD = isHD;
        spriteColor = Color.white;
	}

	public CustomizationInfo(Dictionary<Sprite, Sprite> sprites, Color spriteColor, bool isHD = false) : this(sprites, isHD) {
		this.spriteColor = spriteColor;
	}
}
