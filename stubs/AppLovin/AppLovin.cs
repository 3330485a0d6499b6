// Stand-in for the AppLovin Unity plugin, as on a device that reaches no ad network: it shows nothing and logs each
// call by name. PreloadInterstitial leaves one interstitial loaded, which ShowInterstitial uses up.
using UnityEngine;

public static class AppLovin
{
    static bool preloaded;

    public static void SetSdkKey(string sdkKey) { Debug.Log("AppLovin.SetSdkKey"); }
    public static void InitializeSdk() { Debug.Log("AppLovin.InitializeSdk"); }
    public static bool HasPreloadedInterstitial() { Debug.Log("AppLovin.HasPreloadedInterstitial"); return preloaded; }
    public static void PreloadInterstitial() { Debug.Log("AppLovin.PreloadInterstitial"); preloaded = true; }
    public static void ShowInterstitial() { Debug.Log("AppLovin.ShowInterstitial"); preloaded = false; }
}
