using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host's scenes with its own commands, as a player would, and reads what they show.</summary>
static class Play
{
    /// <summary>A fresh start in Splash, with no prefs or with the given file's.</summary>
    public static string Boot(string prefs = null)
    {
        ForgetStore();
        return Capture(() => Program.Boot(prefs));
    }

    /// <summary>As at a new run of the game: IAPManager keeps the store it opened in static fields.</summary>
    public static void ForgetStore()
    {
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(IAPManager).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    /// <summary>From Splash through the privacy policy and ad consent to the Garage.</summary>
    public static string Garage(string prefs = null) =>
        Boot(prefs) + Do("wait 3", "call Splash AcceptButtonPressed", "call Splash YesButtonPressed", "wait 0.1");

    /// <summary>The Garage, then the Level, as the game always goes.</summary>
    public static string Level() => Garage() + Do("scene Level", "wait 0.02");

    /// <summary>Runs host commands; returns what they printed, the scripts' log included.</summary>
    public static string Do(params string[] lines) => Capture(() => { foreach (string line in lines) Commands.Run(line); });

    /// <summary>What a direct call printed.</summary>
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Object(string name) => Commands.Find(name);
    public static T Get<T>(string name) => Object(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static bool Shown(string name) => Object(name).activeInHierarchy;
    public static bool CanvasOn(string name) => Get<Canvas>(name).enabled;
    public static SaveState State => SaveManager.Instance.state;
    public static RCC_CarControllerV3 Car => RCC_SceneManager.Instance.activePlayerVehicle;
}
