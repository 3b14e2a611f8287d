using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

#region LevelSaveData
/// <summary>
/// XmlSerializer ignores [Serializable]. It writes public read/write properties and public fields,
/// and it needs the public parameterless constructors. Renaming a member changes its element name,
/// and older saves then load the default for it.
/// </summary>
[System.Serializable]
public class LevelSaveData
{
    public LevelSaveData() // parameterless constructor for serialization
    {
    }

    public int chapter { get; set; }

    public int id { get; set; }

    public int cups { get; set; }

    public float time { get; set; }
}
#endregion

#region PlayerSaveData
[System.Serializable]
public class PlayerSaveData
{
    public PlayerSaveData()
    {
    }

    public int coins { get; set; }

    public int team { get; set; }

    public bool usedGamepad { get; set; }
}
#endregion


#region TeamSaveData
[System.Serializable]
public class TeamSaveData
{
    public TeamSaveData()
    {
    }

    public TeamSaveData(int nID)
    {
        this.ID = nID;
    }

    public int ID { set; get; }

    /// <summary>
    /// Initialised inline, so a newly constructed TeamSaveData never has a null list.
    /// </summary>
    public List<CostumeSaveData> boughtCostumes = new List<CostumeSaveData>();
}
#endregion

#region ChapterScoreData
[System.Serializable]
public class ChapterScoreData
{
    public ChapterScoreData()
    {
    }

    public int chapter { get; set; }

    public int score { get; set; }
}
#endregion

#region TutorialSaveData
[System.Serializable]
public class TutorialSaveData
{
    public TutorialSaveData()
    {
    }

    /// <summary>
    /// Public fields serialize as elements just like the properties do.
    /// </summary>
    public string id;

    public int timesShowed;
}
#endregion

#region AchievementSaveData

[System.Serializable]
public class AchievementSaveData
{
    public AchievementSaveData()
    {
    }

    public AchievementSaveData(string nID, float nProgress, float nGoal)
    {
        this.ID = nID;
        this.Progress = nProgress;
        this.Goal = nGoal;
    }

    public string ID { get; set; }

    public float Progress { get; set; }

    public float Goal { get; set; }
}

#endregion

#region BallUsedForFreeData
[System.Serializable]
public class BallUsedForFreeSaveData
{
    public BallUsedForFreeSaveData()
    {
    }
    
    public BallUsedForFreeSaveData(int nID, bool nUsed)
    {
        ID = nID;
        isUsed = nUsed;
    }

    public int ID {get; set;}
    public bool isUsed { get; set; }
}
#endregion

#region SaveDataContainer

/**
 * Serializable container for saving data about the Player, like settings, etc
 */
[System.Serializable]
public class SaveDataContainer
{
    //! Saves all levels, each with their individual information included.
    public List<LevelSaveData> levelSaveData = new List<LevelSaveData>();

    //! Saves player specific data, like coins, selected team, etc.
    public PlayerSaveData playerSaveData;

    //! Saves informations about each chapters highscore.
    public List<ChapterScoreData> chapterScoreData = new List<ChapterScoreData>();

    //! Saves settings, like sound allowed etc.
    public SettingsSaveData settingsSaveData;

    //! Saves information about all shown tutorials.
    public List<TutorialSaveData> tutorialData = new List<TutorialSaveData>();

    //! information about the achievement list
    public List<AchievementSaveData> achievementList = new List<AchievementSaveData>();

    //! Saves team specific information, like player info (speed, kick power etc.).
    public List<TeamSaveData> teamData = new List<TeamSaveData>();

    //! Saves informations whether the free balls where used or not
    public List<BallUsedForFreeSaveData> ballUsedList = new List<BallUsedForFreeSaveData>();

    //! Saves informations about interstitial ads (related to chaptershopmenu)
    public InterstitialInformation interstitialInformationData;

    //! Saves informations about Offerwall
    public OfferwallInformation offerwallInformationData;
}

#endregion

[System.Serializable]
public class SettingsSaveData
{
	public SettingsSaveData()
	{
	}

	//! Settings for Sound Effects
	public bool soundEnabled { get; set; }

	//! Settings for Music
	public bool musicEnabled { get; set; }

	//! Settings for Vibration
	public bool vibrationEnabled { get; set; }

    //! Settings for analytics
    public bool analyticsEnabled { get; set; }

    //! information about whether player was asked for analytics
    public bool askedForAnalytics { get; set; }

    //! Boolean which indicates if the player bought the remove ads feature
    [XmlAttribute("adsAway")]
    public bool adsAway { get; set; }

    //! Boolean which indicates if the player already liked/commented us
    public bool likedUs { get; set; }

    //! Boolean which indicated if the player was asked to sign in with GPGS:
    public bool askedForGPGSLogin { get; set; }
}
