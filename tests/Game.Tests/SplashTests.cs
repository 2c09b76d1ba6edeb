/*
 * Checks the Splash scene: the privacy panel appears at 3 s on a first start, and accepting it and
 * then answering consent loads the Garage with a progress bar. A prefs file saved by one run makes
 * the next boot skip the panel. A save written as XML comes back at the next Boot and can be
 * reset. Each temp prefs path is deleted first, so it starts with no file, and deleted again at
 * the end.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests
{
    [Fact]
    public void PrivacyWindowThenConsentThenGarageLoadsWithBar()
    {
        Play.Boot();
        Play.Do("wait 2.9");
        Assert.False(Play.Shown("Splash.GDPRPanel"));
        Play.Do("wait 0.1");
        Assert.True(Play.Shown("Splash.GDPRPanel") && Play.Shown("Splash.WindowGDPR"));

        Play.Do("call Splash AcceptButtonPressed");
        // Accepting sets userAcceptedPrivacyPolicy to 3 and swaps the privacy window for the
        // consent window.
        Assert.Equal(3, Play.State.userAcceptedPrivacyPolicy);
        Assert.True(Play.Shown("Splash.WindowUserConsentAds"));
        Assert.False(Play.Shown("Splash.WindowGDPR"));

        // Declining consent still loads: at 0.04 s the bar is at 0.3 / 0.9, shown as "33%", and
        // the Garage is active 0.05 s later.
        Play.Do("call Splash NoButtonPressed", "wait 0.04");
        Assert.Equal("33%", Play.Text("Splash.percentText"));
        Assert.Equal(0.3f / 0.9f, Play.Get<UnityEngine.UI.Slider>("Splash.loadingBar").value, 3);
        Play.Do("wait 0.05");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        // The refusal is stored as 0, and ads are initialized all the same.
        Assert.Equal(0, PlayerPrefs.GetInt("AdsUserConsent"));
        Assert.True(Advertisements.Instance.initialized);
    }

    [Fact]
    public void LaterStartGoesStraightToLoading()
    {
        // The path of a newly made temp file, with the file deleted, so the first boot finds no
        // prefs.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        Play.Garage(prefs);
        Play.Boot(prefs);
        Play.Do("wait 3");
        Assert.False(Play.Shown("Splash.GDPRPanel"));
        Play.Do("wait 0.1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.True(Advertisements.Instance.initialized);
        File.Delete(prefs);
    }

    [Fact]
    public void CloseAppQuitsAndOpenUrlOpens()
    {
        Play.Boot();
        Assert.Contains("OpenURL: https://example.com/privacy", Play.Do("call Splash OpenURL https://example.com/privacy"));
        // The test expects Run to return false for the quit call.
        Assert.False(Commands.Run("call Splash CloseAppButtonPressed"));
    }

    [Fact]
    public void SaveIsWrittenAsXmlAndComesBackAtTheNextRun()
    {
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        Play.Garage(prefs);
        Play.Do("key M", "call GarageManager NextVehicle", "call GarageManager NextVehicle", "call GarageManager BuyCarWithMoney",
            "call SettingsGarage SetUnits 0");
        Assert.StartsWith("<?xml", PlayerPrefs.GetString("save"));

        Play.Boot(prefs);
        // After these steps the test expects money of 1500000 less the 40000 car price, car[2] at
        // 3, and units at 0.
        Assert.Equal(1500000 - 40000, Play.State.money);
        Assert.Equal(3, Play.State.car[2]);
        Assert.Equal(0, Play.State.distanceUnits);

        // ResetSave removes the save key; the next preference write saves again, with money back
        // at 0.
        Play.Do("call SaveManager ResetSave");
        Assert.False(PlayerPrefs.HasKey("save"));
        Play.Do("call SaveManager PlayerPreferenceDistanceUnits 1");
        Assert.Contains("<money>0</money>", PlayerPrefs.GetString("save"));
        File.Delete(prefs);
    }
}
