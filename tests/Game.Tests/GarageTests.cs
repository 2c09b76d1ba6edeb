using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Xunit;

public class GarageTests
{
    /// <summary>
    /// Car ids are shown one higher than the GarageCar index: GarageCar41 reads "42".
    /// </summary>
    [Fact]
    public void BrowseWrapsAndShowsLockedCarPricesSelectPlayAndDeselect()
    {
        Play.Garage();
        // Going back from the first car wraps to the last one.
        Play.Do("call GarageManager PreviousVehicle");
        Assert.Equal("42", Play.Text("GarageManager.carIDText"));
        // Exactly one garage car may be visible while browsing.
        Assert.Single(Enumerable.Range(0, Scenes.Cars), i => Play.Shown("GarageCar" + i));
        Assert.True(Play.Shown("GarageCar41") && Play.Shown("GarageManager.Lock"));
        Assert.True(Play.Shown("GarageManager.moneyButton") && Play.Shown("GarageManager.goldButton"));
        Assert.False(Play.Shown("GarageManager.kmButton"));
        Assert.Equal("820,000", Play.Text("GarageManager.vehiclePriceMoneyText"));
        Assert.Equal("1,025", Play.Text("GarageManager.vehiclePriceGoldText"));

        // Three steps from index 41 wrap through 0 and 1 to index 2, which reads "3".
        Play.Do("call GarageManager NextVehicle", "call GarageManager NextVehicle", "call GarageManager NextVehicle");
        Assert.Equal("3", Play.Text("GarageManager.carIDText"));
        Assert.False(Play.Shown("GarageManager.goldButton"));
        Assert.True(Play.Shown("GarageManager.kmButton"));
        // 6.20 MI is the same 10 km target that the KM line shows after the units change.
        Assert.Equal("0.00/6.20 MI", Play.Text("GarageManager.vehiclePriceKmText"));
        Play.Do("call SettingsGarage SetUnits 0");
        // Stepping away and back redraws the price panel, so the new units show.
        Play.Do("call GarageManager PreviousVehicle", "call GarageManager NextVehicle");
        Assert.Equal("0.00/10.00 KM", Play.Text("GarageManager.vehiclePriceKmText"));
        Assert.Equal(0f, Play.Get<Slider>("GarageManager.KmSlider").value);

        // Two steps back from index 2 reach car 0, which is then selected and driven.
        Play.Do("call GarageManager PreviousVehicle", "call GarageManager PreviousVehicle", "call GarageManager SelectVehicle",
            "call GarageManager PlayButtonPressed");
        Assert.Equal(0, Play.State.activeGarageCar);
        Assert.True(Play.Get<RCC_CarControllerV3>("GarageCar0").engineRunning);
        // After deselecting, the car is back at the origin even though it was moved to (5, 0, 3),
        // and it neither runs nor takes input.
        Play.Do("set GarageCar0 Transform.position 5 0 3", "call GarageManager DeSelectVehicle");
        var car = Play.Get<RCC_CarControllerV3>("GarageCar0");
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.False(car.engineRunning || car.canControl);
    }

    /// <summary>
    /// A car state of 3 marks it as owned.
    /// </summary>
    [Fact]
    public void BuyOrUnlockCarsOrOpenTheShop()
    {
        Play.Garage();
        // With no money, buying car 1 opens the shop on the cash window instead.
        Play.Do("call GarageManager NextVehicle", "call GarageManager BuyCarWithMoney");
        Assert.True(Play.Shown("GarageManager.ShopPanel") && Play.Shown("GarageManager.CashWindow"));
        Assert.False(Play.State.car[1] == 3);
        // With no gold, the gold purchase switches the shop to the gold window.
        Play.Do("call GarageManager BuyCarWithGold");
        Assert.True(Play.Shown("GarageManager.GoldWindow"));
        Assert.False(Play.Shown("GarageManager.CashWindow"));

        // Key G adds 1,000 gold; 975 remaining means car 1 costs 25 gold.
        Play.Do("key G", "call GarageManager BuyCarWithGold");
        Assert.Equal(3, Play.State.car[1]);
        Assert.Equal("975", Play.Text("GarageManager.totalGoldTextUI"));
        Assert.False(Play.Shown("GarageManager.Lock"));

        // One short of 10000, the 10.00 KM target of car 2, leaves it locked; exactly 10000
        // unlocks it.
        Play.State.distanceTravelled = 9999f;
        Play.Do("call GarageManager NextVehicle", "call GarageManager UnlockCarWithKm");
        Assert.NotEqual(3, Play.State.car[2]);
        Play.State.distanceTravelled = 10000f;
        Play.Do("call GarageManager UnlockCarWithKm");
        Assert.Equal(3, Play.State.car[2]);

        // Key M gives 1,500,000; 1,420,000 left means car 4 costs 80,000.
        Play.Do("call GarageManager NextVehicle", "call GarageManager NextVehicle", "key M", "call GarageManager BuyCarWithMoney");
        Assert.Equal(3, Play.State.car[4]);
        Assert.Equal("1,420,000", Play.Text("GarageManager.totalMoneyTextUI"));

        Play.Do("call GarageManager NextVehicle", "call AdManager ShowRewardedVideoToUnlockCar");
        Assert.Equal(3, Play.State.car[5]);
        Assert.False(Play.Shown("GarageManager.Lock"));
    }
}

public class GarageShopTests
{
    /// <summary>
    /// Color32 turns into Color by dividing each byte by 255, so these compare against colours set
    /// from the same bytes.
    /// </summary>
    static Color Highlight => new Color32(0, 151, 201, 255);
    static Color Plain => new Color32(255, 255, 255, 200);

    [Fact]
    public void PaintPickBuyDiscardAndRepaintAtNextLoad()
    {
        Play.Garage();
        // Setting the picker and pressing the body button paints the car at once, before anything
        // is paid.
        Play.Do("key M", "call GarageManager ZZZ_FindActiveCar", "call GarageManager ZZZ_SetPickersOnActiveCar",
            "set GarageManager.colorPickerForCarBody ColorPicker.CurrentColor 1 0 0", "call GarageManager ZZZZZZ_ActiveButtonBody");
        var car = Play.Get<ColorPickerOnCarNEW>("GarageCar0");
        Assert.Equal(Color.red, car.bodyMaterial.color);
        Assert.Equal(new Color32(0, 255, 255, 255), Play.Get<Image>("GarageManager.bodyColorButton").color);

        Play.Do("call GarageManager ZZZ_BuyColorBody");
        // The body colour costs 500, and the bought RGB is saved for car 0.
        Assert.Equal(1500000 - 500, Play.State.money);
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { Play.State.bodyR[0], Play.State.bodyG[0], Play.State.bodyB[0] });
        // The buy button stays disabled while the picked colour is the one already bought.
        Assert.False(Play.Get<Button>("GarageManager.buyButtonBody_Money").interactable);

        Play.Do("set GarageManager.colorPickerForCarBody ColorPicker.CurrentColor 0 1 0");
        Assert.True(Play.Get<Button>("GarageManager.buyButtonBody_Ad").interactable);
        Assert.Equal(Color.green, car.bodyMaterial.color);
        // Discarding returns the body to the last bought colour, red, not to the green preview.
        Play.Do("call GarageManager ZZZ_DiscardBodyColor");
        Assert.Equal(Color.red, car.bodyMaterial.color);
        Assert.Equal(Plain, Play.Get<Text>("GarageManager.bodyColorText").color);

        Play.Do("set GarageManager.colorPickerForCarWheel ColorPicker.CurrentColor 0 0 1", "call GarageManager ZZZ_BuyColorWheel",
            "set GarageManager.colorPickerForCarNeon ColorPicker.CurrentColor 0 1 0", "call GarageManager ZZZ_BuyColorNeon");
        // Wheel and neon together cost 300, for 800 in all: 1,500,000 - 800 = 1,499,200.
        Assert.Equal(1500000 - 800, Play.State.money);
        Assert.Equal("1,499,200", Play.Text("GarageManager.totalMoneyTextUI"));

        // A reload repaints all three parts from the saved colours.
        Play.Do("scene Garage", "wait 0.1");
        car = Play.Get<ColorPickerOnCarNEW>("GarageCar0");
        Assert.Equal(Color.red, car.bodyMaterial.color);
        Assert.Equal(new Color(0, 0, 1), car.wheelMaterial.color);
        Assert.Equal(Color.green, car.neonMaterial.color);

        // With only 50, the neon purchase opens the cash shop and takes nothing.
        Play.State.money = 50;
        Play.Do("call GarageManager ZZZ_FindActiveCar", "call GarageManager ZZZ_SetPickersOnActiveCar", "call GarageManager ZZZ_BuyColorNeon");
        Assert.True(Play.Shown("GarageManager.ShopPanel") && Play.Shown("GarageManager.CashWindow"));
        Assert.Equal(50, Play.State.money);
    }

    [Fact]
    public void SettingsHighlightSaveAndComeBack()
    {
        Play.Garage();
        Play.Do("call SettingsGarage SetMobileController 1", "call SettingsGarage SetGraphicsQuality 0",
            "call SettingsGarage SetAutomaticTransmission 1", "call SettingsGarage SetUnits 0",
            "set SettingsGarage.volumeSlider Slider.value 0.3", "call SettingsGarage VolumeController");
        // Controls option 1 is the steering wheel; quality 0 turns off particles and skidmarks;
        // transmission 1 is manual; units 0 are kilometres.
        Assert.Equal(Highlight, Play.Get<Image>("SettingsGarage.controls1").color);
        Assert.Equal(RCC_Settings.MobileController.SteeringWheel, RCC_Settings.Instance.mobileController);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.True(RCC_Settings.Instance.dontUseAnyParticleEffects && RCC_Settings.Instance.dontUseSkidmarks);
        Assert.False(RCC_Settings.Instance.useAutomaticGear);
        Assert.Equal("0.00 KM", Play.Text("GarageManager.totalDistanceTravelledText"));
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { Play.State.carControls, Play.State.qualityGraphics, Play.State.transmissionType, Play.State.distanceUnits });

        Play.Do("call SettingsGarage SetMobileController 3", "call SettingsGarage SetUnits 1");
        Assert.Equal(RCC_Settings.MobileController.Joystick, RCC_Settings.Instance.mobileController);
        Assert.Equal(1, Play.State.carControls);
        Assert.Equal("0.00 MI", Play.Text("GarageManager.totalDistanceTravelledText"));

        // The volume is reset before the reload, so the 0.3 read back must come from the save.
        AudioListener.volume = 1f;
        Play.Do("scene Garage");
        Assert.Equal(0.3f, Play.Get<Slider>("SettingsGarage.volumeSlider").value);
        Assert.Equal(Highlight, Play.Get<Image>("SettingsGarage.controls1").color);
        Assert.Equal(Highlight, Play.Get<Image>("SettingsGarage.qualityLow").color);
        Assert.Equal(Highlight, Play.Get<Image>("SettingsGarage.manualGear").color);
        Assert.Equal(Highlight, Play.Get<Image>("SettingsGarage.mphButton").color);
    }

    [Fact]
    public void AchievementsOpenByTierAndPayOnce()
    {
        Play.Garage();
        // Before the totals are set, the first money-bag reward text is empty.
        Assert.Equal("", Play.Text("AchievementsManager.RewardTextMB[0]"));
        Play.Do("scene Level");
        Play.State.bigMoneyCollectedTotal = 1;
        Play.State.speedTrapsCompletedTotal = 3;
        Play.State.distanceTravelled = 60000f;
        Play.Do("scene Garage");
        // One bag opens only the first MB tier, three speed traps open all six ST tiers, and 60000
        // distance opens the first two TD tiers.
        Assert.Equal(new[] { false, true, true, true, true, true }, Locks("MB"));
        Assert.Equal(new[] { false, false, false, false, false, false }, Locks("ST"));
        Assert.Equal(new[] { false, false, true, true, true, true }, Locks("TD"));
        Assert.Equal("Reward: 1000", Play.Text("AchievementsManager.RewardTextMB[0]"));

        Play.Do("call AchievementsManager GetRewardMoneyBagAchieve 0");
        Assert.Equal(1000, Play.State.money);
        Assert.Equal("1,000", Play.Text("GarageManager.totalMoneyTextUI"));
        Assert.Equal("Reward Claimed", Play.Text("AchievementsManager.RewardTextMB[0]"));
        Assert.Equal(Color.green, Play.Get<Text>("AchievementsManager.TextSmallMB[0]").color);
        Assert.True(Play.Shown("AchievementsManager.MBCheckmarks[0]"));
        // A second claim is refused with a log line and pays nothing.
        Assert.Contains("Reward already CLAIMED", Play.Do("call AchievementsManager GetRewardMoneyBagAchieve 0"));
        Assert.Equal(1000, Play.State.money);

        Play.Do("call AchievementsManager GetRewardSpeedTrapAchieve 5", "call AchievementsManager GetRewardTotalDriveAchieve 1");
        // ST tier 5 pays 60000 and TD tier 1 pays 5000: 1000 + 60000 + 5000 = 66000.
        Assert.Equal(1000 + 60000 + 5000, Play.State.money);
        Play.Do("call AchievementsManager ShowAchievementPanel");
        Assert.True(Play.Shown("AchievementsManager.achievementsPanel"));
        // Opening the panel hides the exclamation mark.
        Assert.False(Play.Shown("AchievementsManager.exclamationMark"));

        // Claims survive the reload; the open but unclaimed TD tier 0 gets no checkmark.
        Play.Do("scene Garage");
        Assert.Equal("Reward Claimed", Play.Text("AchievementsManager.RewardTextST[5]"));
        Assert.True(Play.Shown("AchievementsManager.TDCheckmarks[1]"));
        Assert.False(Play.Shown("AchievementsManager.TDCheckmarks[0]"));
    }

    /// <summary>
    /// One entry per tier, true where that tier's lock image is shown.
    /// </summary>
    internal static bool[] Locks(string group) => Enumerable.Range(0, 6).Select(i => Play.Shown("AchievementsManager." + group + "Locks[" + i + "]")).ToArray();

    [Fact]
    public void ShopTabsBannerAndRewardedVideos()
    {
        Play.Garage();
        Assert.True(Advertisements.Instance.bannerShown);
        Assert.True(Play.Get<Button>("AdManager.rewardedVideoButtonForGold").interactable);
        Play.Do("call GarageManager ShowShopGold");
        Assert.Equal(new Color32(255, 162, 0, 255), Play.Get<Image>("GarageManager.goldButtonIMG").color);
        Assert.Equal(new Color32(120, 120, 120, 255), Play.Get<Image>("GarageManager.cashButtonIMG").color);
        Play.Do("call ShopButtonColorChange OnClickCash");
        Assert.Equal(new Color32(0, 255, 0, 255), Play.Get<Image>("GarageManager.cashButtonIMG").color);
        Assert.Equal(new Color32(120, 120, 120, 255), Play.Get<Image>("GarageManager.goldButtonIMG").color);

        // One cash video pays 5000 and one gold video pays 10.
        Play.Do("call AdManager ShowRewardedVideoForCash", "call AdManager ShowRewardedVideoForGold");
        Assert.Equal(5000, Play.State.money);
        Assert.Equal("5,000", Play.Text("GarageManager.totalMoneyTextUI"));
        Assert.Equal("10", Play.Text("GarageManager.totalGoldTextUI"));
        Assert.True(Play.Shown("TopNotificationBarManager.TopRewardNotification") && Play.Shown("TopNotificationBarManager.RewardGoldIcon_2"));
        Assert.Equal("Received for watching video ad: ", Play.Text("TopNotificationBarManager.ReceivedForWatchingText"));
        Assert.Contains("Interstitial shown", Play.Do("call AdManager ShowInterstitial"));

        // After a plain Boot and a direct load of the Garage, no banner shows, the video button is
        // disabled and nothing is paid.
        Play.Boot();
        Play.Do("scene Garage", "call AdManager ShowRewardedVideoForCash");
        Assert.False(Advertisements.Instance.bannerShown);
        Assert.False(Play.Get<Button>("AdManager.rewardedVideoButtonForCash").interactable);
        Assert.Equal(0, Play.State.money);
    }

    [Fact]
    public void StoreShowsPricesAnswersUnpaidAndCreditsOnlyAPaidPurchase()
    {
        Play.Garage();
        // The shop labels come from the prices the stub store was given.
        Assert.Equal(new[] { "$0.99", "$2.99", "$4.99", "$9.99", "$19.99" }, Enumerable.Range(1, 5).Select(i => Play.Text("IAPManager.cashText_" + i)));
        Assert.Equal(new[] { "$0.99", "$2.99", "$4.99", "$9.99" }, Enumerable.Range(1, 4).Select(i => Play.Text("IAPManager.goldText_" + i)));
        Assert.Equal("$1.99", Play.Text("IAPManager.noAdsText"));
        // The stub store declines payment unless Store.takesPayment is set.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'cash200000', PurchaseFailureReason: PaymentDeclined", Play.Do("buy cash200000"));
        // Calling the credit methods directly grants neither money nor no-ads; only a paid store
        // purchase does.
        Play.Do("call SaveManager IAPBoughtCash 200000", "call SaveManager IAPBoughtNoAds", "call IAPManager ProcessPurchase x");
        Assert.Equal(0, Play.State.money);
        Assert.True(Advertisements.Instance.bannerShown);
        Assert.Contains("Not supported on this platform", Play.Do("call IAPManager RestorePurchases"));

        var iap = Play.Get<IAPManager>("IAPManager");
        Assert.Contains("Unrecognized product: 'mystery'", Play.Capture(() => iap.ProcessPurchase(new PurchaseEventArgs(new Product("mystery")))));
        // takesPayment is static and shared by every test, so it is cleared in finally even if a
        // step throws.
        Store.takesPayment = true;
        try { Play.Do("buy cash900000", "buy gold200"); }
        finally { Store.takesPayment = false; }
        Assert.Equal(900000, Play.State.money);
        Assert.Equal("900,000", Play.Text("GarageManager.totalMoneyTextUI"));
        // The gold purchase is the last notification, so it shows 200.
        Assert.Equal("200", Play.Text("TopNotificationBarManager.AmountText"));
        Assert.Equal("Received for buying IAP: ", Play.Text("TopNotificationBarManager.ReceivedForWatchingText"));

        Store.takesPayment = true;
        try { Play.Do("buy noads"); }
        finally { Store.takesPayment = false; }
        // Buying no-ads stores 3 and turns off both banner and interstitials.
        Assert.Equal(3, Play.State.userPurchasedNoAds);
        Assert.False(Advertisements.Instance.bannerShown || Advertisements.Instance.IsInterstitialAvailable());

        Play.Do("scene Garage");
        Assert.Equal("$0.99", Play.Text("IAPManager.cashText_1"));
        Play.ForgetStore();
        Play.Do("scene Level");
        Assert.Equal("$1.99", Play.Text("IAPManager.noAdsText_PlayLevel"));
    }

    [Fact]
    public void GiftsNeedInternetPayLaterAndStayClaimed()
    {
        Play.Garage();
        // Offline, the gift button is disabled and the panel stays shut.
        Play.Do("net off", "call GiftButtonShowIfInternet CheckInternetConnection");
        Assert.True(Play.Shown("GiftButtonShowIfInternet.NoInternetText"));
        Assert.False(Play.Get<Button>("GiftButtonShowIfInternet.GiftButton").interactable || Play.Shown("GiftButtonShowIfInternet.GiftPanel"));
        // Four seconds later the offline notice clears and the button is enabled again.
        Play.Do("wait 4");
        Assert.False(Play.Shown("GiftButtonShowIfInternet.NoInternetText"));
        Assert.True(Play.Get<Button>("GiftButtonShowIfInternet.GiftButton").interactable);
        Play.Do("net on", "call GiftButtonShowIfInternet CheckInternetConnection");
        Assert.True(Play.Shown("GiftButtonShowIfInternet.GiftPanel"));

        // Rewards land at 2 seconds: nothing is paid at 1.9, and both currencies arrive at 2.0.
        Play.Do("call GiftButton OnClickWait_YoutubeButton", "call GiftButton OnClickWait_YoutubeButton", "call GiftButton OnClickWait_FacebookButton", "wait 1.9");
        Assert.Equal(0, Play.State.gold);
        Play.Do("wait 0.1");
        Assert.Equal(10, Play.State.gold);
        Assert.Equal(2000, Play.State.money);
        Assert.Equal("2,000", Play.Text("GarageManager.totalMoneyTextUI"));
        Assert.True(Play.Shown("GiftButton.youtubeButtonPressed"));
        Assert.Equal("You have already claimed your reward", Play.Text("GiftButton.textSmallFB"));
        Assert.Equal("Received for subscribing to us: ", Play.Text("TopNotificationBarManager.ReceivedForWatchingText"));

        // Claimed gifts stay claimed after a reload, and the Facebook button is hidden.
        Play.Do("scene Garage");
        Assert.Equal("You have already claimed your reward", Play.Text("GiftButton.textSmallYT"));
        Assert.False(Play.Shown("GiftButton.facebookButton"));
        Assert.True(Play.Shown("GiftButton.googleButton"));
    }

    [Fact]
    public void DailyRewardsOpensTheTaggedCanvas()
    {
        Play.Garage();
        Play.Do("call ButtonDailyRewards ShowDailyRewardsCanvas");
        Assert.True(Play.Shown("DailyRewards.canvas"));
    }

    [Fact]
    public void TopNotificationHidesAfterDelayAndTransition()
    {
        Play.Garage();
        // The notification is still up at 3.9 seconds with money icon 1, and gone by 4.0.
        Play.Do("call TopNotificationBarManager ShowTopNotificationForMoney GIFT 2000", "wait 3.9");
        Assert.Equal("2,000", Play.Text("TopNotificationBarManager.AmountText"));
        Assert.True(Play.Shown("TopNotificationBarManager.RewardMoneyIcon_1") && Play.Shown("TopNotificationBarManager.TopRewardNotification"));
        Assert.Contains("sprite TopNotificationBarManager.icon[1]" + System.Environment.NewLine, Play.Do("show TopNotificationBarManager.ActionIcon"));
        Play.Do("wait 0.1");
        Assert.False(Play.Shown("TopNotificationBarManager.TopRewardNotification"));
    }
}

public class GarageMenuTests
{
    [Fact]
    public void GarageCameraEasesToViewPointLookingAtCar()
    {
        Play.Garage();
        Transform camera = Camera.main.transform;
        float before = Vector3.Distance(camera.position, Play.Object("ViewSide").transform.position);
        // The camera must end more than 1 unit nearer the view point than it began.
        Play.Do("call MainCamera SwitchTarget 1");
        Play.Do("wait 1");
        Assert.True(Vector3.Distance(camera.position, Play.Object("ViewSide").transform.position) < before - 1f);
        // The camera's forward axis must match the unit direction to the car at the origin within
        // 0.001.
        Vector3 forward = camera.rotation * new Vector3(0, 0, 1), toCar = Vector3.zero - camera.position;
        Assert.True(Vector3.Distance(forward, toCar * (1f / toCar.magnitude)) < 0.001f);
    }

    [Fact]
    public void OrbitCameraAutoRotatesDragsPinchesWithinLimits()
    {
        Play.Garage();
        var orbit = Play.Get<CameraMove>("OrbitCamera");
        Vector3 start = orbit.transform.position;
        Play.Do("wait 1");
        Assert.NotEqual(start, orbit.transform.position);
        // Auto-rotation moves the camera but keeps its distance from the origin.
        Assert.Equal(start.magnitude, orbit.transform.position.magnitude, 3);

        Play.Do("set OrbitCamera CameraMove.isDrag true", "wait 0.02");
        Assert.Equal(23.96f, orbit.transform.eulerAngles.x, 2);
        float yaw = orbit.transform.eulerAngles.y;
        Play.Do("touch 10 10 10 0");
        // A horizontal drag turns the yaw by about 8 degrees.
        Assert.InRange(orbit.transform.eulerAngles.y - yaw, 8f, 8.05f);
        Play.Do("touch 10 10 0 -1000");
        // A large vertical drag is held at 90 degrees of pitch.
        Assert.Equal(90f, orbit.transform.eulerAngles.x, 1);

        Play.Do("touch 0 0 0 0 100 0 20 0");
        Assert.Equal(4.6f, orbit.distance, 3);
        Play.Do("touch 0 0 0 0 300 0 1000 0", "wait 0.02");
        // A wide pinch is held at maxDistance.
        Assert.Equal(orbit.maxDistance, orbit.distance);
    }

    [Fact]
    public void SelectLevelAndLoadWithBarThenRestart()
    {
        Play.Garage();
        // An unknown scene is logged, and the Garage stays loaded.
        Assert.Contains("Scene 'Nowhere' couldn't be loaded", Play.Do("scene Nowhere"));
        Assert.Equal("Garage", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Play.Shown("GarageManager"));
        // Level 1 is chosen, so SpawnPoint1 is shown and the car is placed at (500, 0, 0).
        Play.Do("call FenviraLoadLevel SelectLevel 1", "call FenviraLoadLevel LoadSceneWithBar Level");
        Assert.True(Play.Shown("FenviraLoadLevel.LoadingPanel"));
        Play.Do("wait 0.04");
        // The bar shows 33% at 0.04 seconds, and the Level is active by 0.09.
        Assert.Equal("33%", Play.Text("FenviraLoadLevel.percentText"));
        Play.Do("wait 0.05");
        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Play.Shown("SpawnPoint1"));
        Assert.False(Play.Shown("SpawnPoint0"));
        Play.Do("wait 0.02");
        Assert.Equal(new Vector3(500, 0, 0), Play.Car.transform.position);

        GameObject level = Play.Object("FenviraLoadLevel");
        Play.Do("call FenviraLoadLevel RestartSceneWithBar", "wait 0.1");
        // == is used because a destroyed Unity object compares equal to null while the reference
        // itself is not null.
        Assert.True(level == null);
        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(Play.Shown("FenviraLoadLevel.LoadingPanel"));
    }

    [Fact]
    public void InHouseAdLoadsOncePerDayOpensStoreAndHidesOffline()
    {
        Play.Garage();
        Play.Do("wait 0.1");
        Assert.Equal(64, Play.Get<Image>("InHouseAd.ad_unit").sprite.texture.width);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.carracing", Play.Do("call InHouseAd click_ad"));
        Play.Do("call CloseAd SetFalse InHouseAd.InHouseSystem");
        Assert.False(Play.Shown("InHouseAd.InHouseSystem"));
        // Closing the ad stores today's day of the year, which keeps it hidden for the rest of
        // that day.
        Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("day_seen"));
        Play.Do("scene Garage", "wait 0.1");
        Assert.False(Play.Shown("InHouseAd.InHouseSystem"));
        Assert.Null(Play.Get<Image>("InHouseAd.ad_unit").sprite);

        Play.Boot();
        Play.Do("net off", "scene Garage", "wait 0.1");
        // Offline, the ad never shows.
        Assert.False(Play.Shown("InHouseAd.InHouseSystem"));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Play.Garage();
        // The third call opens the address it is given.
        string log = Play.Do("call RateUsMoreGamesLink RateUsLink", "call RateUsMoreGamesLink MoreGamesLink", "call RateUsMoreGamesLink OpenURL https://example.com");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", log);
        Assert.Contains("OpenURL: https://example.com", log);
    }

    [Fact]
    public void MenuTransitionShowsAtOnceAndHidesAfterTheOutAnimation()
    {
        Play.Garage();
        Play.Do("call MenuTransitionsManager TransitionIn GarageManager.ShopPanel");
        Assert.True(Play.Shown("GarageManager.ShopPanel"));
        // The panel is still shown at 0.38 seconds and hidden by 0.42, after the out animation.
        Play.Do("call MenuTransitionsManager TransitionOut GarageManager.ShopPanel", "wait 0.38");
        Assert.True(Play.Shown("GarageManager.ShopPanel"));
        Play.Do("wait 0.04");
        Assert.False(Play.Shown("GarageManager.ShopPanel"));
    }

    [Fact]
    public void DebugKeysAddMoneyAndGoldAndWipePrefs()
    {
        Play.Garage();
        Play.Do("key M", "key G");
        Assert.Equal("1,500,000", Play.Text("GarageManager.totalMoneyTextUI"));
        Assert.Equal("1,000", Play.Text("GarageManager.totalGoldTextUI"));
        Assert.True(PlayerPrefs.HasKey("save"));
        Play.Do("key D");
        // Key D removes the save and the ad consent key.
        Assert.False(PlayerPrefs.HasKey("save") || PlayerPrefs.HasKey("AdsUserConsent"));
    }

    [Fact]
    public void ScreenIs720pFullScreenWithA16By9Camera()
    {
        Play.Boot();
        Assert.EndsWith("Screen: 1280x720, full screen True, time scale 1" + System.Environment.NewLine, Play.Do("show"));
        // 1280 / 720 = 16 / 9, checked to five decimals.
        Assert.Equal(16f / 9f, Camera.main.aspect, 5);
    }
}
