using UnityEngine;
using Xunit;

public class ExtrasTests
{
    /// <summary>
    /// The first Escape gives 0.25 and the next 0.5; P puts the scale back to 1.
    /// </summary>
    [Fact]
    public void EscapeSwitchesBetweenTheTwoTimeScalesAndPResets()
    {
        Play.Boot();
        Play.Do("scene Extras", "key Escape");
        Assert.Equal(0.25f, Time.timeScale);
        Play.Do("key Escape");
        Assert.Equal(0.5f, Time.timeScale);
        Play.Do("key P");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OldMoneyDisplayKeysAndPrefsMoney()
    {
        Play.Boot();
        Play.State.money = 5000;
        Play.Do("scene Extras");
        // The text shows $ 999 while the state holds 5000, so this display does not read
        // Play.State.money.
        Assert.Equal("$ 999", Play.Text("Money_System.totalMoneyTextUI"));
        Assert.Equal(5000, Play.State.money);
        Play.Do("key M");
        Assert.Equal(50, PlayerPrefs.GetInt("PlayerTotalMoney"));
        Assert.Equal("$ 50", Play.Text("Money_System.totalMoneyTextUI"));
        var money = Play.Get<Money_System>("Money_System");
        Assert.Equal(50, money.GetMoney());
        // From 50, SetMoney 25 and then ChangeMoney 100 give 175, so both calls add to the stored
        // amount.
        Play.Do("call Money_System SetMoney 25", "call Money_System ChangeMoney 100");
        Assert.Equal(175, PlayerPrefs.GetInt("PlayerTotalMoney"));
        Assert.Equal("$ 175", Play.Text("Money_System.totalMoneyTextUI"));
        Play.Do("key D");
        Assert.False(PlayerPrefs.HasKey("PlayerTotalMoney") || PlayerPrefs.HasKey("save"));
    }

    [Fact]
    public void ColourButtonsPaintAtOnceAndTheLoaderRestores()
    {
        Play.Boot();
        // Index 2 is stored under CarColor0, and the body turns blue before any reload.
        Play.Do("scene Extras", "call ColorPickerButtons SetColor 2");
        Assert.Equal(2, PlayerPrefs.GetInt("CarColor0"));
        Assert.Equal(new Color(0, 0, 1), Play.Get<ColorLoader>("CarBody").mat.color);
        Play.Do("scene Extras");
        Assert.Equal(new Color(0, 0, 1), Play.Get<ColorLoader>("CarBody").mat.color);
    }
}
