// Stand-ins for the ad, analytics and play-services plug-ins (Unity Ads, Firebase Analytics and the
// game's own wrappers around AdMob, AppLovin and Google Play Games). Nothing is shown or sent: each
// call prints one line. They act as test ads do: always ready, shown at once, a rewarded video
// watched to the end; no interstitial is ever loaded.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => Debug.Log("Ads: Advertisement.Show");
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ads: Advertisement.Show " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, float parameterValue) =>
            Debug.Log("Analytics: " + name + " " + parameterName + "=" + parameterValue);
    }
}

/// <summary>Base of the stand-ins that live across scenes; each call prints one line.</summary>
public abstract class PluginStandIn : MonoBehaviour
{
    protected void Say(string call) => Debug.Log(GetType().Name + ": " + call);
}

public class AdsManager : PluginStandIn
{
    public static AdsManager instance;
    void Awake() { instance = this; DontDestroyOnLoad(gameObject); }
    public void Show_Banner() => Say("Show_Banner");
    public void ShowBanner() => Say("ShowBanner");
    public void Show_Banner2() => Say("Show_Banner2");
    public void destroy_banner() => Say("destroy_banner");
    public void destroy_banner2() => Say("destroy_banner2");
    public void RequestInterstitial() => Say("RequestInterstitial");
    public void ShowInterstitial() => Say("ShowInterstitial");
}

public class InterstitialAdTest : PluginStandIn
{
    public static InterstitialAdTest Instance;
    public bool isLoaded;
    void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }
    public void ShowInterstitial() => Say("ShowInterstitial");
}

public class RewardedVideoAdTest : PluginStandIn
{
    public static RewardedVideoAdTest Instance;
    void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }
    public void ShowRewardedVideo()
    {
        Say("ShowRewardedVideo");
        OpporunityScript.Instance.OfferButtonEffect();
    }
}

public class AplovinAd : PluginStandIn
{
    public static AplovinAd instance;
    void Awake() { instance = this; DontDestroyOnLoad(gameObject); }
    public void TriggerSpecfic() => Say("TriggerSpecfic");
}

public class AnalyticsManager : PluginStandIn
{
    public static AnalyticsManager instance;
    void Awake() { instance = this; DontDestroyOnLoad(gameObject); }
    public void SendAnalyticsHit(string screen) => Say("SendAnalyticsHit " + screen);
}

public static class playServiceScript
{
    public static void UnlockAchievement(string id) => Debug.Log("playServiceScript: UnlockAchievement " + id);
}
