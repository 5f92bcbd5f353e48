// Stand-in for the AppLovin ad plugin's static AppLovin class. Each call is printed and recorded;
// no ad is ever loaded unless a test sets RewardedLoaded or InterstitialLoaded.
using System;
using System.Collections.Generic;

public static class AppLovin
{
    // Stand-in only: every call, as "<Method>(<args>)".
    public static List<string> Calls = new List<string>();

    // Stand-in only: what the readiness checks report.
    public static bool RewardedLoaded, InterstitialLoaded;

    public static void SetSdkKey(string key) { Record("SetSdkKey(" + key + ")"); }
    public static void InitializeSdk() { Record("InitializeSdk()"); }
    public static void SetUnityAdListener(string gameObjectName) { Record("SetUnityAdListener(" + gameObjectName + ")"); }
    public static void ShowRewardedInterstitial() { Record("ShowRewardedInterstitial()"); }
    public static void ShowInterstitial() { Record("ShowInterstitial()"); }
    public static void LoadRewardedInterstitial() { Record("LoadRewardedInterstitial()"); }
    public static void PreloadInterstitial() { Record("PreloadInterstitial()"); }

    public static bool IsIncentInterstitialReady()
    {
        Record("IsIncentInterstitialReady()");
        return RewardedLoaded;
    }

    public static bool HasPreloadedInterstitial()
    {
        Record("HasPreloadedInterstitial()");
        return InterstitialLoaded;
    }

    private static void Record(string text)
    {
        Console.WriteLine("AppLovin: " + text);
        Calls.Add(text);
    }
}
