/*
 * Opens the highscore popup on release and swaps its icons between the GPGS sprites and generic
 * sprites to follow the social-gaming login state. On the first update it stores the base icons as
 * the generic pair, reads the current login state and subscribes to login and logout events.
 * OnDestroy unsubscribes.
 */
using UnityEngine;

public class ButtonLocalHighscore : ButtonBase {

	[SerializeField] private Sprite spriteGPGSSelected;
	[SerializeField] private Sprite spriteGPGSUnselected;
	private Sprite genericSelected, genericUnselected;
	private bool isLoggedIntoGPGS;
	private bool checkedForGPGS;

	protected override void OnButtonUp ()
	{
		MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.HIGHSCORE);
	}

	protected override void OnButtonUpdate ()
	{
		// Runs only once; whatever icons the base class holds at this moment become the pair
		// restored on logout.
		if(!checkedForGPGS)
		{
			checkedForGPGS = true;
			genericSelected = selectedIcon;
			genericUnselected = unselectedIcon;
			isLoggedIntoGPGS = SocialGamingController.loggedIntoSocialGaming;
			SocialGamingController.OnLoggedIntoSocialGaming += LogIntoGPGS;
			SocialGamingController.OnLoggedOutOfSocialGaming += LogOutGPGS;
			ChangeSprites(isLoggedIntoGPGS);
		}
	}
	
	/// <summary>
	/// Lets gamepad input go through the same path as a mouse release.
	/// </summary>
	public void GamepadButtonUp(){
		OnMouseUpAsButton();
	}

	void LogIntoGPGS()
	{
		ChangeSprites(true);
	}
	
	void LogOutGPGS()
	{
		ChangeSprites(false);
	}

	void ChangeSprites(bool gpgpsLoggedIn)
	{
		if(gpgpsLoggedIn)
		{
			ChangeButtonIconSelected(spriteGPGSSelected);
			ChangeButtonIconUnselected(spriteGPGSUnselected);
		}
		else
		{
			ChangeButtonIconSelected(genericSelected);
			ChangeButtonIconUnselected(genericUnselected);
		}
	}

	void OnDestroy()
	{
		SocialGamingController.OnLoggedIntoSocialGaming -= LogIntoGPGS;
		SocialGamingController.OnLoggedOutOfSocialGaming -= LogOutGPGS;
	}
}
