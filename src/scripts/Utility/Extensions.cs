/*
 * Provides two extension helpers: one steps a color's alpha toward a target without overshooting,
 * and the other finds a descendant GameObject by name, including inactive ones.
 */
using UnityEngine;

public static class ColorExtension
{
	public static Color Fade(this Color fadeColor, float fadeSpeed, float targetAlpha)
    {
        // The step size is Time.deltaTime times SoccerUtilities.iDT times fadeSpeed times 10. The
        // branches below then clamp the alpha at targetAlpha from either side.
        float alpha = Time.deltaTime*SoccerUtilities.iDT*fadeSpeed*10;
       
        if (fadeColor.a > targetAlpha)
        {
            fadeColor.a -= alpha;
            
            if (fadeColor.a < targetAlpha) {
                fadeColor.a = targetAlpha;
            }
        }
        else if (fadeColor.a < targetAlpha)
        {
            fadeColor.a += alpha;
            
            if (fadeColor.a > targetAlpha) {
                fadeColor.a = targetAlpha;
            }
        }
        return fadeColor;
    }
    
}

public static class TransformExtension
{
	public static GameObject GetChildInChildren(this Transform _transform, string name)
	{
		// Passing true includes inactive objects. The search also covers this transform itself and
		// returns the first name match, or null if there is none.
		Component[] list = _transform.GetComponentsInChildren(typeof(Transform), true);
		foreach(Transform t in list)
		{
			if(t.gameObject.name == name)
				return t.gameObject;
		}
		return null;
	}
}
