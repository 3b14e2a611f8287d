/*
 * Button that starts the social gaming login on release and hides itself while logged in. At start
 * it subscribes once to the login and logout events: login deactivates the object, logout
 * reactivates it. Subscriptions are removed only on destroy, so they still fire while the object
 * is inactive. On deactivation, selection moves to the left neighbour, and the two neighbours are
 * linked to each other. Reactivation links them back to this button.
 */
using UnityEngine;

public class ButtonGoogleSignIn :  ButtonBase
{
    protected override void OnButtonStart()
    {
        base.OnButtonStart();
        RegisterSocialLoginDelegate();
        if (SocialGamingController.loggedIntoSocialGaming)
        {
            gameObject.SetActive(false);
        }
    }

    private bool disabledButtonAfterLogin;
    private bool socialLoginDelegateRegistered;
    private void RegisterSocialLoginDelegate()
    {
        if (!socialLoginDelegateRegistered)
        {
            socialLoginDelegateRegistered = true;
            SocialGamingController.OnLoggedIntoSocialGaming += LogIntoGPGS;
            SocialGamingController.OnLoggedOutOfSocialGaming += ReeanbleButtonOnLogOf; 
        }
    }

    private void UnregisterSocialLoginDelegate()
    {
        if (socialLoginDelegateRegistered)
        {
            socialLoginDelegateRegistered = false;
            SocialGamingController.OnLoggedIntoSocialGaming -= LogIntoGPGS;
            SocialGamingController.OnLoggedOutOfSocialGaming -= ReeanbleButtonOnLogOf;
        }
    }

    void ReeanbleButtonOnLogOf()
    {
        gameObject.SetActive(true);
    }

    protected override void OnButtonUp()
    {
        SocialGamingController.LogIntoSocialGaming();
    }

    void LogIntoGPGS()
    {
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // OnDisable also runs when a parent is deactivated. This check limits the relinking to
        // this object itself being turned off.
        if (!gameObject.activeSelf)
        {
            if (MenuControllerParent.currentMenuController.selectedObject == gameObject)
            {
                MenuControllerParent.currentMenuController.UnselectCurrentObject();
                MenuControllerParent.currentMenuController.selectedObject = onLeft;
                MenuControllerParent.currentMenuController.SelectGameObject(onLeft);
            }
            onLeft.GetComponent<ButtonHolder>().onRight = onRight;
            onRight.GetComponent<ButtonBase>().onLeft = onLeft;
            disabledButtonAfterLogin = true;
        }
    }

    void OnDestroy()
    {
        UnregisterSocialLoginDelegate();
    }

    void OnEnable()
    {
        // This only undoes the changes made by OnDisable, so the first enable keeps the neighbour
        // links as they were set.
        if (disabledButtonAfterLogin)
        {
            disabledButtonAfterLogin = false;
            onLeft.GetComponent<ButtonHolder>().onRight = gameObject;
            onRight.GetComponent<ButtonBase>().onLeft = gameObject;
        }
    }
}
