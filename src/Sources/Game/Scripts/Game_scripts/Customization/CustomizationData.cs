/*
 * Bundles a skin color number with the per-part-type customization map; the map is fixed at
 * construction.
 */
using System.Collections.Generic;

public class CustomizationData {

	public int skinColor  { set; get; }

	public Dictionary<CustomizableType, CustomizationInfo> content { private set; get; }

	public CustomizationData(Dictionary<CustomizableType, CustomizationInfo> content) {
		this.content = content;
	}

}
