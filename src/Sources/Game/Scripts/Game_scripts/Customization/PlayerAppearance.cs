/*
 * Pushes the stored customization onto every CustomizablePart under this object, matching each
 * part by its type.
 */
using UnityEngine;

public class PlayerAppearance : MonoBehaviour {

	public enum PlayerType { NPC_NORMAL, NPC_HEAVY, NPC_KEEPER, NORMAL}

	public PlayerType playerType;
	public bool useHDSprites = false;

    public CustomizationData customizationData { get; set; }

	/// <summary>
	/// customizationData must be set first; a part with no entry keeps its current info, and only a
	/// warning is logged.
	/// </summary>
	public void ApplyCostumization() {
		var customizableParts = GetComponentsInChildren<CustomizablePart>(true);
		foreach (var cpart in customizableParts) {
			CustomizationInfo newInfo;
			if (customizationData.content.TryGetValue(cpart.type, out newInfo)) {
				cpart.CustomizationInfo = newInfo;
			} else {
				DebugTORDALOR.LogWarning("[Player Appeareance] No Data found for part " + cpart.type + ".");
			}
		}
	}
}
