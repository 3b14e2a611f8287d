/// <summary>
/// Buy button for the teaser's outfit. On release it checks outfitPrice against the player's coins.
/// If the coins cover it, it plays the buy sound, deducts the price and unlocks the outfit for the
/// current team when it is SECOND, or for team 0 otherwise. It then marks the teaser checked so its
/// OnDestroy keeps the outfit, disables buttons and loads the next level after one second. If the
/// coins fall short, it shows the not-enough-money popup and plays the locked sound.
/// </summary>
public class PopupShopButtonYes : ButtonBase
{
    [UnityEngine.SerializeField]
    private UnityEngine.AudioClip lockedSound;
    [UnityEngine.SerializeField]
    private UnityEngine.AudioClip buySound;
    [UnityEngine.SerializeField]
    private PopupShopTeaser teaser;

    protected override void OnButtonStart()
    {
        playSound = false;
    }

    protected override void OnButtonUp()
    {
        if (teaser.outfitPrice <= GameController.instance.PlayerCoins)
        {
            Audio.PlaySound(buySound, 1f, true);
            GameController.instance.PlayerCoins -= teaser.outfitPrice;
            int _teamId = -1;
            if (teaser.outfit == CustomizationController.Outfit.SECOND)
            {
                _teamId = GameController.instance.currentTeam;
            }
            else
            {
                _teamId = 0;
            }
            GameController.instance.UnlockOutfit(_teamId, (int)teaser.outfit);
            teaser.SetOutfitChecked(true);
            Invoke("LoadLevelAfterBuySoundFinish", 1f);
            buttonsAllowed = false;
        }
        else
        {
            MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.NOTENOUGHMONEY);
            Audio.PlaySound(lockedSound, 1f, true);
        }
    }

    private void LoadLevelAfterBuySoundFinish()
    {
        SoccerUtilities.LoadLevel(GameController.instance.levelAfterShopScreen, true);
    }
}
