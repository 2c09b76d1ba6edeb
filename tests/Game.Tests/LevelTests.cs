/*
 * Exercises the driving level end to end through the Play helper. Each test loads a scene and
 * drives it with text commands passed to Play.Do: method calls, field sets, waits, trigger events,
 * clicks, key presses and scene loads. It then asserts on UI text, component values,
 * Time.timeScale, AudioListener.pause, PlayerPrefs and the shared Play.State data. Play.State
 * carries over across scene loads within a test, so saved progress such as completed traps,
 * collected pickups or the chosen garage car can be checked after reloading Level. Waits advance
 * game time, so each expected countdown or timeout is the sum of the waits before it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelStartSpawnsTheActiveCarOnTheChosenSpawnPoint()
    {
        Play.Garage();
        Play.Do("call GarageManager NextVehicle", "call GarageManager SelectVehicle", "call FenviraLoadLevel SelectLevel 1");
        Time.timeScale = 0f;
        AudioListener.pause = true;
        Play.Do("scene Level");
        Assert.Equal(3, Play.State.firstLevelRun);
        // The spawn point that was not chosen is expected to be hidden.
        Assert.False(Play.Shown("SpawnPoint0"));
        Assert.Same(Play.Get<RCC_CarControllerV3>("LevelCar1"), Play.Car);
        Assert.Equal(new Vector3(500, 0, 0), Play.Car.transform.position);
        Assert.True(Play.Car.canControl && Play.Car.engineRunning);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void DashboardShowsTheCarAndAppliesItsSettings()
    {
        Play.Level();
        // The wait lets the dashboard run an update and read the values just set on the player
        // car.
        Play.Do("set Player RCC_CarControllerV3.speed 100", "set Player RCC_CarControllerV3.engineRPM 3500", "set Player RCC_CarControllerV3.currentGear 2",
            "set Player RCC_CarControllerV3.fuelTank 30", "set Player RCC_CarControllerV3.NoS 40", "wait 0.02");
        // The expected text matches speed 100 km/h times 0.62, giving 62 in miles per hour. The
        // gear label shows currentGear plus one, so gear 2 reads "3".
        Assert.Equal(new[] { "62", "MPH", "3" }, new[] { Play.Text("UIDashboardInputs.SpeedLabel"), Play.Text("UIDashboardInputs.KMHLabel"), Play.Text("UIDashboardInputs.GearLabel") });
        Assert.Equal(0.5f, Play.Get<Image>("UIDashboardInputs.AccelerationImage").fillAmount);
        Assert.Equal(0.5f, Play.Get<Slider>("UIDashboardInputs.fuelSlider").value);
        Assert.Equal(0.4f, Play.Get<Image>("UIDashboardInputs.nosFillImage").fillAmount);
        // SetUnits 0 switches to kilometres, so speed 100 shows as "100 KMH". A direction of -1
        // turns the gear label to "R".
        Play.Do("set Player RCC_CarControllerV3.direction -1", "call UIDashboardInputs SetUnits 0", "wait 0.02");
        Assert.Equal(new[] { "100", "KMH", "R" }, new[] { Play.Text("UIDashboardInputs.SpeedLabel"), Play.Text("UIDashboardInputs.KMHLabel"), Play.Text("UIDashboardInputs.GearLabel") });
        // The neutral flag takes precedence over the gear number in the label.
        Play.Do("set Player RCC_CarControllerV3.NGear true", "wait 0.02");
        Assert.Equal("N", Play.Text("UIDashboardInputs.GearLabel"));

        // Quality 0 is the lowest setting: it shortens the camera's far clip plane to 150 and
        // switches the particle and skidmark toggles off.
        Play.Do("call UIDashboardInputs SetGraphicsQuality 0");
        Assert.Equal(150f, Camera.main.farClipPlane);
        Assert.False(Play.Get<Toggle>("UIDashboardInputs.particlesToggle").isOn || Play.Get<Toggle>("UIDashboardInputs.skidmarksToggle").isOn);
        Play.Do("call UIDashboardInputs SetGraphicsQuality 5", "call UIDashboardInputs SetAutomaticTransmission 1", "call UIDashboardInputs SetMobileController 2");
        Assert.Equal(500f, Play.Get<Slider>("UIDashboardInputs.viewDistanceSlider").value);
        Assert.Equal(new Color32(170, 0, 0, 255), Play.Get<Image>("UIDashboardInputs.qualityHigh").color);
        Assert.True(Play.Shown("UIDashboardInputs.gearUpButton") && Play.Shown("UIDashboardInputs.gearDownButton"));
        Assert.Equal(new Color32(0, 151, 201, 255), Play.Get<Image>("UIDashboardInputs.controls2").color);
        Assert.Equal(new[] { 5, 1, 2, 0 }, new[] { Play.State.qualityGraphics, Play.State.transmissionType, Play.State.carControls, Play.State.distanceUnits });

        Play.Do("set UIDashboardInputs.volumeSlider Slider.value 0.4", "call UIDashboardInputs VolumeController",
            "set UIDashboardInputs.viewDistanceSlider Slider.value 420", "call UIDashboardInputs ViewDistanceController",
            "set UIDashboardInputs.particlesToggle Toggle.isOn false", "call UIDashboardInputs SetParticlesEffectsToggle UIDashboardInputs.particlesToggle",
            "call UIDashboardInputs SetSkidmarksToggle UIDashboardInputs.particlesToggle",
            "set UIDashboardInputs.skidmarksToggle Toggle.isOn false", "call UIDashboardInputs SetShadowsToggle UIDashboardInputs.skidmarksToggle");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("VolumeSlider"));
        Assert.Equal(420f, Camera.main.farClipPlane);
        Assert.Equal(420f, Play.State.cameraViewDistance);
        Assert.True(RCC_Settings.Instance.dontUseAnyParticleEffects && RCC_Settings.Instance.dontUseSkidmarks);
        Assert.Equal(LightShadows.None, Play.Get<Light>("UIDashboardInputs.directionalLight").shadows);

        // The car is rolled 170 degrees about z and yawed 90 degrees. Repair clears damage, and
        // reset sets the roll back to 0 while keeping the 90 degree heading, checked to three
        // decimals.
        Play.Do("set Player RCC_CarControllerV3.damage 5", "set Player Transform.eulerAngles 0 90 170", "call UIDashboardInputs RepairCar", "call UIDashboardInputs ResetCar");
        Assert.Equal(0f, Play.Car.damage);
        Assert.Equal(0f, Play.Car.transform.eulerAngles.z, 3);
        Assert.Equal(90f, Play.Car.transform.eulerAngles.y, 3);

        Play.State.money = 1500;
        // Money is written with a thousands separator: 1500 becomes "1,500".
        Play.Do("call UIDashboardInputs UpdateMoneyText");
        Assert.Equal("1,500", Play.Text("UIDashboardInputs.totalMoneyTextUI"));

        Assert.Equal("SIMULATOR", Play.Text("UIDashboardInputs.driftBehaviorText"));
        Play.Do("call UIDashboardInputs SetBehaviorType");
        // SetBehaviorType only opens a confirmation window; the behaviour is not changed until OK
        // is pressed.
        Assert.True(Play.CanvasOn("UIDashboardInputs.driftWindowCanvas"));
        Assert.Equal("Enable DRIFT mode?", Play.Text("UIDashboardInputs.driftWindowTitleText"));
        Play.Do("call UIDashboardInputs CloseDriftWindow");
        Assert.False(Play.CanvasOn("UIDashboardInputs.driftWindowCanvas"));
        // OK is clicked after the window was closed, so the handler must still apply drift mode
        // from a hidden window. The 0.1 s wait gives the change time to reach RCC_Settings, the
        // saved state and the label.
        Play.Do("click UIDashboardInputs.okDriftWindowButton", "wait 0.1");
        Assert.Equal(1, Play.State.carBehaviorType);
        Assert.Equal(RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
        Assert.Equal("DRIFT", Play.Text("UIDashboardInputs.driftBehaviorText"));
        // Once drift mode is on, the slow motion button is expected to be hidden.
        Assert.False(Play.Shown("UIDashboardInputs.slowMotionButton"));
    }

    [Fact]
    public void PauseStopsTimeAndShowsDistanceAndUnlockProgress()
    {
        Play.Level();
        // 2500 travelled gives "1.55 MI", which is 2500 divided by 1000 and times 0.62. The unlock
        // goal of "6.20 mi" matches 10000 travelled on the same scale.
        Play.State.distanceTravelled = 2500f;
        Play.Do("key Escape");
        Assert.True(Play.Shown("PauseMenu.pauseScreen"));
        Assert.False(Play.Shown("PauseMenu.hudPanel") || Play.Shown("PauseMenu.controllerButtons"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal("1.55 MI", Play.Text("PauseMenu.totalDistanceTravelledText"));
        Assert.Equal("1.55/6.20 mi", Play.Text("UnlockNewCarManager.distanceT"));
        Play.Do("key Escape");
        Assert.False(Play.Shown("PauseMenu.pauseScreen"));
        Assert.True(Play.Shown("PauseMenu.hudPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void KmUnlockShowsNextUnownedCarAndMakesItActive()
    {
        Play.Level();
        // At 0 travelled the first sprite is shown, and the button stays disabled until the
        // distance goal is met.
        Assert.Equal("0.00/6.20 mi", Play.Text("UnlockNewCarManager.distanceT"));
        Assert.Equal("UnlockNewCarManager.carSprites[0]", Play.Get<Image>("UnlockNewCarManager.carImage").sprite.name);
        Assert.False(Play.Get<Button>("UnlockNewCarManager.carButton").interactable);

        // With the car in slot 2 already marked 3 and 20000 travelled, far past the goal, the next
        // car offered moves on to sprite 1.
        Play.State.car[2] = 3;
        Play.State.distanceTravelled = 20000f;
        Play.Do("call PauseMenu RefreshKmOnPauseMenu");
        Assert.Equal("UnlockNewCarManager.carSprites[1]", Play.Get<Image>("UnlockNewCarManager.carImage").sprite.name);
        // Once the goal is reached, the distance text is replaced by a yellow prompt and the
        // slider is capped at 1.
        Assert.Equal("Go to Garage to unlock!", Play.Text("UnlockNewCarManager.distanceT"));
        Assert.Equal(Color.yellow, Play.Get<Text>("UnlockNewCarManager.distanceT").color);
        Assert.Equal(1f, Play.Get<Slider>("UnlockNewCarManager.kmSlider").value);
        Assert.True(Play.Get<Button>("UnlockNewCarManager.carButton").interactable);

        // Making the unlocked car active writes its id, 7, into the "save" PlayerPrefs string.
        Play.Do("call UnlockNewCarManager GoToGarageMakeActiveKmCarYouUnlocked");
        Assert.Contains("<activeGarageCar>7</activeGarageCar>", PlayerPrefs.GetString("save"));
        Play.Get<Button>("UnlockNewCarManager.carButton").interactable = false;
        Play.Do("call UnlockNewCarManager MakeButtonInteractable");
        Assert.True(Play.Get<Button>("UnlockNewCarManager.carButton").interactable);

        // Marking every id in garageCarID as owned leaves no car to offer, and the last sprite,
        // index 7, is shown.
        foreach (int id in Play.Get<UnlockNewCarManager>("UnlockNewCarManager").garageCarID) Play.State.car[id] = 3;
        Play.Do("call PauseMenu RefreshKmOnPauseMenu");
        Assert.Equal("UnlockNewCarManager.carSprites[7]", Play.Get<Image>("UnlockNewCarManager.carImage").sprite.name);
    }

    [Fact]
    public void DistanceCountsOnlyOnTheGroundAndNotInTheGarage()
    {
        Play.Level();
        // Each move is followed by a 0.02 s wait so that the distance counter samples the new
        // position before the next command.
        Play.Do("set Player Transform.position 0 0 100", "wait 0.02");
        Assert.Equal(100f, Play.State.distanceTravelled, 3);
        // The 200 units driven while no wheel is grounded are not counted. The 50 units driven
        // after landing are, giving 100 + 50 = 150.
        Play.Do("set PlayerWheel WheelCollider.isGrounded false", "set Player Transform.position 0 0 300", "wait 0.02",
            "set PlayerWheel WheelCollider.isGrounded true", "set Player Transform.position 0 0 350", "wait 0.02");
        Assert.Equal(150f, Play.State.distanceTravelled, 3);
        // After moving to the Garage scene, moving a garage car 500 units adds nothing to the
        // distance.
        Play.Do("scene Garage", "set GarageCar0 Transform.position 0 0 500", "wait 0.1");
        Assert.Equal(150f, Play.State.distanceTravelled, 3);
    }

    [Fact]
    public void SpeedTrapsPayHideForGoodAndFailShowsBothSpeeds()
    {
        Play.Level();
        // At 120 km/h, trap 1 is passed. Its reward of 3,000 and the doubled 6,000 are shown while
        // time is stopped, and the trap object is hidden.
        Play.Do("set Player RCC_CarControllerV3.speed 120", "trigger SpeedTrap1 enter Player");
        Assert.True(Play.Shown("SpeedTrapManager.successPanel") && Play.CanvasOn("SpeedTrapManager.speedTrapCanvas"));
        Assert.Equal(new[] { "$ 3,000", "$ 6,000" }, new[] { Play.Text("SpeedTrapManager.RewardText"), Play.Text("SpeedTrapManager.RewardX2Text") });
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Play.Shown("SpeedTrap1"));
        // GetReward pays the base amount, counts the trap in the save string, shows floating text
        // and resumes time.
        Play.Do("call SpeedTrapManager GetReward");
        Assert.Equal(3000, Play.State.money);
        Assert.Contains("<speedTrapsCompletedTotal>1</speedTrapsCompletedTotal>", PlayerPrefs.GetString("save"));
        Assert.Equal("+ $ 3,000", Play.Text("FloatingTextManager.moneyText"));
        Assert.Equal(1f, Time.timeScale);

        // Trap 0 paid with the doubled reward adds 4000, so its base reward is 2000. Time resumes
        // after this reward too.
        Play.Do("trigger SpeedTrap0 enter Player", "call SpeedTrapManager GetRewardx2");
        Assert.Equal(3000 + 4000, Play.State.money);
        Assert.Equal(1f, Time.timeScale);
        // At 160 km/h, trap 2 is passed. Completing a third trap shows the achievement panel with
        // "x 3".
        Play.Do("set Player RCC_CarControllerV3.speed 160", "trigger SpeedTrap2 enter Player");
        Play.Do("call SpeedTrapManager GetReward");
        Assert.True(Play.Shown("AchievementDisplayGamePlay.AchievementPanel"));
        Assert.Equal("x 3", Play.Text("AchievementDisplayGamePlay.AchievementDescription"));
        // After reloading the level, all three completed traps stay hidden because completion is
        // kept in Play.State.
        Play.Do("scene Level");
        Assert.False(Play.Shown("SpeedTrap0") || Play.Shown("SpeedTrap1") || Play.Shown("SpeedTrap2"));

        Play.Level();
        Play.Do("set Player RCC_CarControllerV3.speed 50", "trigger SpeedTrap2 enter Player");
        Assert.True(Play.Shown("SpeedTrapManager.failPanel") && Play.Shown("SpeedTrap2"));
        // A failed trap shows the car's speed first. 50 km/h gives 31 MPH on the 0.62 scale. After
        // 3 s it shows the required speed, where 99 MPH matches the 160 km/h that passed this trap
        // above. After another 3 s the canvas closes.
        Assert.Equal(new[] { "YOUR SPEED:", "31 MPH" }, new[] { Play.Text("SpeedTrapManager.CameraText"), Play.Text("SpeedTrapManager.failCarSpeedText") });
        Play.Do("wait 3");
        Assert.Equal(new[] { "REQUIRED SPEED:", "99 MPH" }, new[] { Play.Text("SpeedTrapManager.CameraText"), Play.Text("SpeedTrapManager.failCarSpeedText") });
        Assert.True(Play.CanvasOn("SpeedTrapManager.speedTrapCanvas"));
        Play.Do("wait 3");
        Assert.False(Play.CanvasOn("SpeedTrapManager.speedTrapCanvas"));
        Assert.Equal(0, Play.State.money);
    }
}

public class MissionTests
{
    [Fact]
    public void CheckpointMissionCountsDownRunsTheTimerAndPaysDouble()
    {
        Play.Level();
        // Entering the start zone of mission index 1 opens its offer, titled with the index plus
        // one, "Checkpoints 2", and a reward of 8,000.
        Play.Do("trigger CheckpointStart1 enter Player");
        Assert.True(Play.CanvasOn("CheckPoints_Missions_Manager.checkpointsCanvas"));
        Assert.Equal(new[] { "Checkpoints 2", "8,000" }, new[] { Play.Text("CheckPoints_Missions_Manager.missionTitleText"), Play.Text("CheckPoints_Missions_Manager.moneyRewardText") });
        // Starting moves the car to (200, 0, 200), takes away control and hides the speed trap
        // starters while the countdown runs from "3".
        Play.Do("click CheckPoints_Missions_Manager.startMissionButton");
        Assert.Equal("3", Play.Text("CheckPoints_Missions_Manager.countdownText"));
        Assert.Equal(new Vector3(200, 0, 200), Play.Car.transform.position);
        Assert.False(Play.Car.canControl || Play.Shown("AllSpeedtrapStarters"));
        Play.Do("wait 3");
        Assert.Equal("0", Play.Text("CheckPoints_Missions_Manager.countdownText"));
        // The countdown reaches "0" after 3 s, and "Go!!!" appears after one more second. Only
        // then do control and the mission timer start.
        Play.Do("wait 1");
        Assert.Equal("Go!!!", Play.Text("CheckPoints_Missions_Manager.countdownText"));
        Assert.True(Play.Car.canControl && CountdownTimer.Instance.runTimer);
        // Setting the route's next waypoint to 3 shows "2 / 5" checkpoints passed.
        Play.Do("set CheckpointRoute1 WaypointController.nextWP 3", "wait 1");
        Assert.Equal("01:29:01", Play.Text("CountdownTimer.timerText"));
        Assert.Equal("2 / 5", Play.Text("CheckpointRoute1.checkpointsGUIText"));

        // Reaching the finish stops time and offers the doubled reward, 8000 x 2 = 16,000.
        Play.Do("trigger CheckpointFinish1 enter Player");
        Assert.True(Play.Shown("CheckPoints_Missions_Manager.FinishMissionContainer"));
        Assert.Equal("$ 16,000", Play.Text("CheckPoints_Missions_Manager.RewardX2Text"));
        Assert.Equal(0f, Time.timeScale);
        // Claiming the doubled reward pays 16000, marks mission 1 as 3 in Play.State, hides its
        // start zone, shows the other starters again and resumes time.
        Play.Do("click CheckPoints_Missions_Manager.claimDoubleRewardButton");
        Assert.Equal(16000, Play.State.money);
        Assert.Equal(3, Play.State.checkpointsMission[1]);
        Assert.False(Play.Shown("CheckpointStart1"));
        Assert.True(Play.Shown("CheckpointStart0") && Play.Shown("AllSpeedtrapStarters"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CheckpointTimeOutOffersMoreTimeRestartOrQuit()
    {
        Play.Level();
        // The 64.1 s wait is the 4 s countdown from the test above plus about 60 s of mission
        // time, so mission 0's timer runs out and the fail panel stops time.
        Play.Do("trigger CheckpointStart0 enter Player", "click CheckPoints_Missions_Manager.startMissionButton", "wait 64.1");
        Assert.True(Play.Shown("CheckPoints_Missions_Manager.FailMissionContainer"));
        Assert.Equal(0f, Time.timeScale);
        // More time adds 60 s, and after 1 s the timer reads "00:59:01". The following 59.1 s wait
        // runs it out again before the restart is clicked.
        Play.Do("click CheckPoints_Missions_Manager.failedMoreTimeButton", "wait 1");
        Assert.Equal("00:59:01", Play.Text("CountdownTimer.timerText"));
        Assert.False(Play.Shown("CheckPoints_Missions_Manager.FailMissionContainer"));
        // Restart begins a new countdown at "3" with time running again. Another 64.1 s wait fails
        // the mission once more, so the quit button can be clicked.
        Play.Do("wait 59.1", "click CheckPoints_Missions_Manager.failedRestartButton");
        Assert.Equal("3", Play.Text("CheckPoints_Missions_Manager.countdownText"));
        Assert.Equal(1f, Time.timeScale);
        // Quitting shows the start zone again, removes the mission and the timer canvas, and pays
        // nothing.
        Play.Do("wait 64.1", "click CheckPoints_Missions_Manager.failedQuitButton");
        Assert.True(Play.Shown("CheckpointStart0"));
        Assert.False(Play.Shown("CheckpointMission0") || Play.CanvasOn("CheckPoints_Missions_Manager.timerCanvas"));
        Assert.Equal(0, Play.State.money);
    }

    [Fact]
    public void RacerMissionWinPaysAndRacerFirstFails()
    {
        Play.Level();
        // The player leaves zone 1 and waits 2 s before entering zone 0, so only zone 0's offer,
        // "Racer Mission 1", is opened.
        Play.Do("trigger RacerStart1 enter Player", "trigger RacerStart1 exit Player", "wait 2", "trigger RacerStart0 enter Player");
        Assert.Equal("Racer Mission 1", Play.Text("Racer_Missions_Manager.missionTitleText"));
        // Starting activates AI racer 0, shows the cinematic camera, sets the intro animator's
        // shouldStart flag and moves the player to (-200, 0, 0).
        Play.Do("click Racer_Missions_Manager.startMissionButton");
        var racer = Play.Get<RCC_CarControllerV3>("AIRacer0");
        Assert.True(racer.gameObject.activeSelf && Play.Shown("CinematicCamera"));
        // The zone left before starts nothing: its racer stays where it was.
        Assert.Equal(Vector3.zero, Play.Object("AIRacer1").transform.position);
        Assert.True(Play.Get<Animator>("CinematicBeforeRace").GetBool("shouldStart"));
        Assert.Equal(new Vector3(-200, 0, 0), Play.Car.transform.position);
        // The racer's engine is still off after 2.9 s and is running at 3.0 s, when the countdown
        // shows "0". Neither car can be driven until "Go!!!" one second later, when the cinematic
        // camera is also hidden.
        Play.Do("call Racer_Missions_Manager StartCountDown", "wait 2.9");
        Assert.False(racer.engineRunning);
        Play.Do("wait 0.1");
        Assert.Equal("0", Play.Text("Racer_Missions_Manager.countdownText"));
        Assert.True(racer.engineRunning);
        Assert.False(racer.canControl || Play.Car.canControl);
        Play.Do("wait 1");
        Assert.Equal("Go!!!", Play.Text("Racer_Missions_Manager.countdownText"));
        Assert.True(racer.canControl && Play.Car.canControl);
        Assert.False(Play.Shown("CinematicCamera"));

        // If the player reaches the finish first, the claimed reward is 10000, and both the start
        // zone and the AI racer are removed.
        Play.Do("trigger RacerFinish0 enter Player", "click Racer_Missions_Manager.claimRewardButton");
        Assert.Equal(10000, Play.State.money);
        Assert.False(Play.Shown("RacerStart0") || racer.gameObject.activeSelf);

        // Here the AI racer reaches the finish before the player, which opens the fail panel and
        // stops time. Closing it shows the start zone again, hides the racer and leaves money
        // unchanged.
        Play.Do("trigger RacerStart1 enter Player", "click Racer_Missions_Manager.startMissionButton", "call Racer_Missions_Manager StartCountDown",
            "wait 4", "trigger RacerFinish1 enter Racer");
        Assert.True(Play.Shown("Racer_Missions_Manager.FinishMissionContainerFail"));
        Assert.Equal(0f, Time.timeScale);
        Play.Do("click Racer_Missions_Manager.closeButton");
        Assert.True(Play.Shown("RacerStart1"));
        Assert.False(Play.Shown("AIRacer1"));
        Assert.Equal(10000, Play.State.money);

        Play.Do("trigger RacerStart1 exit Player", "wait 2", "trigger RacerStart1 enter Player", "click Racer_Missions_Manager.startMissionButton",
            "call Racer_Missions_Manager QuitMission");
        Assert.True(Play.Shown("RacerStart1") && Play.Shown("AllCheckpointsStarters"));
        Assert.False(Play.Shown("RacerMission1"));
    }

    [Fact]
    public void PickupsPayShowProgressAndStayCollected()
    {
        Play.Level();
        // Money pickup 0 pays 1500, shown without a separator, and counts as 1 of 5 money pickups.
        // The panel closes after 3 s.
        Play.Do("call FenviraPickupManager CollectBigMoneyPickup 0");
        Assert.Equal(new[] { " + $ 1500", "1 / 5" }, new[] { Play.Text("FenviraPickupManager.RewardText"), Play.Text("FenviraPickupManager.numberOfEasterEggsText") });
        Assert.Equal(1500, Play.State.money);
        Assert.True(Play.CanvasOn("FenviraPickupManager.collectiblePanel"));
        Play.Do("wait 3");
        Assert.False(Play.CanvasOn("FenviraPickupManager.collectiblePanel"));
        // Gold pickups have their own count: gold pickup 2 pays 10 gold and counts as 1 of 3.
        Play.Do("call FenviraPickupManager CollectBigGoldPickup 2");
        Assert.Equal(new[] { " + 10 gold", "1 / 3" }, new[] { Play.Text("FenviraPickupManager.RewardText"), Play.Text("FenviraPickupManager.numberOfEasterEggsText") });
        Assert.Equal(10, Play.State.gold);

        // Collecting the remaining four money pickups reaches 5 of 5 and shows the achievement "x
        // 5", which hides after 5 s.
        Play.Do("call FenviraPickupManager CollectBigMoneyPickup 1", "call FenviraPickupManager CollectBigMoneyPickup 2",
            "call FenviraPickupManager CollectBigMoneyPickup 3", "call FenviraPickupManager CollectBigMoneyPickup 4");
        Assert.True(Play.Shown("AchievementDisplayGamePlay.AchievementPanel"));
        Assert.Equal("x 5", Play.Text("AchievementDisplayGamePlay.AchievementDescription"));
        Play.Do("wait 5");
        Assert.False(Play.Shown("AchievementDisplayGamePlay.AchievementPanel"));
        // After reloading, collected pickups stay hidden and uncollected ones, such as gold pickup
        // 0, are shown.
        Play.Do("scene Level");
        Assert.False(Play.Shown("FenviraPickupManager.bigMoney[0]") || Play.Shown("FenviraPickupManager.bigGold[2]"));
        Assert.True(Play.Shown("FenviraPickupManager.bigGold[0]"));
    }

    [Fact]
    public void FloatingTextMovesToItsEndThenHides()
    {
        Play.Level();
        // Gold text is written as "+ 1,500 Gold". A money text shown right after it replaces it
        // with "+ $ 1,500".
        Play.Do("call FloatingTextManager ShowGoldFloatingText 1500");
        Assert.Equal("+ 1,500 Gold", Play.Text("FloatingTextManager.moneyText"));
        Play.Do("call FloatingTextManager ShowMoneyFloatingText 1500", "wait 1.5");
        Assert.Equal("+ $ 1,500", Play.Text("FloatingTextManager.moneyText"));
        // After 1.5 s the text is between its start and its end. By 2.6 s it has stopped at (300,
        // 200, 0) with its container still shown, and 2 s later the container and canvas are
        // hidden.
        Vector3 midway = Play.Object("FloatingTextManager.moneyText").transform.position;
        Assert.InRange(midway.x, 1f, 299f);
        Play.Do("wait 1.1");
        Assert.Equal(new Vector3(300, 200, 0), Play.Object("FloatingTextManager.moneyText").transform.position);
        Assert.True(Play.Shown("FloatingTextManager.container"));
        Play.Do("wait 2");
        Assert.False(Play.Shown("FloatingTextManager.container") || Play.CanvasOn("FloatingTextManager.floatingTextCanvas"));
    }
}

public class LevelServicesTests
{
    [Fact]
    public void RefuelFillsTheBarWithAnAdThenFillsTheTank()
    {
        Play.Level();
        // With an empty tank and the engine off, ShowFuelPanel opens the refuel canvas.
        Play.Do("set Player RCC_CarControllerV3.fuelTank 0", "set Player RCC_CarControllerV3.engineRunning false", "call FuelManager ShowFuelPanel");
        Assert.True(Play.CanvasOn("FuelManager.fuelCanvas"));
        // The interstitial ad appears between 0.45 s and 0.55 s after the refuel click. The start
        // button is disabled meanwhile so it cannot be pressed again.
        Assert.DoesNotContain("Interstitial shown", Play.Do("call FuelManager OnButtonClickRefuelCar", "wait 0.45"));
        Assert.False(Play.Get<Button>("FuelManager.startRefuelButton").interactable);
        Assert.Contains("Interstitial shown", Play.Do("wait 0.1"));
        Assert.False(Play.Shown("FuelManager.refuelCompleted"));
        // By about 1.05 s the bar is full, the completed marker is shown and the start button is
        // hidden.
        Play.Do("wait 0.5");
        Assert.Equal(1f, Play.Get<Slider>("FuelManager.fuelSlider").value);
        Assert.True(Play.Shown("FuelManager.refuelCompleted"));
        Assert.False(Play.Shown("FuelManager.startRefuelButton"));
        // Confirming the refuel fills the tank to 60, restarts the engine and closes the canvas.
        Play.Do("call FuelManager OnButtonClickRefuelCompleted");
        Assert.Equal(60f, Play.Car.fuelTank);
        Assert.True(Play.Car.engineRunning);
        Assert.False(Play.CanvasOn("FuelManager.fuelCanvas"));

        // With userPurchasedNoAds set to 3, ShowFuelPanel fills the tank to 60 straight away and
        // never opens the canvas.
        Play.State.userPurchasedNoAds = 3;
        Play.Do("set Player RCC_CarControllerV3.fuelTank 0", "call FuelManager ShowFuelPanel");
        Assert.Equal(60f, Play.Car.fuelTank);
        Assert.False(Play.CanvasOn("FuelManager.fuelCanvas"));
    }

    [Fact]
    public void GameplayVideoPaysAndRefreshesTheDashboard()
    {
        Play.Level();
        Assert.True(Play.Get<Button>("AdManagerGameplay.rewardedVideoButtonForCash").interactable);
        // The rewarded video for cash adds 1000 and refreshes the dashboard's money text.
        Play.Do("call AdManagerGameplay ShowRewardedVideoForCash");
        Assert.Equal(1000, Play.State.money);
        Assert.Equal("1,000", Play.Text("UIDashboardInputs.totalMoneyTextUI"));
        Assert.Contains("Interstitial shown", Play.Do("call AdManagerGameplay ShowInterstitial"));
    }

    [Fact]
    public void VideoUnavailableWindowShowsAndItsOkCloses()
    {
        Play.Level();
        Play.Do("call VideoUnavailableUIWindow ShowWindow");
        Assert.True(Play.CanvasOn("VideoUnavailableUIWindow.noVideoAvailableCanvas"));
        Play.Do("click VideoUnavailableUIWindow.okButton");
        Assert.False(Play.CanvasOn("VideoUnavailableUIWindow.noVideoAvailableCanvas"));
        // HideWindow closes the window as well, not only the OK button.
        Play.Do("call VideoUnavailableUIWindow ShowWindow", "call VideoUnavailableUIWindow HideWindow");
        Assert.False(Play.CanvasOn("VideoUnavailableUIWindow.noVideoAvailableCanvas"));
    }

    [Fact]
    public void WastedZoneShowsThePanelAndPauses()
    {
        Play.Level();
        // Entering the wasted zone shows its panel on top of the pause screen with time stopped.
        // HideWastedPanel hides only its own panel.
        Play.Do("trigger WastedZone enter Player");
        Assert.True(Play.Shown("WastedZone.wastedPanel") && Play.Shown("PauseMenu.pauseScreen"));
        Assert.Equal(0f, Time.timeScale);
        Play.Do("call WastedZone HideWastedPanel");
        Assert.False(Play.Shown("WastedZone.wastedPanel"));
    }

    [Fact]
    public void PoliceCarsSirenTurnsSoundAndLightsOnAndOff()
    {
        Play.Level();
        // The default car has no siren button. Setting activeGarageCar to 39 in the garage and
        // reloading the level shows it.
        Assert.False(Play.Shown("ShowGirofarUI.girofarButton"));
        Play.Do("scene Garage");
        Play.State.activeGarageCar = 39;
        Play.Do("scene Level");
        Assert.True(Play.Shown("ShowGirofarUI.girofarButton"));
        // StartGirofar toggles: the first call starts the looping siren sound and shows
        // LevelCar39's lights, and the second call stops both.
        Play.Do("call ShowGirofarUI StartGirofar");
        var siren = Play.Get<AudioSource>("ShowGirofarUI.girofarSound");
        Assert.True(siren.isPlaying && siren.loop && Play.Shown("LevelCar39.lights"));
        Play.Do("call ShowGirofarUI StartGirofar");
        Assert.False(siren.isPlaying || Play.Shown("LevelCar39.lights"));
    }

    [Fact]
    public void VisibleTurbineTurnsAboutZAndPolesSleep()
    {
        Play.Level();
        Transform turbine = Play.Object("WindTurbine").transform;
        float start = turbine.localEulerAngles.z;
        // While visible, the turbine turns 80 degrees per second about its local z axis only,
        // checked to two decimals, with y staying 0.
        Play.Do("wait 1");
        Assert.Equal(start + 80f, turbine.localEulerAngles.z, 2);
        Assert.Equal(0f, turbine.localEulerAngles.y);
        // Once its renderer reports it is not visible, the turbine stops turning, while the light
        // pole's rigidbody is expected to be asleep.
        Play.Do("set WindTurbine Renderer.isVisible false", "wait 1");
        Assert.Equal(start + 80f, turbine.localEulerAngles.z, 2);
        Assert.True(Play.Get<Rigidbody>("LightPole").IsSleeping());
    }
}
