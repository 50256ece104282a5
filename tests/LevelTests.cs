/*
 * Plays the level the way a player would. Each test starts a level with Level.Start, feeds text
 * commands such as click, wait, tilt, drag, send, enter, hit and key to Level.Execute, and checks
 * either what those commands printed or named entries of Level.State. Start has to come first in a
 * test, because it points the console at this test's writer and gives PlayerPrefs a new file. The
 * console, PlayerPrefs.file and Level are shared static state, which is why the assembly attribute
 * turns off parallel tests. Finish brings a career level to the start of its finale, and the last
 * test drives a Timer directly through Host.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each thing the level does, through the example's scene and commands, as a player runs it.</summary>
public class LevelTests
{
    /// <summary>
    /// Collects everything the level writes to the console. Do empties it before each batch, so
    /// text printed during Level.Start is kept only until the first Do.
    /// </summary>
    private StringWriter output = new StringWriter();

    private void Start(GameMode mode, int levelNo)
    {
        // A new empty temp file on every start, so coins, unlocked levels and the rating counter
        // saved by an earlier test or an earlier start in the same test are not read back. For
        // example, the second start in the unlocked-levels test expects 0, not the 5 set before
        // it.
        PlayerPrefs.file = Path.GetTempFileName();
        // Set again on every start because the console is process-wide, and another test instance
        // may have pointed it at its own writer.
        Console.SetOut(this.output);
        Level.Start(mode, levelNo);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    private string Do(params string[] lines)
    {
        // Cleared first so the result holds only this batch's output. That is why two crashes in
        // one Do can be counted as a single "Showing Mission Stats".
        this.output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            Level.Execute(line);
        }
        return this.output.ToString();
    }

    private static string State(string key)
    {
        // Level.State() is called anew for each lookup, so the value reflects the last command
        // run. Text entries come back wrapped in quotes, as in "\"6:59\"".
        return Level.State()[key];
    }

    private static int Count(string text, string part)
    {
        // Splitting on the part gives one more piece than the number of non-overlapping matches:
        // "a X b X" split on "X" gives three pieces, so the count is 2.
        return text.Split(part).Length - 1;
    }

    /// <summary>Starts the career level, flies it to GansterRange and waits for its finale to begin.</summary>
    private void Finish(int levelNo)
    {
        this.Start(GameMode.CareerMode, levelNo);
        // After these steps, the fire and standard finales show the game-complete dialog 2.5 s
        // later. The rescue finale instead waits for the RescuingPeopleObjectiveCompleted message.
        this.Do("click FlyButton", "wait 6", "enter GansterRange", "wait 3.5");
    }

    [Fact]
    public void CareerStartShowsTheLevelAtItsPath()
    {
        this.Start(GameMode.CareerMode, 3);
        // The level number counts from 0 while the scene objects count from 1, so level 3 shows M4
        // and Level4.
        Assert.Equal("shown", State("M4"));
        Assert.Equal("hidden", State("M1"));
        Assert.Equal("shown", State("Level4"));
        Assert.Equal("hidden", State("Level1"));
        // A career level starts at x = 100 × level number, z = 50, with heading 30 × level number,
        // held on the ground. Level 3 gives (300, 0, 50) heading 90, level 2 gives (200, 0, 50)
        // heading 60, and level 5 gives (500, 0, 50) heading 150.
        Assert.Equal("at (300.0, 0.0, 50.0) heading 90, altitude 0, held", State("Helicopter pose"));
        Assert.Equal("shown", State("FlyButton"));
        Assert.Equal("hidden", State("PauseButton"));
    }

    [Fact]
    public void FlyShowsTheControlsAndStartsTheTimer()
    {
        this.Start(GameMode.CareerMode, 0);
        Assert.Contains("[ads] banner hidden", this.Do("click FlyButton"));
        Assert.Equal("hidden", State("FlyButton"));
        Assert.Equal("shown", State("PauseButton"));
        Assert.Equal("shown", State("ScrollerBg"));
        Assert.EndsWith("flying", State("Helicopter pose"));
        this.Do("wait 5.5");
        // The seven-minute countdown starts only after a delay, so 5.5 s after Fly it reads 6:59
        // rather than about 6:54. Minutes and seconds are printed without zero padding.
        Assert.Equal("\"6:59\"", State("Text_Time text"));
    }

    [Fact]
    public void TiltSteersAndTheThrottleClimbsUntilThePoliceSpotlightComesOn()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "tilt 0.5 0.5", "wait 1");
        // One second of half tilt on both axes turns the helicopter to heading 45 and moves it off
        // its start point on x and z.
        Assert.StartsWith("at (12.8, 0.0, 55.2) heading 45", State("Helicopter pose"));
        this.Do("tilt 0 0", "drag Knob 1", "wait 0.9");
        Assert.Equal("shown", State("PoliceCar"));
        this.Do("wait 0.2");
        Assert.Equal("shown", State("SpotLight"));
        // With full throttle from the Knob drag, the police car is showing by 0.9 s and has given
        // way to the spotlight by 1.1 s.
        Assert.Equal("hidden", State("PoliceCar"));
    }

    [Fact]
    public void RingsInOrderScoreAndTheLastSendsToTheRescue()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "wait 6");
        string said = this.Do("send Helicopter CheckMissionStat 2", "send Helicopter CheckMissionStat 2", "send Helicopter CheckMissionStat 2");
        Assert.Equal(3, Count(said, "[sound] Helicopter plays RingPass"));
        // Each ring in order plays RingPass and adds 15 coins, so three rings give 45 and the
        // rescue message.
        Assert.Equal("\"Go and Rescue \"", State("MissionStatsDisplayMessage text"));
        Assert.Equal("\"45\"", State("Over_Text_Coins text"));
        // A further ring after the rescue message does not fail the mission.
        Assert.DoesNotContain("Mission Failed", this.Do("send Helicopter CheckMissionStat 2"));
        Assert.Contains("Attack on Mission", this.Do("wait 3.5"));
    }

    [Fact]
    public void ScoresCountByTheIndexAbsoluteValue()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "wait 6");
        foreach (string index in new string[] { "1", "2", "3", "4", "5", "7", "-3" })
        {
            this.Do("send Helicopter CalculateScore " + index);
        }
        this.Do("enter GansterRange");
        // Under this test's name, index -3 scores the same as 3. Entering GansterRange completes
        // the level and saves the total, so the screen and the totalcoins pref agree at 110.
        Assert.Equal("\"110\"", State("Over_Text_Coins text"));
        Assert.Equal("110", State("pref totalcoins"));
    }

    [Fact]
    public void TriggersAndPickupsPassButAWrongRingFails()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "wait 6");
        string said = this.Do("send Helicopter CheckMissionStat 5", "send Helicopter CheckMissionStat 6", "send Helicopter CheckMissionStat 7", "send Helicopter CheckMissionStat -2", "wait 4");
        Assert.Contains("Landing Completed But Failed", said);
        Assert.Contains("FLight Take Off", said);
        Assert.Contains("Landing on Ship But Failed", said);
        // These indices print their mission messages but play no ring sound and end nothing, so
        // the dialog stays hidden even after 4 s.
        Assert.DoesNotContain("[sound]", said);
        Assert.Equal("hidden", State("GameCompleteDialog"));
        this.Do("send Helicopter CheckMissionStat 2", "send Helicopter CheckMissionStat 1");
        // Ring 2 followed by ring 1 is out of order, which fails the level.
        Assert.Equal("\"Level Failed\"", State("MissionStatsDisplayMessage text"));
        Assert.Contains("[ads] interstitial", this.Do("wait 3.5"));
        Assert.Equal("\"Level Failed\"", State("Text_Caption text"));
        Assert.Equal("shown", State("GameCompleteDialog"));
        Assert.Equal("hidden", State("Over_NextButton"));
        // A failed level shows the dialog with an interstitial ad, no Next button and no Fly
        // button.
        Assert.Equal("hidden", State("FlyButton"));
    }

    [Fact]
    public void LevelCompleteSavesTheCoinsAndLandsToTheGameOverDialog()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "wait 6", "send Helicopter CheckMissionStat 2", "enter GansterRange");
        // The prefs file is read raw, with one tab-separated key and value per line.
        string saved = File.ReadAllText(PlayerPrefs.file);
        Assert.Contains("totalcoins\t15", saved);
        // Finishing level 0 unlocks up to level number + 1.
        Assert.Contains("unlockedlevels\t1", saved);
        this.Do("wait 3.5");
        Assert.Equal("\"Level Completed\"", State("Text_Caption text"));
        Assert.Equal("on", State("GameOverCamera camera"));
        Assert.Equal("hidden", State("GameCompleteDialog"));
        this.Do("wait 2.5");
        Assert.Equal("shown", State("GameCompleteDialog"));
        Assert.Equal("shown", State("Over_NextButton"));
        Assert.Equal("\"15\"", State("Over_Text_Total_Earning text"));
        // Shows the counted time. The count began late, so six seconds of flight read well under
        // 0:6.
        Assert.Equal("\"0:2\"", State("Over_Text_Time text"));
        // The first finale only raises the rating counter to 1. A later finale with the counter at
        // 1 shows the prompt and puts it back to 0, as the rating tests show.
        Assert.Equal("1", State("pref rateus"));
    }

    [Fact]
    public void FireFinaleSpraysWaterUntilTheFireIsOut()
    {
        this.Finish(1);
        Assert.Equal("shown", State("Water Fountain"));
        Assert.Equal("0.03", State("Fire size"));
        this.Do("wait 2.5");
        Assert.Equal("shown", State("GameCompleteDialog"));
        Assert.Equal("hidden", State("Water Fountain"));
    }

    [Fact]
    public void RescueFinaleWaitsForThePeopleToClimb()
    {
        this.Finish(2);
        Assert.Equal("shown", State("Rope"));
        // No Do runs here, so the writer still holds what Finish's last batch printed, including
        // the finale's opening animations.
        Assert.Contains("[animation] Person1 plays Walk", this.output.ToString());
        this.Do("wait 5");
        Assert.Equal("hidden", State("GameCompleteDialog"));
        // The rescue finale does not end on a timer. Even after 5 s it waits for this message, and
        // the dialog follows 1.5 s after it.
        this.Do("send Helicopter RescuingPeopleObjectiveCompleted", "wait 1.5");
        Assert.Equal("shown", State("GameCompleteDialog"));
        Assert.Equal("hidden", State("Rope"));
    }

    [Fact]
    public void UnlockedLevelsOnlyGrowAndUnlockedStopsTheCount()
    {
        this.Start(GameMode.CareerMode, 2);
        PlayerPrefs.SetInt("unlockedlevels", 5);
        this.Do("enter GansterRange");
        // A finished level 2 would unlock only 3, so the saved 5 is kept rather than lowered.
        Assert.Equal("5", State("pref unlockedlevels"));
        this.Start(GameMode.CareerMode, 8);
        PlayerPrefs.SetInt("unlocked", 1);
        this.Do("enter GansterRange");
        // With the unlocked pref set, completing level 8 leaves unlockedlevels at its empty-file
        // value of 0.
        Assert.Equal("0", State("pref unlockedlevels"));
    }

    [Fact]
    public void CareerCountdownRunsOutAfterSevenMinutes()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "wait 423");
        Assert.Equal("\"0:2\"", State("Text_Time text"));
        this.Do("wait 2");
        // Two more seconds run the countdown out, which shows Time's Up. After 3.5 s the level
        // fails as it does on a wrong ring.
        Assert.Equal("\"Time's Up\"", State("MissionStatsDisplayMessage text"));
        this.Do("wait 3.5");
        Assert.Equal("\"Level Failed\"", State("Text_Caption text"));
    }

    [Fact]
    public void NextLevelSetsUpTheFollowingLevelWithItsCountdown()
    {
        this.Finish(4);
        this.Do("wait 3", "click Over_NextButton");
        // Next goes to level 5, which shows M6 and Level6 and starts from its own pose.
        Assert.Equal("shown", State("M6"));
        Assert.Equal("shown", State("Level6"));
        Assert.Equal("hidden", State("GameCompleteDialog"));
        Assert.Equal("shown", State("FlyButton"));
        Assert.StartsWith("at (500.0, 0.0, 50.0) heading 150", State("Helicopter pose"));
        this.Do("click FlyButton", "wait 5.5");
        // Level 5's countdown is ten minutes, against seven for level 0, so the same 5.5 s reads
        // 9:59.
        Assert.Equal("\"9:59\"", State("Text_Time text"));
    }

    [Fact]
    public void TheLastLevelHasNoNextButton()
    {
        // Level 11 is a rescue finale, so it needs the rescue message before its dialog.
        this.Finish(11);
        this.Do("send Helicopter RescuingPeopleObjectiveCompleted", "wait 1.5");
        Assert.Equal("shown", State("GameCompleteDialog"));
        Assert.Equal("hidden", State("Over_NextButton"));
    }

    [Fact]
    public void CrashShowsTheCrashCameraOnceThenFails()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("hit 20", "click FlyButton", "hit 5");
        // A hit before Fly, or a light hit of 5 after it, does not crash the helicopter.
        Assert.Equal("off", State("CrashCamera camera"));
        // Two hard hits print the mission stats only once: after the first crash, further hits
        // change nothing.
        Assert.Equal(1, Count(this.Do("hit 20", "hit 20"), "Showing Mission Stats"));
        Assert.Equal("on", State("CrashCamera camera"));
        Assert.Contains("hidden", State("Helicopter pose"));
        Assert.Contains("[ads] interstitial", this.Do("wait 3.5"));
        Assert.Equal("off", State("CrashCamera camera"));
        Assert.Equal("\"Level Failed\"", State("Text_Caption text"));
        // Once the failure dialog comes up 3.5 s later, the crash camera goes off and the
        // helicopter is shown again.
        Assert.DoesNotContain("hidden", State("Helicopter pose"));
    }

    [Fact]
    public void PauseFreezesTheCountdownUntilResume()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "wait 5.5");
        Assert.Equal(1, Count(this.Do("click PauseButton"), "[sound] ButtonSoundObject"));
        Assert.Equal("shown", State("GamePauseDialog"));
        Assert.Equal("shown", State("transparent"));
        this.Do("wait 3");
        // While paused, three seconds pass without the countdown moving from 6:59. One second
        // after Resume it moves on to 6:58.
        Assert.Equal("\"6:59\"", State("Text_Time text"));
        this.Do("click Pause_ResumeButton", "wait 1");
        Assert.Equal("hidden", State("GamePauseDialog"));
        Assert.Equal("shown", State("PauseButton"));
        Assert.Equal("\"6:58\"", State("Text_Time text"));
    }

    [Fact]
    public void RestartPutsTheCareerLevelBackAfterAnAd()
    {
        this.Start(GameMode.CareerMode, 2);
        this.Do("click FlyButton", "tilt 0.5 0.5", "wait 1", "click PauseButton");
        Assert.Contains("[ads] interstitial", this.Do("click Pause_RestartButton"));
        // Restart puts level 2 back at its start pose, held, even though the tilt had moved and
        // turned it.
        Assert.Equal("at (200.0, 0.0, 50.0) heading 60, altitude 0, held", State("Helicopter pose"));
        Assert.Equal("hidden", State("GamePauseDialog"));
        Assert.Equal("shown", State("FlyButton"));
    }

    [Fact]
    public void FreeFlightStartsAndRestartsAtOnePathFacingItsWay()
    {
        this.Start(GameMode.FreeFlightMode, 0);
        Assert.Equal("hidden", State("TimePanel"));
        Assert.Equal("hidden", State("FlyButton"));
        Assert.Equal("hidden", State("M1"));
        for (int i = 0; i < 30; i++)
        {
            Transform heli = Level.helicopter.transform;
            int path = (int)(heli.position.x / 100);
            // Free flight picks one of several start paths on every start: the first start may
            // land on paths 0 to 9, and each restart on paths 0 to 6. The path is read back from
            // x, which is 100 × path.
            Assert.True(path < (i == 0 ? 10 : 7));
            // It faces its path's way, at 30 × path degrees.
            Assert.Equal(30 * path, heli.eulerAngles.y);
            Assert.EndsWith("flying", State("Helicopter pose"));
            // Restarting from the pause dialog picks a new path, so the loop checks thirty starts.
            this.Do("click PauseButton", "click Pause_RestartButton");
        }
    }

    [Fact]
    public void MenuLoadsTheMainMenuWithAnAdOnlyFromPause()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "hit 20", "wait 3.5");
        // Menu from the game-over dialog shows no ad, while Menu from the pause dialog shows an
        // interstitial.
        Assert.DoesNotContain("[ads]", this.Do("click Over_MenuButton"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "click PauseButton");
        Assert.Contains("[ads] interstitial", this.Do("click Pause_MenuButton"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CameraButtonSwitchesTheInsideCamera()
    {
        this.Start(GameMode.CareerMode, 0);
        this.Do("click FlyButton", "click CameraButton");
        Assert.Equal("on", State("InsideCamera camera"));
        this.Do("click CameraButton");
        // A second click turns the inside camera off again, so each click toggles it.
        Assert.Equal("off", State("InsideCamera camera"));
    }

    [Fact]
    public void RatingPromptComesEverySecondFinaleAndNeverAfterLikeIt()
    {
        this.Finish(0);
        PlayerPrefs.SetInt("rateus", 1);
        this.Do("wait 2.5");
        Assert.Equal("shown", State("RatingDialog"));
        Assert.Equal("0", State("pref rateus"));
        // While the prompt is up, the game-over buttons do nothing.
        Assert.Contains("(nothing changed)", this.Do("click Over_RestartButton"));
        Assert.Contains("[open] market://details?id=com.example.helicopter", this.Do("click button_likeit"));
        Assert.Equal("hidden", State("RatingDialog"));
        // Like It opens the store page and sets the counter to -1, which keeps any later finale
        // from showing the prompt or changing the counter.
        Assert.Equal("-1", State("pref rateus"));
        this.Do("click Over_RestartButton", "click FlyButton", "wait 6", "enter GansterRange", "wait 6");
        Assert.Equal("shown", State("GameCompleteDialog"));
        Assert.Equal("-1", State("pref rateus"));
    }

    [Fact]
    public void NotNowAndThePhoneBackKeyPutThePromptOff()
    {
        this.Finish(0);
        PlayerPrefs.SetInt("rateus", 1);
        this.Do("wait 2.5", "click button_notnow");
        Assert.Equal("hidden", State("RatingDialog"));
        // Not Now closes the prompt and puts the counter back to 0.
        Assert.Equal("0", State("pref rateus"));
        PlayerPrefs.SetInt("rateus", 1);
        this.Do("click Over_RestartButton", "click FlyButton", "wait 6", "enter GansterRange", "wait 6", "key escape");
        Assert.Equal("hidden", State("RatingDialog"));
        // The Escape key, the phone's back key, closes the prompt the same way Not Now does.
        Assert.Equal("0", State("pref rateus"));
        // With the prompt gone, the game-over buttons work again and play their click.
        Assert.Contains("[sound] ButtonSoundObject", this.Do("click Over_RestartButton"));
    }

    [Fact]
    public void AdsStayAwayOnceRemoveAdsIsBought()
    {
        this.Start(GameMode.CareerMode, 0);
        // With the remove-ads pref set, no banner or interstitial is shown through a crash, a
        // restart or the pause menu.
        PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
        Assert.DoesNotContain("[ads]", this.Do("click FlyButton", "hit 20", "wait 3.5", "click Over_RestartButton", "click FlyButton", "click PauseButton", "click Pause_MenuButton"));
    }

    [Fact]
    public void TimerCountsAfterItsDelayAndStopsWhilePaused()
    {
        // Clears whatever scene earlier tests left in Host, so only this Timer runs.
        Host.Reset();
        Timer timer = new GameObject("Timer").AddComponent<Timer>();
        timer.SetTimeDuration(2);
        timer.StartTimer();
        Host.Run(2.5f);
        // The 2 given to SetTimeDuration acts as a start delay here. After 2.5 s the elapsed time
        // is still 0, and one more second brings it to 1, counted in whole seconds.
        Assert.Equal(0, timer.GetElapsedTime());
        Host.Run(1);
        Assert.Equal(1, timer.GetElapsedTime());
        Time.timeScale = 0;
        Host.Run(5);
        // With timeScale 0, five seconds add nothing, since the timer follows game time.
        Assert.Equal(1, timer.GetElapsedTime());
        Time.timeScale = 1;
        timer.reset();
        Host.Run(5);
        // Reset zeroes the count and also stops the timer, so five more seconds leave it at 0
        // until StartTimer is called again.
        Assert.Equal(0, timer.GetElapsedTime());
    }
}
