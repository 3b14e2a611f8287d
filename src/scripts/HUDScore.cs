/*
 * Drives the match HUD: team short names and flags, and a mm:ss clock built from four single-digit
 * text boxes. Awake looks up the child widgets by name and caches the LevelInformation singleton.
 * RefreshTeams fills names and flags from 1-based team IDs through GetTeamName and the teamFlag
 * array. RefreshTime is called from outside and rewrites only the digits whose value changed; in
 * the last five seconds of minute zero it starts TimeWobble. Once a wobble starts, Update keeps
 * calling TimeWobble every frame until its timer runs out, and then the digits get their captured
 * scales and the normal modifier back.
 */
using UnityEngine;
using System;

public class HUDScore : MonoBehaviour
{
    [SerializeField]
    CCTextModifier normalModifier = null;
    [SerializeField]
    CCTextModifier greenModifier = null;
    [SerializeField]
    CCTextModifier redModifier = null;

    [SerializeField]
    Sprite[] teamFlag = null;

    /// <summary>
    /// Scales of the four digit boxes, captured when a wobble starts and restored when it ends. The
    /// order is minutes tens, minutes units, seconds tens, seconds units.
    /// </summary>
    Vector3[] startScales = new Vector3[4];
    /// <summary>
    /// When true, a wobble uses the green modifier instead of red; RefreshTime sets it false before
    /// each wobble it starts.
    /// </summary>
    public bool greenWobble = false;

    CCText team1Name = null;
    CCText team2Name = null;
    UI2DSprite team1Flag = null;
    UI2DSprite team2Flag = null;
    CCText timeMinutes1 = null;
    CCText timeMinutes2 = null;
    CCText timeSeconds1 = null;
    CCText timeSeconds2 = null;
    CCText doublePoint = null;
    /// <summary>
    /// Last minute and second values shown; RefreshTime compares against these so the text is only
    /// rewritten when a value changes.
    /// </summary>
    int lastMinutes = 0;
    int lastSeconds = 0;

    LevelInformation levelInfo = null;

    /// <summary>
    /// Phase of the sine wobble, advanced by ten units per second; shouldWobble keeps Update
    /// calling TimeWobble until the phase passes 4.8.
    /// </summary>
    private float wobbleTimer = 0;
    private bool shouldWobble = false;

    private Vector3 wobbleScale;

    private void Awake()
    {
        // Child names must match these strings exactly, since FindChild returns null for a missing
        // child and GetComponent would then throw.
        team1Name = transform.FindChild("HUDTeam1").GetComponent<CCText>();
        team2Name = transform.FindChild("HUDTeam2").GetComponent<CCText>();
        team1Flag = transform.FindChild("HUDTeam1Flag").GetComponent<UI2DSprite>();
        team2Flag = transform.FindChild("HUDTeam2Flag").GetComponent<UI2DSprite>();
        timeMinutes1 = transform.FindChild("HUDTimeMinutes1").GetComponent<CCText>();
        timeMinutes2 = transform.FindChild("HUDTimeMinutes2").GetComponent<CCText>();
        doublePoint = transform.FindChild("HUDTeamDoublepoint").GetComponent<CCText>();
        timeSeconds1 = transform.FindChild("HUDTimeSeconds1").GetComponent<CCText>();
        timeSeconds2 = transform.FindChild("HUDTimeSeconds2").GetComponent<CCText>();
        // Cached once here; RefreshTime reads the game time from it, so the singleton has to exist
        // before this Awake runs.
        levelInfo = LevelInformation.instance;
    }

    private void Update()
    {
        if (shouldWobble)
            TimeWobble();
    }

    public void RefreshTeams(int team1ID, int team2ID)
    {
        // Team IDs are 1-based, so ID n uses teamFlag[n - 1]; an ID outside 1..teamFlag.Length
        // leaves that side's name and flag unchanged.
        int boxID = team1ID;
        if (boxID > 0 && boxID <= teamFlag.Length)
        {
            team1Name.Text = GetTeamName(boxID, team1Name);
            team1Flag.sprite2D = teamFlag[boxID - 1];
        }

        boxID = team2ID;
        if (boxID > 0 && boxID <= teamFlag.Length)
        {
            team2Name.Text = GetTeamName(boxID, team2Name);
            team2Flag.sprite2D = teamFlag[boxID - 1];
        }
    }

    public Sprite GetFlag(int teamID)
    {
        // There is no range check here, so teamID must lie in 1..teamFlag.Length; for example, ID
        // 1 returns teamFlag[0].
        return teamFlag[teamID - 1];
    }

    public string GetTeamName(int teamID, CCText textBox)
    {
        // Language codes are compared in lower case, so "ZH" or "Th" also turn on the font size
        // change, which is passed with the text box to the localization call.
        bool changeFontSize = (DebugLanguageSelection.currentLanguage.LanguageCode.ToLower() == "zh" ||
                               DebugLanguageSelection.currentLanguage.LanguageCode.ToLower() == "th");

        // IDs 1 to 32 each map to one short-name localization key; any other ID yields an empty
        // string.
        switch (teamID)
        {
            case 1: return TBLocalization.Instance.Get("T_TEAM_BRA_SHORT", textBox, changeFontSize);
            case 2: return TBLocalization.Instance.Get("T_TEAM_GER_SHORT", textBox, changeFontSize);
            case 3: return TBLocalization.Instance.Get("T_TEAM_ARG_SHORT", textBox, changeFontSize);
            case 4: return TBLocalization.Instance.Get("T_TEAM_ITA_SHORT", textBox, changeFontSize);
            case 5: return TBLocalization.Instance.Get("T_TEAM_ENG_SHORT", textBox, changeFontSize);
            case 6: return TBLocalization.Instance.Get("T_TEAM_FRA_SHORT", textBox, changeFontSize);
            case 7: return TBLocalization.Instance.Get("T_TEAM_NED_SHORT", textBox, changeFontSize);
            case 8: return TBLocalization.Instance.Get("T_TEAM_ESP_SHORT", textBox, changeFontSize);
            case 9: return TBLocalization.Instance.Get("T_TEAM_POR_SHORT", textBox, changeFontSize);

            case 10:return TBLocalization.Instance.Get("T_TEAM_USA_SHORT", textBox, changeFontSize);
            case 11:return TBLocalization.Instance.Get("T_TEAM_RUS_SHORT", textBox, changeFontSize);
            case 12:return TBLocalization.Instance.Get("T_TEAM_JPN_SHORT", textBox, changeFontSize);
            case 13:return TBLocalization.Instance.Get("T_TEAM_CHI_SHORT", textBox, changeFontSize);
            case 14:return TBLocalization.Instance.Get("T_TEAM_COL_SHORT", textBox, changeFontSize);
            case 15:return TBLocalization.Instance.Get("T_TEAM_URU_SHORT", textBox, changeFontSize);
            case 16:return TBLocalization.Instance.Get("T_TEAM_ECU_SHORT", textBox, changeFontSize);
            case 17:return TBLocalization.Instance.Get("T_TEAM_BEL_SHORT", textBox, changeFontSize);
            case 18:return TBLocalization.Instance.Get("T_TEAM_GRE_SHORT", textBox, changeFontSize);
            case 19:return TBLocalization.Instance.Get("T_TEAM_CRO_SHORT", textBox, changeFontSize);
            case 20:return TBLocalization.Instance.Get("T_TEAM_SUI_SHORT", textBox, changeFontSize);
            case 21:return TBLocalization.Instance.Get("T_TEAM_MEX_SHORT", textBox, changeFontSize);
            case 22:return TBLocalization.Instance.Get("T_TEAM_CRC_SHORT", textBox, changeFontSize);
            case 23:return TBLocalization.Instance.Get("T_TEAM_HON_SHORT", textBox, changeFontSize);
            case 24:return TBLocalization.Instance.Get("T_TEAM_AUS_SHORT", textBox, changeFontSize);
            case 25:return TBLocalization.Instance.Get("T_TEAM_KOR_SHORT", textBox, changeFontSize);
            case 26:return TBLocalization.Instance.Get("T_TEAM_ALG_SHORT", textBox, changeFontSize);
            case 27:return TBLocalization.Instance.Get("T_TEAM_GHA_SHORT", textBox, changeFontSize);
            case 28:return TBLocalization.Instance.Get("T_TEAM_CMR_SHORT", textBox, changeFontSize);
            case 29:return TBLocalization.Instance.Get("T_TEAM_NGA_SHORT", textBox, changeFontSize);
            case 30:return TBLocalization.Instance.Get("T_TEAM_CIV_SHORT", textBox, changeFontSize);
            case 31:return TBLocalization.Instance.Get("T_TEAM_IRN_SHORT", textBox, changeFontSize);
            case 32:return TBLocalization.Instance.Get("T_TEAM_BHI_SHORT", textBox, changeFontSize);

            default: return string.Empty;
        }
    }

    public void RefreshTime()
    {
        // An inactive HUD skips the update entirely, so the cached values only catch up once it is
        // active again.
        if (!gameObject.activeInHierarchy)
            return;
        if (lastMinutes != levelInfo.GetGametimeMinutes())
        {
            lastMinutes = levelInfo.GetGametimeMinutes();
            // Splits the value into two digits: 7 minutes shows "0" and "7", and below, 42 seconds
            // shows "4" and "2".
            timeMinutes1.Text = (lastMinutes / 10).ToString();
            timeMinutes2.Text = (lastMinutes % 10).ToString();
        }

        if (lastSeconds != levelInfo.GetGametimeSeconds())
        {
            lastSeconds = levelInfo.GetGametimeSeconds();
            timeSeconds1.Text = (lastSeconds / 10).ToString();
            timeSeconds2.Text = (lastSeconds % 10).ToString();
            // Each second change from 0:05 down to 0:00 starts a red wobble. A wobble lasts about
            // 0.48 s of game time, so each second gets its own pulse.
            if (levelInfo.GetGametimeSeconds() <= 5 && levelInfo.GetGametimeMinutes() == 0)
            {
                greenWobble = false;
                TimeWobble();
            }
            else
            {
                // Outside the final seconds, every second change sets the clock back to the normal
                // modifier.
                UpdateTimeColors(normalModifier);        
            }       
        }
    }

    private void UpdateTimeColors(CCTextModifier modifier)
    {
        timeSeconds1.Modifier = modifier;
        timeSeconds2.Modifier = modifier;
        doublePoint.Modifier = modifier;
        timeMinutes1.Modifier = modifier;
        timeMinutes2.Modifier = modifier;
    }

    public void TimeWobble()
    {
        // Scales are captured only on the first call of a wobble, and later calls reuse them, so
        // the stored base is never a mid-wobble scale.
        if (!shouldWobble)
        {
            startScales[0] = timeMinutes1.transform.localScale;
            startScales[1] = timeMinutes2.transform.localScale;
            startScales[2] = timeSeconds1.transform.localScale;
            startScales[3] = timeSeconds2.transform.localScale;
        }
        shouldWobble = true;

        if (greenWobble)
            UpdateTimeColors(greenModifier);
        else
            UpdateTimeColors(redModifier);

        // The phase grows by 10 per second of scaled time, so reaching the 4.8 cutoff takes about
        // 0.48 s.
        wobbleTimer += Time.deltaTime * 10;
        float scale = 1.2f;
        // The factor 1.2 * (1 + 0.18 * sin) swings between 0.984 and 1.416 times the captured
        // scale, and all four digits share one phase.
        timeMinutes1.transform.localScale = (1 + Mathf.Sin(wobbleTimer) * 0.18f) * startScales[0] * scale;
        timeMinutes2.transform.localScale = (1 + Mathf.Sin(wobbleTimer) * 0.18f) * startScales[1] * scale;
        timeSeconds1.transform.localScale = (1 + Mathf.Sin(wobbleTimer) * 0.18f) * startScales[2] * scale;
        timeSeconds2.transform.localScale = (1 + Mathf.Sin(wobbleTimer) * 0.18f) * startScales[3] * scale;

        // End of the wobble: the phase is reset, scales and normal colours are restored, and
        // Update stops calling in.
        if (wobbleTimer > 4.8f)
        {
            wobbleTimer = 0;
            timeMinutes1.transform.localScale = startScales[0];
            timeMinutes2.transform.localScale = startScales[1];
            timeSeconds1.transform.localScale = startScales[2];
            timeSeconds2.transform.localScale = startScales[3];
            UpdateTimeColors(normalModifier);
            shouldWobble = false;
        }
    }
}
