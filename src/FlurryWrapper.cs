/*
 * Thin static layer over the Android Flurry plugin that starts and ends sessions, sets the
 * session-continue timeout and logs events with or without parameters.
 */
using System.Collections.Generic;

public class FlurryWrapper
{
  protected static string m_flurryKey;

  public static void StartSession()
  {
    // The API key depends on whether the build targets Amazon or Google Play.
    if (!AmazonChecker.isAmazon())
      m_flurryKey = "YOUR_FLURRY_API_KEY";
    else
      m_flurryKey = "YOUR_AMAZON_FLURRY_API_KEY";
    FlurryAndroid.onStartSession(m_flurryKey, false, false);
  }

  public static void EndSession()
  {
    FlurryAndroid.onEndSession();
  }

  public static void setContinueSessionMillis(long milliseconds)
  {
    FlurryAndroid.setContinueSessionMillis(milliseconds);
  }

  public static void LogEventWithParametrs(string eventName, Dictionary<string, string> parameters)
  {
    FlurryAndroid.logEvent(eventName, parameters);
  }

  public static void LogEvent(string eventName)
  {
    FlurryAndroid.logEvent(eventName);
  }
}
