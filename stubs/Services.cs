// Stand-ins for the services the game calls: ads (AdsUtility), analytics (CustomAnalytics) and the
// billing plugin (PELDERIXInAppPurchases, also known as GSSInAppPurchases). None reaches a server;
// each prints one line for what a player would see. Billing answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stores
{
    public enum BigBannerPosition { Left, Right }
}

public interface RewardedVideoListenrer
{
    void RewardedVideoComplete();
}

public static class AdsUtility
{
    public static void showBanner() { Show("a banner shows"); }
    public static void hideBanner() { Engine.Output("ad: the banner hides"); }
    public static void showBigBanner(Stores.BigBannerPosition position) { Show("a big banner shows on the " + position.ToString().ToLower()); }
    public static void hideBigBanner() { Engine.Output("ad: the big banner hides"); }
    public static void showAd() { Show("an interstitial shows"); }
    public static void showExitAd() { Show("the exit interstitial shows"); }
    public static void openRateApp() { Engine.Output("store: the game's rating page opens"); }
    public static void sendFeedbackEmail(string address) { Engine.Output("mail: a feedback mail to " + address + " opens"); }

    /// <summary>The player watches the video to its end, then the listener is told.</summary>
    public static void showRewardedVideo(RewardedVideoListenrer listener)
    {
        Engine.Output("ad: a rewarded video plays to its end");
        listener.RewardedVideoComplete();
    }

    /// <summary>Kept in PlayerPrefs "RemoveAds"; after it no ad shows.</summary>
    public static void removeAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        Engine.Output("ad: ads removed");
    }

    public static bool areAdsRemoved()
    {
        return PlayerPrefs.GetInt("RemoveAds", 0) == 1;
    }

    static void Show(string what)
    {
        if (!areAdsRemoved()) Engine.Output("ad: " + what);
    }
}

public static class CustomAnalytics
{
    public static void logDesignEvent(string name) { Engine.Output("analytics: " + name); }
    public static void logLevelStarted(string mode, string kind, string level) { Engine.Output("analytics: started " + mode + " " + kind + " " + level); }
    public static void logLevelFailed(string mode, string kind, string level) { Engine.Output("analytics: failed " + mode + " " + kind + " " + level); }
    public static void logLevelCompleted(string mode, string kind, string level) { Engine.Output("analytics: completed " + mode + " " + kind + " " + level); }
}

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string Id);
    void PurchaseFailed(string Id);
}

/// <summary>One product of the store, by its store ID.</summary>
[Serializable]
public class SKU
{
    public string ID;
}

/// <summary>
/// The billing plugin, one instance kept across scenes. No store is reached: every purchase
/// comes back unpaid and a restore restores nothing. Only a test may mark purchases paid.
/// </summary>
public class PELDERIXInAppPurchases : MonoBehaviour
{
    public static PELDERIXInAppPurchases instance;
    public List<SKU> SKUS = new List<SKU>();
    internal static bool paidByTest;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Engine.Output("billing: the store asks to pay for " + id + (paidByTest ? ": paid" : ": not paid"));
        if (paidByTest) listener.PurchaseSuccessful(id);
        else listener.PurchaseFailed(id);
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        Engine.Output("billing: no purchase to restore");
    }
}

/// <summary>The same billing plugin under its other name.</summary>
public class GSSInAppPurchases : PELDERIXInAppPurchases
{
}
