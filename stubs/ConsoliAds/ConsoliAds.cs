// Stand-in for the ad and analytics SDK that the mission scene calls. It shows no ad and sends
// nothing: each call writes one line, and the store address comes from its settings, which the
// host sets.
using System;

public static class ConsoliGSSUtills
{
    public static void logScreen(string screen)
    {
        Console.WriteLine("[ads] screen: " + screen);
    }

    public static void log(string message)
    {
        Console.WriteLine("[ads] log: " + message);
    }

    public static void showAd(int slot)
    {
        Console.WriteLine("[ads] ad slot " + slot + " asked for (no ad shown)");
    }
}

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    /// <summary>
    /// The settings' store page address.
    /// </summary>
    public string rateUsURL = "";

    public string RateUsURL()
    {
        return rateUsURL;
    }
}
