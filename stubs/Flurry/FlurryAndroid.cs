// Stand-in for the Flurry analytics plugin for Android (FlurryAndroid): nothing is sent; the session start with its
// key and the events the game logs, with their parameters, are written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAdsAndLogging) { Debug.Log("FlurryAndroid.onStartSession " + apiKey); }
    public static void onEndSession() { }
    public static void setContinueSessionMillis(long milliseconds) { }

    public static void logEvent(string eventName) { logEvent(eventName, null); }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        Debug.Log("FlurryAndroid.logEvent " + eventName + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
    }
}
