using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using galrerel;
using miberen;
using UnityEngine;
using Xunit;
using static Typed;

// The menus' jobs of issue 15 (items 1, 2, 3, 10, 11), played with example/PlayTxt.txt and typed commands.
public class MenuTests
{
    private readonly string data = NewProcess.Begin("menus");

    // Item 1: with 17 cups saved, the locked level 9's button leaves the menu as it is; the win of level 1 brings the
    // cups to 20, LevelController's barrier of the second chapter, which opens its first level for the menu to show.
    [Fact]
    public void ALockedLevelStaysShutAndTheWinThatBringsTwentyCupsOpensTheSecondChapter()
    {
        Program.Start(data);
        // Levels 2 to 6 get three cups and level 7 gets two: 5 × 3 + 2 = 17 cups.
        for (int level = 2; level <= 7; level++)
        {
            GameController.instance.SaveLevel(1, level, level < 7 ? 3 : 2, 30f);
        }
        Play("", "tap LevelButtons");
        // Three seconds would be time enough for a level to load.
        Run("tap LevelButtons/ButtonLevel_9", "wait 3");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // 17 cups are below the barrier of 20.
        Assert.False(GameController.instance.CheckChapterUnlockStatus(2));

        Play("tap LevelButtons");
        // The README's play wins level 1 with three cups: 17 + 3 = 20.
        Assert.Equal(20, GameController.instance.allCups);
        Assert.True(GameController.instance.CheckChapterUnlockStatus(2));
        Assert.Equal(2, GameController.instance.unlockingChapter);
    }

    private static AudioSource Click()
    {
        // Single throws unless exactly one source plays the click.
        return UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "click");
    }

    // Item 2: the sound toggle silences the game's sounds (category 0, a button's click), not the music, and so it
    // stays at the next start; switched on again, the click is heard, also at the next start.
    [Fact]
    public void TheSoundToggleSilencesTheClicksAlsoAfterARestart()
    {
        Program.Start(data);
        // ButtonYes answers the first start's analytics question, which would otherwise cover the
        // menu.
        Run("wait 1", "tap ButtonYes", "wait 1", "tap MainMenuPanel/ButtonOptions");
        // The first pass switches the sound off (0), and the second switches it on again (1).
        foreach (float volume in new[] { 0f, 1f })
        {
            Run("wait 1", "tap ButtonToggleSound", "wait 1", "tap ButtonClose");
            Assert.Equal(volume, Click().volume);
            // The music keeps full volume either way.
            Assert.Equal(1f, UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "MenuMusic").volume);
            NewProcess.Again();
            Program.Start(data);
            Run("wait 1", "tap MainMenuPanel/ButtonOptions");
            Assert.Equal(volume, Click().volume);
        }
    }

    // The device's Google Analytics, which this machine lacks (its Java connector fails its start): a connector that
    // keeps the events and views that reach it, which the test registers in place of the game's "google" type.
    private class CountingAnalytics : AnalyticsConnector
    {
        /// <summary>
        /// The list is static, so it holds the events of every instance the manager creates. It is
        /// cleared before each counted start.
        /// </summary>
        public static readonly List<string> events = new List<string>();

        public CountingAnalytics(string moduleIdentifier, string moduleType) : base(moduleIdentifier, moduleType, string.Empty)
        {
        }

        /// <summary>
        /// Returning true makes the manager keep the module.
        /// </summary>
        public override bool Init() { return true; }
        public override void Dispose() { }
        public override void LogEvent(string eventName) { events.Add(eventName); }
        /// <summary>
        /// The value is dropped, since the test checks names only.
        /// </summary>
        public override void LogEvent(string eventName, int eventValue) { events.Add(eventName); }
        /// <summary>
        /// The parts are joined with spaces, e.g. "LEVEL_STARTED LEVEL 1".
        /// </summary>
        public override void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel) { events.Add(eventCategory + " " + eventAction + " " + eventLabel); }
        public override void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel, int eventValue) { events.Add(eventCategory); }
        public override void LogTimedEvent(string eventName) { events.Add(eventName); }
        public override void LogTimedEventWithParameters(string eventCategory, string eventAction, string eventLabel) { events.Add(eventCategory); }
        public override void EndTimedEvent(string eventName) { events.Add(eventName); }
        public override void EnterView(string viewName) { events.Add("view " + viewName); }
    }

    // Item 3: the first start asks for the analytics permission, the next does not. After "no" nothing reaches the
    // analytics module; after "yes" the next start sets it up, and entering level 1 reaches it.
    [Fact]
    public void TheAnalyticsQuestionComesOnceAndOnlyAYesLetsTheLevelsEventsReachTheModule()
    {
        PluginRegistry.Startup();
        // This is the manager's private static template table, keyed by manager type and then by
        // module type name.
        Dictionary<string, ModuleDescriptor> types = ((Dictionary<Type, Dictionary<string, ModuleDescriptor>>)typeof(AbstractManager<AnalyticsManager, AnalyticsConnector, object>)
            .GetField("mModuleTemplates", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[typeof(AnalyticsManager)];
        // The original is kept so the finally block can put it back, and later tests see the
        // game's own type.
        ModuleDescriptor google = types["google"];
        types["google"] = new ModuleDescriptor("google", (type, id) => new CountingAnalytics(id, type));
        try
        {
            foreach (string answer in new[] { "ButtonNo", "ButtonYes" })
            {
                // Each answer gets its own folder, so each answer's first start asks the question
                // again.
                string folder = Path.Combine(data, answer);
                NewProcess.Again();
                Program.Start(folder);
                Run("wait 1", "tap " + answer, "wait 1");
                NewProcess.Again();
                // Cleared after the first start, so only the second start's events count.
                CountingAnalytics.events.Clear();
                Program.Start(folder);
                Run("wait 1");
                // The question is not asked at the second start.
                Assert.Null(GameObject.Find("ButtonYes"));
                Play("tap MainMenuPanel/ButtonPlay", "tap StartButton");
                Assert.Equal("Chapter_1_Level_1", Application.loadedLevelName);
                if (answer == "ButtonYes")
                {
                    Assert.Contains("LEVEL_STARTED LEVEL 1", CountingAnalytics.events);
                    Assert.Contains("view Ingame", CountingAnalytics.events);
                }
                else
                {
                    // After "no", not even the view reaches the module.
                    Assert.Empty(CountingAnalytics.events);
                }
            }
        }
        finally
        {
            types["google"] = google;
        }
    }

    // Item 10: with 98 opponents knocked out before, the one of the README's second shot unlocks "99 problems": the
    // HUD's banner shows it once. The won level adds to the progress of others, its three cups take the 208 won before
    // past the world champion's 210; the save game keeps them.
    [Fact]
    public void AnAchievementUnlockedInPlayIsShownOnceAndTheProgressIsKept()
    {
        Program.Start(data);
        // This leaves the count one opponent short of 99.
        GameController.instance.UpdateAchievement("99problems", 98f, 99f);
        for (int level = 0; level < 70; level++)
        {
            // This covers chapters 2 to 8, levels 1 to 10. 69 levels get three cups and the last
            // gets one: 69 × 3 + 1 = 208.
            GameController.instance.SaveLevel(2 + level / 10, 1 + level % 10, level < 69 ? 3 : 1, 30f);
        }
        Play("", "drag 1108 144 1168 168");
        HUDAchievementDisplay banner = HUDAchievementDisplay.instance;
        Assert.True(banner.isShowing);
        Assert.Equal("99 Problems", Shown("HUDAchievementDisplay/TitleText"));
        Play("drag 1108 144 1168 168");
        Assert.False(banner.isShowing);
        // Once hidden, the banner has moved up out of the view.
        Assert.True(banner.transform.localPosition.y > 6f, "the banner is at " + banner.transform.localPosition);

        NewProcess.Again();
        Program.Start(data);
        Assert.Equal(99f, GameController.instance.GetAchievementProgress("99problems"));
        Assert.Equal(1f, GameController.instance.GetAchievementProgress("topscorer"));
        Assert.Equal(3f, GameController.instance.GetAchievementProgress("neat"));
        // 208 + 3 = 211, which is kept at the goal of 210.
        Assert.Equal(210f, GameController.instance.GetAchievementProgress("worldchampion"));
    }

    // Signed in to the social gaming service, which shows its own banner, the HUD keeps no banner back for the
    // achievement unlocked then: a sign-out later in the level shows none.
    [Fact]
    public void AnAchievementUnlockedWhileSignedInIsNotShownAfterASignOut()
    {
        Program.Start(data);
        GameController.instance.UpdateAchievement("99problems", 98f, 99f);
        SocialGamingController.loggedIntoSocialGaming = true;
        try
        {
            Play("", "drag 1108 144 1168 168");
        }
        finally
        {
            // The flag is reset in any case, because the reset before each start leaves it as it
            // is.
            SocialGamingController.loggedIntoSocialGaming = false;
        }
        Run("wait 1");
        Assert.False(HUDAchievementDisplay.instance.isShowing);
        Assert.Equal(99f, GameController.instance.GetAchievementProgress("99problems"));
    }

    // Item 11: the highscore popup, opened from the finish panel and, after a restart, from the main menu, shows
    // level 1's record (time and score) and, scrolled down, the chapter's score, which counts the chapter's last level,
    // won before, too.
    [Fact]
    public void TheHighscorePopupShowsTheLevelsRecordAndTheChapterScoreAlsoAfterARestart()
    {
        Program.Start(data);
        // A time of 12.5 adds 12.5 × 100 = 1250 to the chapter's score.
        GameController.instance.SaveLevel(1, 10, 1, 12.5f);
        Play("");
        float time = GameController.instance.GetTime(1, 1);
        // The score is the time times 100, rounded, e.g. 23.456 gives 2346.
        string score = Mathf.RoundToInt(time * 100f).ToString();
        string chapterScore = (Mathf.RoundToInt(time * 100f) + 1250).ToString();
        Shows("LevelFinishPanel/ButtonLocalHighscore");
        NewProcess.Again();
        Program.Start(data);
        Run("wait 1");
        Shows("MainMenuPanel/ButtonLocalHighscore");

        void Shows(string button)
        {
            Run("tap " + button, "wait 1");
            // The seconds are truncated to whole seconds in two digits, e.g. 7.9 shows "07".
            Assert.Equal(((int)time).ToString("00"), Shown("HighscoreScrollHolderItem1/TimeHolder/SecondsText"));
            Assert.Equal(score, Shown("HighscoreScrollHolderItem1/Score"));
            // Dragging up 100 pixels scrolls down to the chapter's row.
            Run("drag 640 200 640 300 0.5", "wait 1");
            Assert.Equal(chapterScore, Shown("HighscoreScrollHolderItem11/ChapterScore"));
        }
    }
}
