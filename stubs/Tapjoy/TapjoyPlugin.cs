// Stand-in for the Tapjoy Unity plugin (TapjoyPlugin, TapjoyViewType), as on a device that reaches no ad network:
// it shows nothing and logs each call by name; RequestTapjoyConnect answers
// connectCallFailed, GetTapPoints getTapPointsFailed and ShowOffers showOffersFailed, each on a later frame from
// the TapjoyPlugin component the game added (no component, no answer). The balance stays 0. Earned points arrive
// only through a test's own call, TapjoyPlugin.EarnTapPointsForTest.
#pragma warning disable CS0067 // events the stand-in never raises, as with no ad network
using System;
using System.Collections;
using UnityEngine;

public enum TapjoyViewType { OFFERWALL, DAILY_REWARD, VIDEO }

public class TapjoyPlugin : MonoBehaviour
{
    public static event Action connectCallSucceeded, connectCallFailed;
    public static event Action<int> getTapPointsSucceeded;
    public static event Action getTapPointsFailed;
    public static event Action awardTapPointsSucceeded, awardTapPointsFailed;
    public static event Action<int> tapPointsEarned;
    public static event Action videoAdStarted, videoAdFailed, videoAdCompleted;
    public static event Action<TapjoyViewType> viewOpened, viewClosed;
    public static event Action showOffersFailed;

    public static void RequestTapjoyConnect(string appID, string secretKey) { answer("RequestTapjoyConnect", () => connectCallFailed); }
    public static void GetTapPoints() { answer("GetTapPoints", () => getTapPointsFailed); }
    public static void ShowOffers() { answer("ShowOffers", () => showOffersFailed); }
    public static int QueryTapPoints() { Debug.Log("TapjoyPlugin.QueryTapPoints"); return 0; }
    public static void ShowDefaultEarnedCurrencyAlert() { Debug.Log("TapjoyPlugin.ShowDefaultEarnedCurrencyAlert"); }

    /// <summary>For tests only: the ad network reports points the player earned.</summary>
    internal static void EarnTapPointsForTest(int points) { if (tapPointsEarned != null) tapPointsEarned(points); }

    static void answer(string call, Func<Action> handler)
    {
        Debug.Log("TapjoyPlugin." + call);
        TapjoyPlugin plugin = FindObjectOfType<TapjoyPlugin>();
        if (plugin != null) plugin.StartCoroutine(next(handler));
    }

    static IEnumerator next(Func<Action> handler)
    {
        yield return null;
        Action a = handler();
        if (a != null) a();
    }
}
