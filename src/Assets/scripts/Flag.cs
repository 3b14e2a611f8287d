/*
 * Shows the name and flag of the player team or the enemy team. Start reads
 * LevelController.PlayerOutfitType when isPlayer is set, otherwise EnemyOutfitType. It writes the
 * localized team name into the first CCText on this object or its children, and puts the matching
 * flag on the SpriteRenderer. Team IDs are 1-based in both lookups: GetFlag reads
 * teamFlag[teamID-1], and GetTeamName maps IDs 1 to 32 to localization keys.
 */
using UnityEngine;

public class Flag : MonoBehaviour {
    /// <summary>
    /// Indexed by team ID minus one, so it needs an entry for every ID in use.
    /// </summary>
    [SerializeField] private Sprite[] teamFlag;
    /// <summary>
    /// Chooses which team the flag shows; set in the inspector.
    /// </summary>
    public bool       isPlayer = true;

    // Use this for initialization
    private void Start() {
        if (isPlayer) {
            // Both GetComponentInChildren calls return the same first CCText, which is both passed
            // to the lookup and given the result.
            GetComponentInChildren<CCText>().Text = GetTeamName(LevelController.instance.PlayerOutfitType, GetComponentInChildren<CCText>());
            GetComponent<SpriteRenderer>().sprite = GetFlag(LevelController.instance.PlayerOutfitType);
        } else {
            GetComponentInChildren<CCText>().Text = GetTeamName(LevelController.instance.EnemyOutfitType, GetComponentInChildren<CCText>());
            GetComponent<SpriteRenderer>().sprite = GetFlag(LevelController.instance.EnemyOutfitType);
        }
    }

    public Sprite GetFlag(int teamID) {
        // ID 1 maps to element 0; an ID of 0 or below, or past the array length, throws an index
        // exception.
        return teamFlag[teamID-1];
    }

    public string GetTeamName(int teamID,CCText text) {
        // The case order fixes the ID mapping, e.g. 2 gives T_TEAM_GER. An ID outside 1 to 32
        // yields an empty label, while GetFlag with the same ID may still throw.
        switch (teamID) {
        case 1:
            return TBLocalization.Instance.Get("T_TEAM_BRA",text,false);
        case 2:
            return TBLocalization.Instance.Get("T_TEAM_GER", text, false);
        case 3:
            return TBLocalization.Instance.Get("T_TEAM_ARG", text, false);
        case 4:
            return TBLocalization.Instance.Get("T_TEAM_ITA", text, false);
        case 5:
            return TBLocalization.Instance.Get("T_TEAM_ENG", text, false);
        case 6:
            return TBLocalization.Instance.Get("T_TEAM_FRA", text, false);
        case 7:
            return TBLocalization.Instance.Get("T_TEAM_NED", text, false);
        case 8:
            return TBLocalization.Instance.Get("T_TEAM_ESP", text, false);
        case 9:
            return TBLocalization.Instance.Get("T_TEAM_POR", text, false);
        case 10:
            return TBLocalization.Instance.Get("T_TEAM_USA", text, false);
        case 11:
            return TBLocalization.Instance.Get("T_TEAM_RUS", text, false);
        case 12:
            return TBLocalization.Instance.Get("T_TEAM_JPN", text, false);
        case 13:
            return TBLocalization.Instance.Get("T_TEAM_CHI", text, false);
        case 14:
            return TBLocalization.Instance.Get("T_TEAM_COL", text, false);
        case 15:
            return TBLocalization.Instance.Get("T_TEAM_URU", text, false);
        case 16:
            return TBLocalization.Instance.Get("T_TEAM_ECU", text, false);
        case 17:
            return TBLocalization.Instance.Get("T_TEAM_BEL", text, false);
        case 18:
            return TBLocalization.Instance.Get("T_TEAM_GRE", text, false);
        case 19:
            return TBLocalization.Instance.Get("T_TEAM_CRO", text, false);
        case 20:
            return TBLocalization.Instance.Get("T_TEAM_SUI", text, false);
        case 21:
            return TBLocalization.Instance.Get("T_TEAM_MEX", text, false);
        case 22:
            return TBLocalization.Instance.Get("T_TEAM_CRC", text, false);
        case 23:
            return TBLocalization.Instance.Get("T_TEAM_HON", text, false);
        case 24:
            return TBLocalization.Instance.Get("T_TEAM_AUS", text, false);
        case 25:
            return TBLocalization.Instance.Get("T_TEAM_KOR", text, false);
        case 26:
            return TBLocalization.Instance.Get("T_TEAM_ALG", text, false);
        case 27:
            return TBLocalization.Instance.Get("T_TEAM_GHA", text, false);
        case 28:
            return TBLocalization.Instance.Get("T_TEAM_CMR", text, false);
        case 29:
            return TBLocalization.Instance.Get("T_TEAM_NGA", text, false);
        case 30:
            return TBLocalization.Instance.Get("T_TEAM_CIV", text, false);
        case 31:
            return TBLocalization.Instance.Get("T_TEAM_IRN", text, false);
        case 32:
            return TBLocalization.Instance.Get("T_TEAM_BHI", text, false);
        default:
            return string.Empty;
        }
    }
}
