/*
 * ButtonBase subclass whose release handler has an empty body, so nothing happens.
 */
using UnityEngine;

public class ButtonAchievementsOpen : ButtonBase 
{	
	protected override void OnButtonUp ()
	{
	}
}
