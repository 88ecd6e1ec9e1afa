// Stand-in for the publisher's SDK, under the three names the game calls. Analytics and custom
// events are logged; the cohort comes from the SAUCE_COHORT environment variable; an interstitial
// is logged as shown and its callback runs; a rewarded video is available and reported watched
// unless a test says otherwise. Billing answers unpaid: a purchase ends in the delegate's
// OnPurchaseFailure and a restore finds nothing. Premium is kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public interface IPurchaseDelegate
{
    void OnPurchaseComplete(string productId);
    void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
}

public static class VoodooSauce
{
    public static string GetPlayerCohort()
    {
        return Environment.GetEnvironmentVariable("SAUCE_COHORT");
    }

    public static void SetInterstitialAdsDisplayConditions(int delayInSeconds, int delayAfterRewardedInSeconds, int gamesBetweenAds)
    {
        Debug.Log("Interstitial conditions: " + delayInSeconds + "/" + delayAfterRewardedInSeconds + "/" + gamesBetweenAds);
    }

    public static void OnGameStarted()
    {
        Debug.Log("Analytics: game started");
    }

    public static void OnGameFinished(bool levelComplete, float score, Dictionary<string, object> data)
    {
        Debug.Log("Analytics: game finished, score " + score + ", " + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)));
    }

    public static void ShowInterstitial(Action onClosed)
    {
        Debug.Log("Interstitial shown");
        onClosed();
    }
}

public static class CyveBex
{
    private const string PremiumKey = "CyveBex.Premium";

    private static IPurchaseDelegate _purchaseDelegate;

    internal static void Reset() { _purchaseDelegate = null; }

    public static void TrackCustomEvent(string eventName, Dictionary<string, object> fields)
    {
        Debug.Log("Analytics: " + eventName + ", " + string.Join(", ", fields.Select(kv => kv.Key + "=" + kv.Value)));
    }

    public static void RegisterPurchaseDelegate(IPurchaseDelegate purchaseDelegate)
    {
        _purchaseDelegate = purchaseDelegate;
    }

    public static bool IsPremium()
    {
        return PlayerPrefs.GetInt(PremiumKey, 0) == 1;
    }

    public static void EnablePremium()
    {
        PlayerPrefs.SetInt(PremiumKey, 1);
    }

    public static void Purchase(string productId)
    {
        Debug.Log("Billing: " + productId + " not paid");
        _purchaseDelegate.OnPurchaseFailure(productId, PurchaseFailureReason.PurchasingUnavailable);
    }

    public static void RestorePurchases()
    {
        Debug.Log("Billing: no purchase to restore");
    }
}

public static class DalmevanSauce
{
    /// <summary>
    /// Set by a test to have the player skip the video.
    /// </summary>
    public static bool RewardedVideoWatched = true;

    public static bool IsRewardedVideoAvailable() { return true; }

    public static void ShowRewardedVideo(Action<bool> onFinished)
    {
        Debug.Log("Rewarded video shown");
        onFinished(RewardedVideoWatched);
    }
}
