/*
 * Queues unlocked achievements and shows them one at a time as a banner that slides in, waits and
 * slides back out. DisplayAchievement only appends to the queue. Update starts the next banner
 * whenever none is showing, and at once hides the power-up banner if it is up. Show fills in the
 * localized title and icon and plays the tween forward; its finish callback runs Hide, which plays
 * the tween in reverse after stayTime. That finish runs Reset, which clears isShowing and removes
 * the shown entry from the queue. When the player is logged into social gaming, queued entries are
 * dropped through Reset without a banner.
 */
using System.Collections.Generic;
using UnityEngine;

public class HUDAchievementDisplay : MonoBehaviour
{
    /// <summary>
    /// UpdateIcon reads fixed positions up to 28, so this array needs at least 29 entries or
    /// showing the last achievements throws an IndexOutOfRangeException.
    /// </summary>
    [SerializeField] private Sprite[] iconSprites;
    [SerializeField] private AudioClip newAchievement;
    /// <summary>
    /// Seconds of tween delay that Hide sets before the banner slides back out.
    /// </summary>
    [SerializeField] private float stayTime = 1.5f;
    /// <summary>
    /// Tween duration that Reset restores after each banner.
    /// </summary>
    [SerializeField] private float duration = 0.45f;

    private SpriteRenderer iconRenderer;
    private CCText titleText;
    private CCText descriptionText;
    private TweenPosition positionTween;

    /// <summary>
    /// Works as a FIFO queue: index 0 is the achievement in progress, and it stays in the list
    /// until Reset removes it.
    /// </summary>
    private List<AchievementSaveData> achievementsToShow;
    /// <summary>
    /// The entry Reset removes from the queue; Show sets it, or Update does on the social-gaming
    /// path.
    /// </summary>
    private AchievementSaveData currentShowingAchievement;

    public static HUDAchievementDisplay instance { get; private set; }

    public bool isShowing { get; set; }

    private void Awake()
    {
        // A second instance destroys its own GameObject, so only the first one receives
        // achievements through instance.
        if (instance == null) instance = this;
        else Destroy(gameObject);
    }

    private void Start()
    {
        isShowing = false;
        // Child objects named Icon and TitleText and a TweenPosition on this object are required;
        // FindChild returns null for a missing child and the GetComponent call then throws.
        iconRenderer = transform.FindChild("Icon").GetComponent<SpriteRenderer>();
        titleText = transform.FindChild("TitleText").GetComponent<CCText>();
        // The queue is only created here, so DisplayAchievement must not run before this object's
        // Start.
        achievementsToShow = new List<AchievementSaveData>();
        positionTween = GetComponent<TweenPosition>();
    }

    private void Update()
    {
        // A new banner starts only after the previous one has gone through Reset, which sets
        // isShowing back to false.
        if (achievementsToShow.Count > 0 && !isShowing)
        {
            // Without a social gaming login the banner is shown here; this caller sets isShowing,
            // Show does not.
            if (!SocialGamingController.loggedIntoSocialGaming)
            {
                Show(achievementsToShow[0]);
                isShowing = true;
            }
            else
            {
                // While logged in, the entry is discarded without a banner, because Reset removes
                // currentShowingAchievement from the queue.
                currentShowingAchievement = achievementsToShow[0];
                Reset();
            }

            // Runs on both paths each time a queued achievement is taken.
            if (HUDPowerUpDisplay.instance.isShowing) HUDPowerUpDisplay.instance.HideImmediately();
        }
    }

    public void DisplayAchievement(AchievementSaveData achievement)
    {
        // Duplicates are allowed; each queued copy is shown and removed separately.
        achievementsToShow.Add(achievement);
    }

    /// <summary>
    /// Finish callback of the reverse tween that Hide adds. It puts delay back to zero because Hide
    /// left it at stayTime. Removing the callback stops Reset from firing at the end of the next
    /// forward play. List.Remove drops only the first matching entry, which is the one Update took
    /// from index 0.
    /// </summary>
    public void Reset()
    {
        positionTween.duration = duration;
        positionTween.delay = 0f;

        isShowing = false;
        achievementsToShow.Remove(currentShowingAchievement);
        positionTween.RemoveOnFinished(new EventDelegate(Reset));
    }

    /// <summary>
    /// Finish callback of the forward slide that Show adds. It swaps its own callback for Reset, so
    /// the reverse play's finish clears the state instead of calling Hide again.
    /// </summary>
    public void Hide()
    {
        positionTween.delay = stayTime;
        positionTween.PlayReverse();
        positionTween.RemoveOnFinished(new EventDelegate(Hide));
        positionTween.AddOnFinished(Reset);
    }

    /// <summary>
    /// Plays the sound, fills title and icon from the ID and starts the slide-in. ResetToBeginning
    /// after PlayForward rewinds the tween so each banner starts from the same point. The Hide
    /// callback takes over when the slide finishes.
    /// </summary>
    public void Show(AchievementSaveData achievement)
    {
        Audio.PlaySound(newAchievement, 1f, true, 0, false);
        currentShowingAchievement = achievement;
        UpdateText(achievement.ID);
        UpdateIcon(achievement.ID);
        positionTween.PlayForward();
        positionTween.ResetToBeginning();
        positionTween.AddOnFinished(Hide);
    }

    /// <summary>
    /// Maps the achievement ID to its title key in TBLocalization; an ID with no case leaves the
    /// previous title on screen.
    /// </summary>
    private void UpdateText(string achievementID)
    {
        switch (achievementID)
        {
            case "ownrules":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_OWNRULES_TITLE", titleText, false);
                break;
            case "fightbullies":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_FIGHTBULLIES_TITLE", titleText, false);
                break;
            case "mindthegap":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_MINDTHEGAP_TITLE", titleText, false);
                break;
            case "newcomer":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_NEWCOMER_TITLE", titleText, false);
                break;
            case "hobbykicker":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_HOBBYKICKER_TITLE", titleText, false);
                break;
            // The ID says footballer while the key says SOCCER, so a search by one name won't find
            // the other.
            case "amateurfootballer":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_AMATEURSOCCER_TITLE", titleText, false);
                break;
            case "prosoccerplayer":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_PROSOCCERPLAYER_TITLE", titleText, false);
                break;
            case "soccermaster":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERMASTER_TITLE", titleText, false);
                break;
            case "soccerchampion":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERCHAMPION_TITLE", titleText, false);
                break;
            case "soccercelebrity":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERCELEBRITY_TITLE", titleText, false);
                break;
            case "socceridol":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERIDOL_TITLE", titleText, false);
                break;
            case "soccerking":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERKING_TITLE", titleText, false);
                break;
            case "soccergod":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERGOD_TITLE", titleText, false);
                break;
            case "luckystrike":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_LUCKYSTRIKE_TITLE", titleText, false);
                break;
            case "99problems":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_99PROBLEMS_TITLE", titleText, false);
                break;
            case "topscorer":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_TOPSCORER_TITLE", titleText, false);
                break;
            case "neat":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_NEAT_TITLE", titleText, false);
                break;
            case "nice":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_NICE_TITLE", titleText, false);
                break;
            case "great":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_GREAT_TITLE", titleText, false);
                break;
            case "awesome":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_AWESOME_TITLE", titleText, false);
                break;
            case "super":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SUPER_TITLE", titleText, false);
                break;
            case "wow":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_WOW_TITLE", titleText, false);
                break;
            case "impressive":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_IMPRESSIVE_TITLE", titleText, false);
                break;
            case "sensational":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SENSATIONAL_TITLE", titleText, false);
                break;
            case "heroic":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_HEROIC_TITLE", titleText, false);
                break;
            case "epic":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_EPIC_TITLE", titleText, false);
                break;
            case "worldchampion":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_WORLDCHAMPION_TITLE", titleText, false);
                break;
            case "universechampion":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_UNIVERSECHAMPION_TITLE", titleText, false);
                break;
        }
    }

    /// <summary>
    /// Maps each ID to a fixed slot in iconSprites, so the array order set in the Inspector must
    /// match these indexes; an unknown ID keeps the previous sprite.
    /// </summary>
    private void UpdateIcon(string achievementID)
    {
        switch (achievementID)
        {
            case "ownrules":
                iconRenderer.sprite = iconSprites[0];
                break;
            case "fightbullies":
                iconRenderer.sprite = iconSprites[1];
                break;
            case "mindthegap":
                iconRenderer.sprite = iconSprites[3];
                break;
            case "newcomer":
                iconRenderer.sprite = iconSprites[4];
                break;
            case "hobbykicker":
                iconRenderer.sprite = iconSprites[5];
                break;
            case "amateurfootballer":
                iconRenderer.sprite = iconSprites[6];
                break;
            case "prosoccerplayer":
                iconRenderer.sprite = iconSprites[7];
                break;
            case "soccermaster":
                iconRenderer.sprite = iconSprites[8];
                break;
            case "soccerchampion":
                iconRenderer.sprite = iconSprites[9];
                break;
            case "soccercelebrity":
                iconRenderer.sprite = iconSprites[10];
                break;
            case "socceridol":
                iconRenderer.sprite = iconSprites[11];
                break;
            case "soccerking":
                iconRenderer.sprite = iconSprites[12];
                break;
            case "soccergod":
                iconRenderer.sprite = iconSprites[13];
                break;
            case "luckystrike":
                iconRenderer.sprite = iconSprites[14];
                break;
            case "99problems":
                iconRenderer.sprite = iconSprites[15];
                break;
            case "topscorer":
                iconRenderer.sprite = iconSprites[16];
                break;
            case "neat":
                iconRenderer.sprite = iconSprites[17];
                break;
            case "nice":
                iconRenderer.sprite = iconSprites[18];
                break;
            case "great":
                iconRenderer.sprite = iconSprites[19];
                break;
            case "awesome":
                iconRenderer.sprite = iconSprites[20];
                break;
            case "super":
                iconRenderer.sprite = iconSprites[21];
                break;
            case "wow":
                iconRenderer.sprite = iconSprites[22];
                break;
            case "impressive":
                iconRenderer.sprite = iconSprites[23];
                break;
            case "sensational":
                iconRenderer.sprite = iconSprites[24];
                break;
            case "heroic":
                iconRenderer.sprite = iconSprites[25];
                break;
            case "epic":
                iconRenderer.sprite = iconSprites[26];
                break;
            case "worldchampion":
                iconRenderer.sprite = iconSprites[27];
                break;
            case "universechampion":
                iconRenderer.sprite = iconSprites[28];
                break;
        }
    }
}
