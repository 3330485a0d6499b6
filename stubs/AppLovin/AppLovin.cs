// Stand-in for the AppLovin Unity plugin, as on a device that reaches no ad network: it shows nothing, never has an
// interstitial loaded, and records each call by name (AppLovin.calls).
using System.Collections.Generic;

public static class AppLovin
{
    /// <summary>The plugin's methods the game called, by name, in order.</summary>
    public static readonly List<string> calls = new List<string>();

    public static void SetSdkKey(string sdkKey) { calls.Add("SetSdkKey"); }
    public static void InitializeSdk() { calls.Add("InitializeSdk"); }
    public static bool HasPreloadedInterstitial() { calls.Add("HasPreloadedInterstitial"); return false; }
    public static void PreloadInterstitial() { calls.Add("PreloadInterstitial"); }
    public static void ShowInterstitial() { calls.Add("ShowInterstitial"); }
}
