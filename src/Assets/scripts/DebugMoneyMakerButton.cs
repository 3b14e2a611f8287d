using UnityEngine;

public class DebugMoneyMakerButton : ButtonBase
{
    /// <summary>
    /// Each press raises the coins to 20, or multiplies them by ten once they are at 20 or more,
    /// giving 20, then 200, then 2000.
    /// </summary>
    protected override void OnButtonUp()
    {
        // Setze Coins auf mindestens 20 oder multipliziere Coins mit 10
		if (GameController.instance.PlayerCoins < 20 ) 
		{
			GameController.instance.PlayerCoins = 20;
		} else 
		{
			GameController.instance.PlayerCoins = GameController.instance.PlayerCoins * 10;
		}
	}
}
