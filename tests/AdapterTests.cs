/*
 * Each ad adapter is driven directly, as a library. The tests check that Init passes its keys to
 * the plugin, that a show reaches the plugin, and that the callback strings fed back decide each
 * show's result, including each adapter's fallback when its first ad has none. Plugin calls are
 * checked through the recorded Calls list, or through AppLovin.Calls for the AppLovin adapter.
 * Results are checked through the sequence that Cb collects. Do runs scripted steps, which either
 * send a callback message to TJSDK or set what a plugin answers to a readiness query.
 */
using System.Collections.Generic;
using System.Linq;
using BelviNia.EvviTec.Ads;
using Xunit;

/// <summary>
/// The ad adapters as a library: Init reaches the plugin with its keys, a show reaches it, and the
/// plugin's events give the show's callback its result, with each adapter's fallback.
/// </summary>
public class AdapterTests : GameTest
{
    /// <summary>
    /// Holds every result given to Cb, in order, so each test compares the whole sequence: a
    /// callback that fires twice, or never, changes its length.
    /// </summary>
    List<bool> got = new List<bool>();

    void Cb(bool b)
    {
        got.Add(b);
    }

    [Fact]
    public void GdtAdsDoesNothingBeforeTheSwitchThenInitsOnceAndFallsBackToAnInsert()
    {
        GdtAds g = new GdtAds();
        g.Init("A", "AB", "AI", "AS");
        g.ShowIncent(Cb);
        Assert.False(g.IsInsertReady());
        // Before the switch message, neither the init nor the show reached the plugin.
        Assert.DoesNotContain("new com.gdt.dynamic.Main()", Calls);

        Do("send TJSDK OnADLocCallBack on", "answer com.gdt.dynamic.Main isInsertReady true");
        g.ShowIncent(Cb);
        // After the switch, a second show leads to exactly one init with the first key, plus the
        // insert init with the insert key.
        Assert.Equal(1, Calls.Count(c => c == "com.gdt.dynamic.Main.init(A)"));
        Assert.Contains("com.gdt.dynamic.Main.initInsert(A, AI)", Calls);
        Assert.Equal("com.gdt.dynamic.Main.showSplash()", Calls.Last());

        // The splash's onNoAD adds no result by itself; only the insert closing afterwards adds
        // true, so got holds one entry.
        g.OnADCallBack("Splash|onNoAD|none");
        Do("send TJSDK OnADCallBack Insert|onADClosed");
        Assert.Equal(new[] { true }, got);
    }

    [Fact]
    public void XiaomiAdsRewardsOnSplashCloseAndFailsWithoutSplashOrInsert()
    {
        XiaomiAds x = new XiaomiAds();
        x.Init("X", "XB", "XI", "XS");
        Assert.Contains("com.xiaomi.ad.Main.initBanner(XB, 0, 0)", Calls);
        Assert.Contains("com.xiaomi.ad.Main.initSplash(XS)", Calls);

        x.ShowIncent(Cb);
        Assert.Equal("com.xiaomi.ad.Main.showSplash()", Calls.Last());
        // A closed splash counts as a success and a splash with no ad as a failure, giving true
        // then false.
        x.OnADCallBack("Splash|onADClosed");
        x.ShowIncent(Cb);
        x.OnADCallBack("Splash|onNoAD");
        Assert.Equal(new[] { true, false }, got);
    }

    [Fact]
    public void AliGameAdsRewardsOnCompleteAndASplashFallsBackToTheRewardedAd()
    {
        AliGameAds a = new AliGameAds();
        a.Init("L", "LB", "LI", "LR", "LS");
        Assert.Contains("com.aligame.Main.initIncent(L, LR)", Calls);
        Assert.Contains("com.aligame.Main.initSplash(L, LS)", Calls);

        a.ShowIncent(Cb);
        Assert.Equal("com.aligame.Main.showIncent()", Calls.Last());
        // Only one of these two incent events adds a result, since got ends with two entries and
        // the splash fallback gives the second.
        a.OnADCallBack("Incent|onADClosed");
        a.OnADCallBack("Incent|onADComplete");
        a.ShowSplash(Cb);
        // The Xiaomi plugin's splash readiness is answered first because, after AliGame's splash
        // reports no ad, the next plugin call is Xiaomi's showSplash.
        Do("answer com.xiaomi.ad.Main isSplashReady true");
        a.OnADCallBack("Splash|onNoAD|none");
        Assert.Equal("com.xiaomi.ad.Main.showSplash()", Calls.Last());
        Do("send TJSDK OnADCallBack Splash|onADClosed");
        Assert.Equal(new[] { true, true }, got);
    }

    [Fact]
    public void ApplovinAdsLoadsAgainWhenNotReadyAndEndsEachShowWhenHidden()
    {
        ApplovinAds a = new ApplovinAds();
        a.Init("K", "TJSDK");
        // The AppLovin calls are recorded apart from Calls, and their order is checked exactly.
        Assert.Equal(new[] { "SetSdkKey(K)", "InitializeSdk()", "SetUnityAdListener(TJSDK)", "LoadRewardedInterstitial()", "PreloadInterstitial()" }, AppLovin.Calls);

        // While nothing is loaded, asking for readiness also requests a new rewarded load.
        Assert.False(a.IsIncentReady());
        Assert.Equal("LoadRewardedInterstitial()", AppLovin.Calls.Last());
        AppLovin.RewardedLoaded = true;
        Assert.True(a.IsIncentReady());
        a.ShowIncent(Cb);
        Assert.Equal("ShowRewardedInterstitial()", AppLovin.Calls.Last());
        a.OnADCallBack("HIDDENREWARDED");
        a.ShowInsertVideo(Cb);
        // Hiding the interstitial ends that show with true and preloads the next one.
        a.OnADCallBack("HIDDENINTER");
        Assert.Equal("PreloadInterstitial()", AppLovin.Calls.Last());
        Assert.Equal(new[] { true, true }, got);
    }

    [Fact]
    public void BaiduAdsShowsBannerAndInsertWithTheirResults()
    {
        BaiduAds b = new BaiduAds();
        b.Init("D", "DB", "DI");
        Assert.Contains("com.baidu.dynamic.Main.initBanner(DB, 0, 0)", Calls);
        Assert.Contains("com.baidu.dynamic.Main.initInsert(DI)", Calls);

        Do("answer com.baidu.dynamic.Main isInsertReady true");
        Assert.True(b.IsInsertReady());
        b.ShowInsert(Cb);
        Assert.Equal("com.baidu.dynamic.Main.showInsert()", Calls.Last());
        // An insert with no ad gives false; a banner exposure then gives true.
        b.OnADCallBack("Insert|onNoAD|none");
        b.ShowBanner(Cb);
        b.OnADCallBack("Banner|onADExposure");
        Assert.Equal(new[] { false, true }, got);
    }

    [Fact]
    public void JinliAdsHandsARewardWithoutSplashToAnInsert()
    {
        JinliAds j = new JinliAds();
        j.Init("JB", "JI", "JS");
        Assert.Contains("com.jinli.ads.Main.initBanner(JB, 0, 0)", Calls);
        Assert.Contains("com.jinli.ads.Main.initSplash(JS)", Calls);

        j.ShowIncent(Cb);
        Assert.Equal("com.jinli.ads.Main.showSplash()", Calls.Last());
        // With no splash, the Jinli reward goes to an insert, so the insert readiness is answered
        // before onNoAD.
        Do("answer com.xiaomi.ad.Main isInsertReady true");
        j.OnADCallBack("Splash|onNoAD");
        Do("send TJSDK OnADCallBack Insert|onADClosed");
        Assert.Equal(new[] { true }, got);
    }

    [Fact]
    public void JinshanAdsNeedsBothKeysAndFailsOnlyOnAnIncompleteView()
    {
        JinshanAds k = new JinshanAds();
        k.Init("S");
        // Only the two-key Init reaches the plugin; the one-key call records no init.
        k.Init("S", "T");
        Assert.Equal(new[] { "com.jinshan.Main.init(S, T)" }, Calls.Where(c => c.StartsWith("com.jinshan.Main.init")));

        k.ShowIncent(Cb);
        Assert.Equal("com.jinshan.Main.showIncent()", Calls.Last());
        // An incent with no ad adds nothing; only an incomplete view gives false.
        k.OnADCallBack("Incent|onNoAD|none");
        k.OnADCallBack("Incent|onADIncomplete");
        Assert.Equal(new[] { false }, got);
    }
}
