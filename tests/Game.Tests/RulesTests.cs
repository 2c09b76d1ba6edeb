/*
 * Checks game rules through Play's host commands: each test reaches the Level, writes fields of
 * the save state directly, calls the manager method that reads them, and asserts on the texts,
 * colours, sliders and shown objects that result. State is set before the call it must affect, and
 * scene loads come first where a test needs a given scene's managers. The last test reboots
 * mid-way to compare an offline run with one that skips Splash's consent steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Locks gives one flag per lock in the group; the false entries are counted here as unlocked
    /// tiers.
    /// </summary>
    static int Unlocked(string group) => GarageShopTests.Locks(group).Count(shown => !shown);

    [Fact]
    public void AchievementTiersAtTheirEdges()
    {
        Play.Level();
        Play.Do("scene Garage");
        Play.State.bigMoneyPickup = new int[30];
        // Each pair sits on one side of a threshold, e.g. 4 gives tier 1 and 5 gives tier 2, so
        // tiers open at 1, 5, 10, 20, 25 and 30.
        foreach (var (total, tier) in new[] { (0, 0), (1, 1), (4, 1), (5, 2), (9, 2), (10, 3), (19, 3), (20, 4), (24, 4), (25, 5), (29, 5), (30, 6) })
        {
            Play.State.bigMoneyCollectedTotal = total;
            Play.Do("call AchievementsManager CheckMBAchievements");
            Assert.Equal(tier, Unlocked("MB"));
        }
        // Two traps give one tier while three open all six.
        foreach (var (total, tier) in new[] { (2, 1), (3, 6) })
        {
            Play.State.speedTrapsCompletedTotal = total;
            Play.Do("call AchievementsManager CheckSTAchievements");
            Assert.Equal(tier, Unlocked("ST"));
        }
        // Values are metres: 999 stays at tier 0, while 1000, 50000, 100000, 200000, 500000 and
        // 1000000 each open the next tier.
        foreach (var (metres, tier) in new[] { (999f, 0), (1000f, 1), (49999f, 1), (50000f, 2), (100000f, 3), (200000f, 4), (499999f, 4), (500000f, 5), (1000000f, 6) })
        {
            Play.State.distanceTravelled = metres;
            Play.Do("call AchievementsManager CheckTDAchievements");
            Assert.Equal(tier, Unlocked("TD"));
        }
    }

    [Fact]
    public void MoneyTextsShowZeroAndGroupOnlyAboveFifty()
    {
        Play.Level();
        foreach (string scene in new[] { "Level", "Garage" })
        {
            Play.Do("scene " + scene);
            // The Level shows money on UIDashboardInputs and the Garage on GarageManager, each
            // with a money and a gold text.
            string texts = scene == "Level" ? "UIDashboardInputs" : "GarageManager";
            // Amounts up to 51 show bare digits, while 1234567 shows as "1,234,567".
            foreach (var (amount, shown) in new[] { (0, "0"), (50, "50"), (51, "51"), (1234567, "1,234,567") })
            {
                // Money and gold get the same amount so that one expected string checks both
                // texts.
                Play.State.money = Play.State.gold = amount;
                Play.Do("call " + texts + " UpdateMoneyText");
                Assert.Equal(shown, Play.Text(texts + ".totalMoneyTextUI"));
                Assert.Equal(shown, Play.Text(texts + ".totalGoldTextUI"));
            }
        }
    }

    [Fact]
    public void SavedMissionAndTrapArraysFollowTheirNumber()
    {
        Play.Level();
        // Arrays of the wrong length are saved here; reloading the Level below makes them match
        // their number of starts and traps.
        Play.State.checkpointsMission = new[] { 3 };
        Play.State.racerMission = new[] { 0, 3, 3 };
        Play.State.speedTrapChallenge = new[] { 3, 0, 3, 3, 3 };
        Play.Do("scene Level");
        // Trace: checkpointsMission grows from 1 to 2 entries with a 0 added, racerMission keeps
        // its first two, and speedTrapChallenge keeps its first three.
        Assert.Equal(new[] { 3, 0 }, Play.State.checkpointsMission);
        Assert.Equal(new[] { 0, 3 }, Play.State.racerMission);
        Assert.Equal(new[] { 3, 0, 3 }, Play.State.speedTrapChallenge);
        // An entry of 3 hides its start object and 0 shows it, e.g. speedTrapChallenge {3, 0, 3}
        // gives false, true, false.
        Assert.Equal(new[] { false, true, true, false, false, true, false },
            new[] { "CheckpointStart0", "CheckpointStart1", "RacerStart0", "RacerStart1", "SpeedTrap0", "SpeedTrap1", "SpeedTrap2" }.Select(Play.Shown));
    }

    [Fact]
    public void CountdownShowsMinutesSecondsHundredthsTurnsYellowAndTimesOut()
    {
        Play.Level();
        // runTimer is set so the countdown runs; 75.456 s reads "01:15:45", i.e. one minute, 15
        // seconds and 45 hundredths.
        Play.Do("call CountdownTimer SetMissionTime 75.456", "set CountdownTimer CountdownTimer.runTimer true", "wait 0.02");
        Assert.Equal("01:15:45", Play.Text("CountdownTimer.timerText"));
        Assert.Equal(Color.white, Play.Get<UnityEngine.UI.Text>("CountdownTimer.timerText").color);
        // 10.01 s less the 0.05 s waited is under ten, where the text turns yellow and its audio
        // plays.
        Play.Do("call CountdownTimer SetMissionTime 10.01", "wait 0.05");
        Assert.Equal(Color.yellow, Play.Get<UnityEngine.UI.Text>("CountdownTimer.timerText").color);
        Assert.True(Play.Get<AudioSource>("CountdownTimer.timerText").isPlaying);
        // At zero the timer prints "Mission Failed!", stops, and shows the fail container.
        Assert.Contains("Mission Failed!", Play.Do("call CountdownTimer SetMissionTime 0.01", "wait 0.05"));
        Assert.False(CountdownTimer.Instance.runTimer);
        Assert.True(Play.Shown("CheckPoints_Missions_Manager.FailMissionContainer"));
    }

    [Fact]
    public void KilometresOnPauseUnlockAndSpeedTrapTexts()
    {
        Play.Level();
        // Units 0 gives KMH; entering SpeedTrap2 at speed 50 shows 50 on the fail text, and after
        // 3 s that text reads 160.
        Play.Do("call UIDashboardInputs SetUnits 0", "set Player RCC_CarControllerV3.speed 50", "trigger SpeedTrap2 enter Player");
        Assert.Equal("50 KMH", Play.Text("SpeedTrapManager.failCarSpeedText"));
        Play.Do("wait 3");
        Assert.Equal("160 KMH", Play.Text("SpeedTrapManager.failCarSpeedText"));
        Play.State.distanceTravelled = 2500f;
        Play.Do("call PauseMenu PauseGame");
        // 2500 m shows as 2.50 km, and the unlock bar reads 2.50 of 10.00 km, so its slider is 2.5
        // / 10 = 0.25.
        Assert.Equal("2.50 KM", Play.Text("PauseMenu.totalDistanceTravelledText"));
        Assert.Equal("2.50/10.00 KM", Play.Text("UnlockNewCarManager.distanceT"));
        Assert.Equal(0.25f, Play.Get<UnityEngine.UI.Slider>("UnlockNewCarManager.kmSlider").value);
    }

    [Fact]
    public void DoubleRewardsOfflineOrWithoutVideoShowTheUnavailableWindow()
    {
        Play.Level();
        // Speed 200 gets through the trap; with the network off, every double-reward call shows
        // the unavailable window and pays nothing.
        Play.Do("set Player RCC_CarControllerV3.speed 200", "trigger SpeedTrap0 enter Player", "net off", "call SpeedTrapManager GetRewardx2");
        Assert.True(Play.CanvasOn("VideoUnavailableUIWindow.noVideoAvailableCanvas"));
        // The window is hidden between calls so that each assertion sees a new showing.
        Play.Do("call VideoUnavailableUIWindow HideWindow", "call CheckPoints_Missions_Manager GetDoubleReward");
        Assert.True(Play.CanvasOn("VideoUnavailableUIWindow.noVideoAvailableCanvas"));
        Play.Do("call VideoUnavailableUIWindow HideWindow", "call Racer_Missions_Manager GetDoubleReward");
        Assert.True(Play.CanvasOn("VideoUnavailableUIWindow.noVideoAvailableCanvas"));
        Assert.Equal(0, Play.State.money);
        Assert.Equal(0f, Time.timeScale);

        // A fresh boot that loads the Garage directly skips the privacy and consent calls that
        // Play.Garage makes.
        Play.Boot();
        Play.Do("scene Garage", "scene Level", "wait 0.02", "set Player RCC_CarControllerV3.speed 200", "trigger SpeedTrap0 enter Player",
            "call SpeedTrapManager GetRewardx2");
        Assert.True(Play.CanvasOn("VideoUnavailableUIWindow.noVideoAvailableCanvas"));
        Play.Do("call VideoUnavailableUIWindow HideWindow", "call CheckPoints_Missions_Manager MoreTimeAds");
        Assert.True(Play.CanvasOn("VideoUnavailableUIWindow.noVideoAvailableCanvas"));
        // Without those steps the cash video button stays disabled and money stays 0.
        Assert.False(Play.Get<UnityEngine.UI.Button>("AdManagerGameplay.rewardedVideoButtonForCash").interactable);
        Assert.Equal(0, Play.State.money);
    }
}
