/*
 * Base for buttons that open a social gaming window. On release it opens the window at once if
 * logged in. Otherwise it subscribes to the login events and starts a login, and opens the window
 * only on success. A flag keeps repeated taps from subscribing twice, and success, failure or
 * destruction unsubscribes. Dismissing the Game Center view re-enables button input.
 */
using UnityEngine;

public abstract class ButtonSocialOnline : ButtonBase
{
	private bool gpgsDelegatesRegistered;

	protected abstract void OpenWindowAction();

	protected override void OnButtonAwake()
	{
		base.OnButtonAwake();
		GameCenterManager.dispatcher.addEventListener("game_center_dismiss_view", new EventHandlerFunction(this.OnDismissGameCenterView));
	}

	protected override void OnButtonUp()
	{
		if (SocialGamingController.loggedIntoSocialGaming)
		{
			this.StartWindowAction();
		}
		else
		{
			this.RegisterLoginDelegates();
			SocialGamingController.LogIntoSocialGaming();
		}
	}

	private void StartWindowAction()
	{
		if (!SocialGamingController.loggedIntoSocialGaming)
		{
			return;
		}
		this.OpenWindowAction();
	}

	protected void SyncOnlineData()
	{
		if (GameController.instance.syncAvaillable)
		{
		}
	}

	private void RegisterLoginDelegates()
	{
		if (!this.gpgsDelegatesRegistered)
		{
			this.gpgsDelegatesRegistered = true;
			SocialGamingController.OnLoggedIntoSocialGaming += new SocialGamingController.OnLoggedIntoGPGSEvent(this.OpenRequestedWindowAfterLogin);
			// Failure only unsubscribes, so the next tap starts a fresh login.
			SocialGamingController.OnFailedToLogIntoSocialGaming += new SocialGamingController.OnLoggedIntoGPGSEvent(this.RemoveLoginDelegates);
		}
	}

	private void OpenRequestedWindowAfterLogin()
	{
		// Opens first, then unsubscribes; the flag ensures the removal runs once.
		this.OpenWindowAction();
		this.RemoveLoginDelegates();
	}

	private void RemoveLoginDelegates()
	{
		if (this.gpgsDelegatesRegistered)
		{
			this.gpgsDelegatesRegistered = false;
			SocialGamingController.OnLoggedIntoSocialGaming -= new SocialGamingController.OnLoggedIntoGPGSEvent(this.OpenRequestedWindowAfterLogin);
			SocialGamingController.OnFailedToLogIntoSocialGaming -= new SocialGamingController.OnLoggedIntoGPGSEvent(this.RemoveLoginDelegates);
		}
	}

	private void OnDestroy()
	{
		this.RemoveLoginDelegates();
	}

	public void OnDismissGameCenterView()
	{
		ButtonBase.buttonsAllowed = true;
	}
}
