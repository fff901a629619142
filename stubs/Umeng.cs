// Stand-in for the Umeng analytics SDK, not the SDK itself: nothing leaves the machine; every event
// sent is recorded in order (and printed with logging on), and online parameters are what a test set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Umeng;

public static class Analytics
{
    static bool logEnabled;
    public static Dictionary<string, string> OnlineParams = new Dictionary<string, string>(); // host/test: the service's online parameters
    public static List<string> Sent = new List<string>(); // host/test: one line per call that sends, in order

    internal static void Send(string line)
    {
        Sent.Add(line);
        if (logEnabled)
            Console.WriteLine(line);
    }

    public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Send("Start " + appKey + " " + channelId);

    public static void SetLogEnabled(bool value) => logEnabled = value;

    public static void UpdateOnlineConfig()
    {
    }

    public static string GetConfigParamForKey(string key)
    {
        string value;
        return key != null && OnlineParams.TryGetValue(key, out value) ? value : null;
    }

    public static void Event(string eventId) => Send("Event " + eventId);

    public static void Event(string eventId, string label) => Send("Event " + eventId + " " + label);
}

public static class GA
{
    static string Invariant(double d) => d.ToString(CultureInfo.InvariantCulture);

    public static void StartLevel(string level) => Analytics.Send("StartLevel " + level);
    public static void FinishLevel(string level) => Analytics.Send("FinishLevel " + level);
    public static void FailLevel(string level) => Analytics.Send("FailLevel " + level);
    public static void Use(string item, int amount, double price) => Analytics.Send("Use " + item + " " + amount + " " + Invariant(price));
    public static void Buy(string item, int amount, double price) => Analytics.Send("Buy " + item + " " + amount + " " + Invariant(price));
}
