/*
 * Keeps one shop button marked as the chosen ball and buys it. SetSelection moves the mark from
 * the old button to the new one. SelectBall checks the player's coins, then either records a free
 * use or charges the price and saves the coins. It then gives the Ball-tagged object the button's
 * ball type and skips the parent popup.
 */
using UnityEngine;

public class BallSelection : MonoBehaviour
{
	public BallShopButton currentSelectedButton;

	private void Start()
	{
		this.currentSelectedButton.SetBallSelect(true);
	}

	public void SetSelection(BallShopButton button)
	{
		this.currentSelectedButton.SetBallSelect(false);
		this.currentSelectedButton = button;
		button.SetBallSelect(true);
	}

	public void SelectBall()
	{
		BallShopButton button = this.currentSelectedButton;
		// A price equal to the player's coins still buys; only a higher price shows the
		// not-enough-money popup.
		if (button.ballPrice > GameController.instance.PlayerCoins)
		{
			MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.NOTENOUGHMONEY, true);
			return;
		}
		if (button.ballPrice == 0)
		{
			GameController.SetBallUsedForFree((int)button.myBallType);
		}
		else
		{
			GameController.instance.PlayerCoins -= button.ballPrice;
			GameController.instance.SavePlayerCoins();
		}
		GameObject.FindWithTag("Ball").GetComponent<BallBase>().SetBallType(button.myBallType);
		base.transform.parent.GetComponent<VSPopup>().Skip();
	}
}
