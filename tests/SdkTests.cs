/*
 * Checks the SDK layer under the game: startup initialization, the ad switch and rates from the
 * location callback, routing of inserts, splashes and banners between two providers, and pay,
 * analytics, share, authorize, tools, config files and local push. Plugin callbacks are simulated
 * with "send" lines and readiness with "answer" lines, and each plugin call is recorded as a
 * string in Calls. Cb appends the bool results of callback-taking APIs to got in order, so a run
 * of successes and failures can be compared at once. Tests that set static rates on AdLocation
 * clear them at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BelviNia.EvviTec.Ads;
using BelviNia.EvviTec.Analyze;
using BelviNia.EvviTec.Tools;
using BelviNia.EvviTec.UmShare;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
    /// <summary>
    /// Filled by Cb in call order. xUnit builds a new instance per test, so each test starts with
    /// an empty list.
    /// </summary>
    List<bool> got = new List<bool>();

    void Cb(bool b)
    {
        got.Add(b);
    }

    static int N(string call)
    {
        return Calls.Count(c => c == call);
    }

    [Fact]
    public void StartLogsReadableSdkDataAndAFailingServiceSparesTheOthers()
    {
        // Resets again so this test can rebuild the scene itself, with the share plugin
        // unavailable and console output captured.
        Engine.Reset();
        AndroidJavaObject.Unavailable.Add("com.umeng.share.Main");
        TextWriter o = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        // The console is restored in finally, so a failing build does not leave output redirected
        // for later tests.
        try { Scene.Build(); } finally { Console.SetOut(o); }

        Assert.Contains("### 友盟账号: YOUR_UMENG_APPKEY", w.ToString());
        Assert.Contains("### 广点通 appId: YOUR_GDT_APP_ID", w.ToString());
        // The share init error is logged, yet the ad and pay plugins still receive their init
        // calls.
        Assert.Contains("分享初始化错误", w.ToString());
        Assert.Contains("com.xiaomi.ad.Main.init(YOUR_XIAOMI_APP_ID)", Calls);
        Assert.Contains("com.xiaomi.pay.Main.init(YOUR_XIAOMI_APP_ID, YOUR_XIAOMI_APP_KEY)", Calls);
    }

    [Fact]
    public void SwitchOnInitsGdtOnceSetsRatesOnAnyLocaleAndShowsCrossPromotionOnceAnInsertIsReady()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The German culture writes decimals with a comma. The test expects 0.3 and 0.5 to be read
        // correctly under it all the same.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The value line sets miniAdsValue and the extra line sets per-type rates, where the entry
        // with a string rate ends in copyString(8888). Then "on" opens the switch.
        Do("send TJSDK OnADLocCallBack value:0.3",
            "send TJSDK OnADLocCallBack extra:[{\"adType\":\"banner\",\"adRate\":0.5},{\"adType\":\"aliRed\",\"adRate\":\"8888\"}]",
            "send TJSDK OnADLocCallBack on", "wait 1");
        // Restored before any assertion, so a failure cannot leave the culture changed.
        CultureInfo.CurrentCulture = culture;

        Assert.Equal(AdLocation.AdLocState.Open, TJSDK.Instance.GetAdLocState());
        Assert.Equal(0.3f, AdLocation.miniAdsValue);
        Assert.Equal(0.5f, AdLocation.banner.Value);
        Assert.Contains("com.tjutil.Tools.copyString(8888)", Calls);
        // Each init runs once after the switch opens, and the awake service starts with 10.
        Assert.Equal(1, N("com.gdt.dynamic.Main.init(YOUR_GDT_APP_ID)"));
        Assert.Equal(1, N("com.gdt.dynamic.Main.initSplash(YOUR_GDT_APP_ID, YOUR_GDT_SPLASH_ID)"));
        Assert.Equal(1, N("com.tjutil.Awake.startAwake(10)"));
        Assert.Contains("com.tjminiad.Main.init(YOUR_TJMAIN_APP_ID)", Calls);
        Assert.Contains("com.dtsea.Main.init(YOUR_DTSEA_APP_KEY)", Calls);
        // The cross-promotion object waits for an insert to be ready; with one ready, it shows two
        // seconds later.
        Assert.False(Shown("GameManager/adObj"));

        Do("answer com.gdt.dynamic.Main isInsertReady true", "wait 2");

        Assert.True(Shown("GameManager/adObj"));
        AdLocation.banner = null;
    }

    /// <summary>
    /// Both off and an error answer leave the state Close. The provider is never constructed, so it
    /// reports no insert ready even when answered true.
    /// </summary>
    [Theory]
    [InlineData("off")]
    [InlineData("error")]
    public void SwitchOffOrErrorKeepsGdtShut(string answer)
    {
        Do("send TJSDK OnADLocCallBack " + answer, "answer com.gdt.dynamic.Main isInsertReady true", "wait 1");

        Assert.Equal(AdLocation.AdLocState.Close, TJSDK.Instance.GetAdLocState());
        Assert.DoesNotContain("new com.gdt.dynamic.Main()", Calls);
        Assert.False(TJSDK.Instance.IsInsertReady());
    }

    [Fact]
    public void InsertsStepRoundWithoutRatesAndFollowTheRates()
    {
        // With no insert rate, ShowInsert queries both providers and alternates between them:
        // passes one and two differ, and one and three match.
        AdLocation.inters = null;
        Do("send TJSDK OnADLocCallBack on", "answer com.gdt.dynamic.Main isInsertReady true", "answer com.xiaomi.ad.Main isInsertReady true");
        List<string> shown = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            // Cleared each pass so Last() is that pass's show call.
            Calls.Clear();
            TJSDK.Instance.ShowInsert();
            Assert.Contains("com.gdt.dynamic.Main.isInsertReady()", Calls);
            Assert.Contains("com.xiaomi.ad.Main.isInsertReady()", Calls);
            shown.Add(Calls.Last());
        }
        Assert.NotEqual(shown[0], shown[1]);
        Assert.Equal(shown[0], shown[2]);

        // Rate 1 and rate 0 each pin the insert to one provider, the one named in the asserted
        // call.
        AdLocation.inters = new ADTypeValue { Value = 1 };
        TJSDK.Instance.ShowInsert();
        Assert.Equal("com.xiaomi.ad.Main.showInsert()", Calls.Last());
        AdLocation.inters.Value = 0;
        TJSDK.Instance.ShowInsert();
        Assert.Equal("com.gdt.dynamic.Main.showInsert()", Calls.Last());
        AdLocation.inters = null;
    }

    [Fact]
    public void EventsGoToTheProviderLastShownSplashIncludedAndANewBannerClosesTheOld()
    {
        AdLocation.banner = null;
        Do("send TJSDK OnADLocCallBack on", "answer com.xiaomi.ad.Main isInsertReady true");

        TJSDK.Instance.ShowInsert(Cb);
        // Each closed callback reaches the provider that last showed that ad type, and both report
        // true.
        Do("send TJSDK OnADCallBack Insert|onADClosed");
        TJSDK.Instance.ShowSplash(Cb);
        Do("send TJSDK OnADCallBack Splash|onADClosed");
        Assert.Equal(new[] { true, true }, got);

        TJSDK.Instance.ShowBanner();
        Assert.Equal("com.gdt.dynamic.Main.showBanner()", Calls.Last());
        Do("answer com.xiaomi.ad.Main isBannerReady true");
        // Once the second provider has a banner ready, the next ShowBanner closes the banner
        // already shown before showing the new one.
        TJSDK.Instance.ShowBanner();
        Assert.Contains("com.gdt.dynamic.Main.closeBanner()", Calls);
        Assert.Equal("com.xiaomi.ad.Main.showBanner()", Calls.Last());
    }

    [Fact]
    public void RewardWithoutSplashFallsBackToAnInsertFromTheResults()
    {
        // The free-gold reward first tries a splash. On onNoAD it falls back to a ready insert,
        // and closing that insert still opens the reward popup.
        Do("send TJSDK OnADLocCallBack on", "tap Home Play 0", "wait 12", "tap Finish FreeGold",
            "answer com.xiaomi.ad.Main isInsertReady true", "send TJSDK OnADCallBack Splash|onNoAD|none",
            "send TJSDK OnADCallBack Insert|onADClosed");

        Assert.True(Shown("Reward"));
        Assert.Contains("com.xiaomi.ad.Main.showInsert()", Calls);
    }

    [Fact]
    public void AwakeOnShowsTheGdtAwakeAdAndAPurchaseSetsItsTimeTo999()
    {
        // "on|30" sends one event and one awake ad; the "off|5" line after it adds neither.
        Do("send TJSDK OnADLocCallBack on", "send TJSDK OnAwakeResult on|30", "send TJSDK OnAwakeResult off|5");

        Assert.Equal(1, N("com.tjanalyze.Main.events(Game_Awaken, null)"));
        Assert.Equal(1, N("com.gdt.dynamic.Main.showAwake()"));

        // BillingPays answers paid, so the 6 purchase grants 1000 gold, sets the awake time to
        // 999, removes ads and records a bonus in GA.Calls.
        ShopCtrl._bo_buy = true;
        AndroidJavaObject.BillingPays = true;
        Do("tap Home Shop", "tap Shop BuyGold 6");

        Assert.Equal(1000, GameManager.Gold);
        Assert.Contains("com.tjutil.Awake.setTime(999)", Calls);
        Assert.Contains("com.gdt.dynamic.Main.removeAd()", Calls);
        Assert.Contains("GA.Bonus(金币6元, 1000, 1, Source3)", Umeng.GA.Calls);
    }

    [Fact]
    public void PayCallsBackItsAnswerAndTheBackKeyExitsThroughPay()
    {
        ShopCtrl._bo_buy = true;
        // Billing still unpaid: pay is called with price 6, but no gold is granted.
        Do("tap Home Shop", "tap Shop BuyGold 6");
        Assert.Contains("com.xiaomi.pay.Main.pay(6, 金币购买1000, 1000)", Calls);
        Assert.Equal(0, GameManager.Gold);

        TJSDK.Instance.PayAndroid("1", "n", "d", Cb);
        AndroidJavaObject.BillingPays = true;
        TJSDK.Instance.PayAndroid("1", "n", "d", Cb);
        // The same PayAndroid call answers false unpaid and true once billing pays.
        Assert.Equal(new[] { false, true }, got);

        Do("key Escape");
        Assert.Contains("com.xiaomi.pay.Main.exit()", Calls);
    }

    [Fact]
    public void AnalyticsReachThePluginAndUmengLevelsArePrinted()
    {
        // Forty seconds fails level 1, which is recorded both in GA.Calls and as a match_fail
        // event.
        Do("tap Home Match", "tap Match Play", "wait 40");
        Assert.Contains("GA.FailLevel(level1)", Umeng.GA.Calls);
        Assert.Contains("com.tjanalyze.Main.events(match_fail, null)", Calls);

        TJSDK.Instance.AnalyzeEvent("e", new Dictionary<string, string> { { "k", "v" } });
        TJSDK.Instance.AnalyzeEventBegin("b");
        TJAnalyze a = new TJAnalyze();
        a.Init(new string[] { "c", "u", null, "r" });
        a.Pay("6", "gold", "1");
        a.Economy("ball", "1", "100");
        a.Quest("q1", "done", "match");
        UnityEngine.Object.Destroy(TJSDK.Instance.gameObject);

        // A dictionary parameter is recorded as JSON, and a null Init entry as the text null.
        foreach (string c in new[] { "events(e, {\"k\":\"v\"})", "eventsBegin(b)", "init(c, u, null, r)", "payEvent(6, gold, 1)",
            "economy(ball, 1, 100)", "quest(q1, done, match)", "quitGame()" })
        {
            Assert.Contains("com.tjanalyze.Main." + c, Calls);
        }
    }

    [Fact]
    public void ShareAndAuthorizeReachThePluginAndTheirResultsTheCallbacks()
    {
        Do("tap Home Play 0", "wait 12", "tap Finish Share");
        Assert.Contains(Calls, c => c.StartsWith("com.umeng.share.Main.share(疯狂投篮, "));

        TJSDK.Instance.Share("t", "c", "p", "u", Cb);
        // success gives true; cancel and fail give false, so got reads true, false, false.
        Do("send TJSDK OnShareResult success");
        UMShareAndroid s = new UMShareAndroid();
        s.Init(new[] { "1", "2", "3", "4", "5", "6", "7" });
        s.Share("t", "c", "p", "u", false, Cb);
        s.OnShareResult("cancel");
        s.Share(Platform.QQ, "t", "c", "p", "u", Cb);
        s.OnShareResult("fail");
        s.SetShare(Platform.SINA, "t", "c", "p", "u");
        Assert.Equal(new[] { true, false, false }, got);
        Assert.Contains("com.umeng.share.Main.shareSame(t, c, p, u, False)", Calls);
        Assert.Contains("com.umeng.share.Main.shareTo(QQ, t, c, p, u)", Calls);
        Assert.Contains("com.umeng.share.Main.setShare(SINA, t, c, p, u)", Calls);

        List<string> auth = new List<string>();
        // The QQ result carries code 200 and uid 7, which join to "QQ2007". The WEIXIN result has
        // no JSON part, so the dictionary is null, which gives "WEIXIN200True".
        TJSDK.Instance.AuthorizePlatform(Platform.QQ, (p, code, d) => auth.Add(p + code + d["uid"]));
        Do("send TJUmengShare OnAuthorizeResult QQ|200|{\"uid\":\"7\"}");
        TJSDK.Instance.DeleteAuthorizePlatform(Platform.WEIXIN, (p, code, d) => auth.Add(p + code + (d == null)));
        Do("send TJUmengShare OnAuthorizeResult WEIXIN|200", "answer com.umeng.share.Auth isAuthorized true");
        Assert.Equal(new[] { "QQ2007", "WEIXIN200True" }, auth);
        Assert.Contains("com.umeng.share.Auth.deleteAuthorize(WEIXIN)", Calls);
        Assert.True(TJSDK.Instance.IsAuthorized(Platform.QQ));
    }

    [Fact]
    public void RateOpensTheStoreAndItsStateMovesOnAfter600RealSecondsOrAtTheNextLaunch()
    {
        Do("tap Home Play 0", "wait 12", "tap Finish/rateBtn");
        Assert.Contains("com.tjutil.Tools.openUrl(market://details?id=com.example.basketball)", Calls);
        Assert.Equal(1, PlayerPrefs.GetInt("RateState"));

        // At timeScale 0 the 600 s still pass, so they are counted in real time: 599 s leaves the
        // state at 1, and 601 s moves it to 2.
        Time.timeScale = 0;
        Do("wait 599");
        Assert.Equal(1, PlayerPrefs.GetInt("RateState"));
        Do("wait 2");
        Assert.Equal(2, PlayerPrefs.GetInt("RateState"));

        // A relaunch with RateState 1 saved moves it to 2 at startup.
        Engine.Reset();
        PlayerPrefs.SetInt("RateState", 1);
        Scene.Build();
        Assert.Equal(2, PlayerPrefs.GetInt("RateState"));
    }

    [Fact]
    public void ToolsReachThePluginOrQuitThroughUnityWithoutIt()
    {
        TJTools t = new TJTools();
        // The answer line sets what the plugin returns for getLanguage.
        Do("answer com.tjutil.Tools getLanguage 2");
        Assert.Equal("2", t.GetLanguage());
        t.OpenApp("p");
        t.OpenApp("p", "a");
        t.CopyString("c");
        t.OpenUrl("u");
        t.ShowToast("m");
        t.QuitGame();
        foreach (string c in new[] { "openApp(p)", "openApp(p, a)", "copyString(c)", "openUrl(u)", "showToast(m)", "quitGame()" })
        {
            Assert.Contains("com.tjutil.Tools." + c, Calls);
        }
        // With the plugin present, QuitGame goes to the plugin and not to Unity; only with the
        // tools plugin unavailable does Application.HasQuit become true.
        Assert.False(Application.HasQuit);

        AndroidJavaObject.Unavailable.Add("com.tjutil.Tools");
        new TJTools().QuitGame();
        Assert.True(Application.HasQuit);
    }

    [Fact]
    public void ConfigWritesAndReadsTrimmedTextAndSkipsEmptyInput()
    {
        // A new folder per run, so the file-list check sees only files from this test.
        string d = Path.Combine(Path.GetTempPath(), "cfg-" + Guid.NewGuid());
        Directory.CreateDirectory(d);
        string p = Path.Combine(d, "a.json");

        // The second write replaces "old", and the read returns the text trimmed.
        ConfigUtil.WriteConfig(p, "old");
        ConfigUtil.WriteConfig(p, "  {\"a\":1} ");
        Assert.Equal("{\"a\":1}", ConfigUtil.ReadConfig(p));
        // A missing file reads as null.
        Assert.Null(ConfigUtil.ReadConfig(Path.Combine(d, "none")));
        // Empty content and an empty path both write nothing, so the folder ends up holding only
        // a.json.
        ConfigUtil.WriteConfig(Path.Combine(d, "b"), "");
        ConfigUtil.WriteConfig("", "x");
        Assert.Equal(new[] { p }, Directory.GetFiles(d));
        Directory.Delete(d, true);
    }

    [Fact]
    public void LocalPushRegistersAndCancels()
    {
        // The delay of 60 and the message go to register; removing sends cancel.
        TJSDK.Instance.AddLocalNotification(60, "回来玩");
        TJSDK.Instance.RemoveLocalNotification();

        Assert.Contains("com.tjutil.LocalPush.register(60, 回来玩)", Calls);
        Assert.Contains("com.tjutil.LocalPush.cancel()", Calls);
    }
}
