// The start: a console host that plays the engine's part. It builds each scene in code, runs the frames and turns
// typed commands (see README.md) into clicks, triggers, keys and time.
// Settings: --prefs FILE (the PlayerPrefs file, by default playerprefs.json in the working folder) and
// --feed ADDRESS (the in-house ad feed, by default the small feed under feed/, read from this machine).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = Path.GetFullPath("playerprefs.json"), feed = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = Path.GetFullPath(args[i + 1]);
            else if (args[i] == "--feed") feed = args[i + 1].Contains("://") ? args[i + 1] : Path.GetFullPath(args[i + 1]);
        }
        Boot(prefs, feed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!Commands.Run(line)) break;
        }
    }

    /// <summary>A fresh start: no objects, the prefs from the file (or none), the store's prices, then the Splash scene.</summary>
    public static void Boot(string prefsFile, string feed = null)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        Scenes.Feed = feed ?? "feed/inhouse.xml";
        StandardPurchasingModule.prices = new Dictionary<string, string> {
            ["cash200000"] = "$0.99", ["cash900000"] = "$2.99", ["cash2500000"] = "$4.99", ["cash6000000"] = "$9.99",
            ["cash15000000"] = "$19.99", ["gold200"] = "$0.99", ["gold900"] = "$2.99", ["gold2500"] = "$4.99",
            ["gold6000"] = "$9.99", ["noads"] = "$1.99" };
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        Engine.Frame();
    }
}
