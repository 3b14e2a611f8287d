/*
 * Swaps the sprite of an on-screen button prompt to match the gamepad currently in use. Each frame
 * it compares InControl's active device name with the last name seen. Only when the name changes
 * does it pick a sprite set by device name and show the entry for this prompt's button.
 * PlayStation pads use PSsprites, OUYA uses OUYAsprites, the listed Logitech, generic and
 * Executioner pads use NUMBERsprites, and any other name falls back to ABXYsprites.
 */
using UnityEngine;


public class DisplayGamepadButton : MonoBehaviour {
	/// <summary>
	/// Each set is indexed 0 to 3 in A, B, X, Y order, so every array the switch can pick needs at
	/// least four entries.
	/// </summary>
	[SerializeField] private Sprite[] ABXYsprites;
	[SerializeField] private Sprite[] NUMBERsprites;
	[SerializeField] private Sprite[] OUYAsprites;
	[SerializeField] private Sprite[] PSsprites;
	[SerializeField] private Sprite[] POINTsprites;
	/// <summary>
	/// Chooses which of the four entries in the selected set this prompt shows.
	/// </summary>
	[SerializeField] private ButtonType type;
	private SpriteRenderer sRenderer;
	/// <summary>
	/// Starts null, so the first Update with a named device always assigns a sprite.
	/// </summary>
	private string activeDevice;
	
	private enum ButtonType {
		A, B, X, Y
	}
	
	private void Awake() {
		sRenderer = GetComponent<SpriteRenderer>();
	}
	
	private void Update() {
		// Comparing names avoids reassigning the sprite every frame. Switching between two devices
		// that report the same name does not trigger an update.
		if(activeDevice != InControl.InputManager.ActiveDevice.Name) {
			activeDevice = InControl.InputManager.ActiveDevice.Name;
			switch (InControl.InputManager.ActiveDevice.Name) {
				// PlayStation 3 and PlayStation 4 controllers share the same PS sprite set.
				case "Playstation 3 Controller":
					if (type == ButtonType.A) sRenderer.sprite = PSsprites[0];
					if (type == ButtonType.B) sRenderer.sprite = PSsprites[1];
					if (type == ButtonType.X) sRenderer.sprite = PSsprites[2];
					if (type == ButtonType.Y) sRenderer.sprite = PSsprites[3];
					break;
				case "Playstation 4 Controller":
					if (type == ButtonType.A) sRenderer.sprite = PSsprites[0];
					if (type == ButtonType.B) sRenderer.sprite = PSsprites[1];
					if (type == ButtonType.X) sRenderer.sprite = PSsprites[2];
					if (type == ButtonType.Y) sRenderer.sprite = PSsprites[3];
					break;
				case "OUYA Controller":
					if (type == ButtonType.A) sRenderer.sprite = OUYAsprites[0];
					if (type == ButtonType.B) sRenderer.sprite = OUYAsprites[1];
					if (type == ButtonType.X) sRenderer.sprite = OUYAsprites[2];
					if (type == ButtonType.Y) sRenderer.sprite = OUYAsprites[3];
					break;
				// This and the next three named pads all show the numbered sprites.
				case "Logitech RumblePad 2 Controller":
					if (type == ButtonType.A) sRenderer.sprite = NUMBERsprites[0];
					if (type == ButtonType.B) sRenderer.sprite = NUMBERsprites[1];
					if (type == ButtonType.X) sRenderer.sprite = NUMBERsprites[2];
					if (type == ButtonType.Y) sRenderer.sprite = NUMBERsprites[3];
					break;
				case "Logitech Dual Action":
					if (type == ButtonType.A) sRenderer.sprite = NUMBERsprites[0];
					if (type == ButtonType.B) sRenderer.sprite = NUMBERsprites[1];
					if (type == ButtonType.X) sRenderer.sprite = NUMBERsprites[2];
					if (type == ButtonType.Y) sRenderer.sprite = NUMBERsprites[3];
					break;
				case "Generic Gamepad":
					if (type == ButtonType.A) sRenderer.sprite = NUMBERsprites[0];
					if (type == ButtonType.B) sRenderer.sprite = NUMBERsprites[1];
					if (type == ButtonType.X) sRenderer.sprite = NUMBERsprites[2];
					if (type == ButtonType.Y) sRenderer.sprite = NUMBERsprites[3];
					break;
				case "Executioner X Controller":
					if (type == ButtonType.A) sRenderer.sprite = NUMBERsprites[0];
					if (type == ButtonType.B) sRenderer.sprite = NUMBERsprites[1];
					if (type == ButtonType.X) sRenderer.sprite = NUMBERsprites[2];
					if (type == ButtonType.Y) sRenderer.sprite = NUMBERsprites[3];
					break;
				// Any device name not listed above gets the A/B/X/Y set.
				default:
					if (type == ButtonType.A) sRenderer.sprite = ABXYsprites[0];
					if (type == ButtonType.B) sRenderer.sprite = ABXYsprites[1];
					if (type == ButtonType.X) sRenderer.sprite = ABXYsprites[2];
					if (type == ButtonType.Y) sRenderer.sprite = ABXYsprites[3];
					break;
			}
		}
	}
}
