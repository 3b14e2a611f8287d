/*
 * Keeps a text label and the game's current team in step with the flag chosen in a sibling
 * "TeamFlags" scroll selection. Start caches the text component on this object and the
 * ScrollSelection under the parent. Update polls the selected item each frame and, only when it
 * has changed, reads the item's id and hands it to UpdateText. UpdateText turns the id into a
 * localized team name and a team number, stores both, then asks CustomizationController to reapply
 * the team. Start must run before the first Update, because Update reads swipeSelection.
 */
using UnityEngine;

public class TeamSelectionTextDisplay : MonoBehaviour
{
    /// <summary>
    /// Selection component on the sibling named "TeamFlags"; its selectedItem is read every frame.
    /// </summary>
    private ScrollSelection swipeSelection;
    /// <summary>
    /// Last selected item seen; it starts null, so the first Update that finds a selection triggers
    /// UpdateText.
    /// </summary>
    private GameObject selectedObject;
    private CCText text;
    
    void Start()
    {
        text = transform.GetComponent<CCText>();
        // The parent must have a child named "TeamFlags" that carries a ScrollSelection, because
        // Update reads it from the first frame on.
        swipeSelection = transform.parent.transform.FindChild("TeamFlags").GetComponent<ScrollSelection>();
    }
    
    void Update()
    {
        // Comparing references means the label and team update once per change of selection, not
        // every frame; the selected item must carry a SwipeSelectionItem component.
        if (selectedObject != swipeSelection.selectedItem)
        {
            selectedObject = swipeSelection.selectedItem;
            UpdateText(selectedObject.GetComponent<SwipeSelectionItem>().GetItemId());
        }
    }
    
    /// <summary>
    /// Maps a three-letter item id to a label text and a team number.
    /// </summary>
    private void UpdateText(string teamID)
    {
        // Each case builds its key as "T_TEAM_" plus the id and assigns a fixed number in case
        // order, e.g. "ARG" shows T_TEAM_ARG and sets currentTeam to 3; an id not listed changes
        // neither the text nor currentTeam.
        switch (teamID)
        {
            case "BRA":
                text.Text = TBLocalization.Instance.Get("T_TEAM_BRA", text, false);
                // Team numbers run from 1 to 32. The shop code reads currentTeam as the team id
                // when it checks or unlocks outfit index 1.
                GameController.instance.currentTeam = 1;
                break;
            case "GER":
                text.Text = TBLocalization.Instance.Get("T_TEAM_GER", text, false);
                GameController.instance.currentTeam = 2;
                break;
            case "ARG":
                text.Text = TBLocalization.Instance.Get("T_TEAM_ARG", text, false);
                GameController.instance.currentTeam = 3;
                break;
            case "ITA":
                text.Text = TBLocalization.Instance.Get("T_TEAM_ITA", text, false);
                GameController.instance.currentTeam = 4;
                break;
            case "ENG":
                text.Text = TBLocalization.Instance.Get("T_TEAM_ENG", text, false);
                GameController.instance.currentTeam = 5;
                break;
            case "FRA":
                text.Text = TBLocalization.Instance.Get("T_TEAM_FRA", text, false);
                GameController.instance.currentTeam = 6;
                break;
            case "NED":
                text.Text = TBLocalization.Instance.Get("T_TEAM_NED", text, false);
                GameController.instance.currentTeam = 7;
                break;
            case "ESP":
                text.Text = TBLocalization.Instance.Get("T_TEAM_ESP", text, false);
                GameController.instance.currentTeam = 8;
                break;
            case "POR":
                text.Text = TBLocalization.Instance.Get("T_TEAM_POR", text, false);
                GameController.instance.currentTeam = 9;
                break;
            case "USA":
                text.Text = TBLocalization.Instance.Get("T_TEAM_USA", text, false);
                GameController.instance.currentTeam = 10;
                break;
            case "RUS":
                text.Text = TBLocalization.Instance.Get("T_TEAM_RUS", text, false);
                GameController.instance.currentTeam = 11;
                break;
            case "JPN":
                text.Text = TBLocalization.Instance.Get("T_TEAM_JPN", text, false);
                GameController.instance.currentTeam = 12;
                break;
            case "CHI":
                text.Text = TBLocalization.Instance.Get("T_TEAM_CHI", text, false);
                GameController.instance.currentTeam = 13;
                break;
            case "COL":
                text.Text = TBLocalization.Instance.Get("T_TEAM_COL", text, false);
                GameController.instance.currentTeam = 14;
                break;
            case "URU":
                text.Text = TBLocalization.Instance.Get("T_TEAM_URU", text, false);
                GameController.instance.currentTeam = 15;
                break;
            case "ECU":
                text.Text = TBLocalization.Instance.Get("T_TEAM_ECU", text, false);
                GameController.instance.currentTeam = 16;
                break;
            case "BEL":
                text.Text = TBLocalization.Instance.Get("T_TEAM_BEL", text, false);
                GameController.instance.currentTeam = 17;
                break;
            case "GRE":
                text.Text = TBLocalization.Instance.Get("T_TEAM_GRE", text, false);
                GameController.instance.currentTeam = 18;
                break;
            case "CRO":
                text.Text = TBLocalization.Instance.Get("T_TEAM_CRO", text, false);
                GameController.instance.currentTeam = 19;
                break;
            case "SUI":
                text.Text = TBLocalization.Instance.Get("T_TEAM_SUI", text, false);
                GameController.instance.currentTeam = 20;
                break;
            case "MEX":
                text.Text = TBLocalization.Instance.Get("T_TEAM_MEX", text, false);
                GameController.instance.currentTeam = 21;
                break;
            case "CRC":
                text.Text = TBLocalization.Instance.Get("T_TEAM_CRC", text, false);
                GameController.instance.currentTeam = 22;
                break;
            case "HON":
                text.Text = TBLocalization.Instance.Get("T_TEAM_HON", text, false);
                GameController.instance.currentTeam = 23;
                break;
            case "AUS":
                text.Text = TBLocalization.Instance.Get("T_TEAM_AUS", text, false);
                GameController.instance.currentTeam = 24;
                break;
            case "KOR":
                text.Text = TBLocalization.Instance.Get("T_TEAM_KOR", text, false);
                GameController.instance.currentTeam = 25;
                break;
            case "ALG":
                text.Text = TBLocalization.Instance.Get("T_TEAM_ALG", text, false);
                GameController.instance.currentTeam = 26;
                break;
            case "GHA":
                text.Text = TBLocalization.Instance.Get("T_TEAM_GHA", text, false);
                GameController.instance.currentTeam = 27;
                break;
            case "CMR":
                text.Text = TBLocalization.Instance.Get("T_TEAM_CMR", text, false);
                GameController.instance.currentTeam = 28;
                break;
            case "NGA":
                text.Text = TBLocalization.Instance.Get("T_TEAM_NGA", text, false);
                GameController.instance.currentTeam = 29;
                break;
            case "CIV":
                text.Text = TBLocalization.Instance.Get("T_TEAM_CIV", text, false);
                GameController.instance.currentTeam = 30;
                break;
            case "IRN":
                text.Text = TBLocalization.Instance.Get("T_TEAM_IRN", text, false);
                GameController.instance.currentTeam = 31;
                break;
            case "BHI":
                text.Text = TBLocalization.Instance.Get("T_TEAM_BHI", text, false);
                GameController.instance.currentTeam = 32;
                break;
        }
        // Runs after every id, including unlisted ones, so the customization always reflects
        // whatever currentTeam now holds.
        Singleton<CustomizationController>.Instance.ReapplyCurrentTeam(false);
    }
}
