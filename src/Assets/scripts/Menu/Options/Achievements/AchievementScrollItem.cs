/*
 * One row of the achievements list, bound to an achievement by its serialized itemID. Start takes
 * the icon lookup from the parent, loads the achievement record and child objects by name, then
 * refreshes state, icon and texts. Update repeats that refresh while
 * AchievementsController.updateAchievementPanels is set, the row is active and the record exists.
 * Achieved rows show a tick and achievedColor; other rows show a progress count when the goal is
 * above 1.
 */
using UnityEngine;

public class AchievementScrollItem : MonoBehaviour {
	
	[SerializeField] private string itemID;
	private AchievementSaveData achievement;
	[SerializeField] private Color achievedColor;
	[SerializeField] private Color unachievedColor;
	
	private SpriteRenderer boxRenderer;
	private SpriteRenderer iconRenderer;
	private GameObject tick;
	private GameObject progress;
	private CCText titleText;
	private CCText descriptionText;
	private CCText progressText;
	private AchievementScrollHolderScript holderScript;
	
	public string GetItemId()
	{
		return itemID;
	}
	
	void Start ()
	{
		holderScript = transform.parent.GetComponent<AchievementScrollHolderScript>();
		LoadReferences();
		// Both branches refresh the row; the null branch first tries LoadReferences again.
		if(achievement == null)
		{
			LoadReferences();
			UpdateItem();
			UpdateIcon();
			UpdateText();
		}
		else
		{
			UpdateItem();
			UpdateIcon();
			UpdateText();
		}
	}
	
	void Update ()
	{
		if(AchievementsController.updateAchievementPanels && gameObject.activeInHierarchy && achievement != null)
		{
			UpdateItem();
			UpdateIcon();
			UpdateText();
		}
	}
	
	void LoadReferences()
	{
		// Update skips all refreshes while this record is null.
		achievement = AchievementsController.instance.GetAchievement(itemID);
		iconRenderer = transform.FindChild("AchievementIcon").GetComponent<SpriteRenderer>();
		boxRenderer = transform.FindChild("Box").GetComponent<SpriteRenderer>();
		tick = transform.FindChild("AchievementTick").gameObject;
		progress = transform.FindChild("AchievementProgressText").gameObject;
		titleText = transform.FindChild("AchievementTitleText").GetComponent<CCText>();
		descriptionText = transform.FindChild("AchievementDescriptionText").GetComponent<CCText>();
		progressText = progress.GetComponent<CCText>();
	}
	
	//Shows the tick when achieved, otherwise the progress
	void UpdateItem()
	{
		// Example: Progress 3 with Goal 10 shows "3 / 10", Goal 1 hides the counter, and Progress
		// 10 with Goal 10 shows the tick instead.
		if(achievement.Progress >= achievement.Goal)
		{
			progress.SetActive(false);
			tick.SetActive(true);
			boxRenderer.color = achievedColor;
		}
		else
		{
			if(achievement.Goal > 1)
			{
				progress.SetActive(true);
				progressText.Text = achievement.Progress.ToString() + " / " + achievement.Goal.ToString();
			}
			else
			{
				progress.SetActive(false);
			}
			tick.SetActive(false);
			boxRenderer.color = unachievedColor;
		}
	}
	
	void UpdateText()
	{
		string textKey = GetTextKey(achievement.ID);
		// Unknown IDs leave the title and description texts unchanged.
		if(textKey == null)
			return;
		
		titleText.Text = TBLocalization.Instance.Get("T_ACH_" + textKey + "_TITLE", titleText);
		descriptionText.Text = TBLocalization.Instance.Get("T_ACH_" + textKey + "_DESC", descriptionText);
	}
	
	//Returns the part of the localization key for the achievement or null if it is unknown
	static string GetTextKey(string id)
	{
		switch(id)
		{
			// amateurfootballer is the only ID whose key differs from its uppercased ID.
			// soccergod, for example, becomes the key T_ACH_SOCCERGOD_TITLE.
			case "amateurfootballer":
				return "AMATEURSOCCER";
			case "ownrules":
			case "fightbullies":
			case "mindthegap":
			case "newcomer":
			case "hobbykicker":
			case "prosoccerplayer":
			case "soccermaster":
			case "soccerchampion":
			case "soccercelebrity":
			case "socceridol":
			case "soccerking":
			case "soccergod":
			case "luckystrike":
			case "99problems":
			case "topscorer":
			case "neat":
			case "nice":
			case "great":
			case "awesome":
			case "super":
			case "wow":
			case "impressive":
			case "sensational":
			case "heroic":
			case "epic":
			case "worldchampion":
			case "universechampion":
				return id.ToUpperInvariant();
			default:
				return null;
		}
	}
	
	void UpdateIcon()
	{
		// Depends on holderScript, which Start takes from the parent, so the parent must carry
		// AchievementScrollHolderScript.
		iconRenderer.sprite = holderScript.GetUpdateIcon(achievement);
	}
}
