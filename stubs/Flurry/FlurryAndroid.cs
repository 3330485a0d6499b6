// Stand-in for the Flurry analytics plugin for Android (FlurryAndroid): nothing is sent; the session key and the
// events the game logs, with their parameters, are recorded for tests to read.
using System.Collections.Generic;

public static class FlurryAndroid
{
    /// <summary>Logged events in order: name and parameters (null when none were given).</summary>
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

    /// <summary>The API key of the open session, or null.</summary>
    public static string sessionKey;
    public static long continueSessionMillis;

    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAdsAndLogging) { sessionKey = apiKey; }
    public static void onEndSession() { sessionKey = null; }
    public static void setContinueSessionMillis(long milliseconds) { continueSessionMillis = milliseconds; }

    public static void logEvent(string eventName) { logEvent(eventName, null); }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters == null ? null : new Dictionary<string, string>(parameters)));
    }
}
