/*
 * Highscore popup with two tabs that swap when a left or right control is released while it is
 * visible. Its online buttons are shown only when the player is logged into social gaming, before
 * the base Start sets up the tween.
 */
using UnityEngine;

public class PopupHighscore : PopupBase2
{
    [SerializeField]
    private GameObject tab_highscore, tab_achievements;
        [SerializeField]
    private GameObject onlineButton_h, onlineButton_a;

    protected override void Start()
    {
        if (SocialGamingController.loggedIntoSocialGaming)
        {
            onlineButton_h.SetActive(true);
            onlineButton_a.SetActive(true);
        }

        base.Start();
    }

    void Update()
    {
        if (isVisible)
        {
            if (InputController.ControlLeftWasReleased || InputController.ControlRightWasReleased)
            {
                SwitchTabs();
            }

        }

    }

    void SwitchTabs()
    {
        // Each call flips both tabs, so if exactly one starts active, each switch swaps which tab
        // is shown.
        tab_highscore.SetActive(!tab_highscore.activeSelf);
        tab_achievements.SetActive(!tab_achievements.activeSelf);
    }
}
