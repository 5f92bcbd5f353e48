/*
 * Unity component that starts analytics, regional switching, sharing, ads and payment on Awake,
 * then routes game requests and native callbacks to them. Init runs each setup step in its own try
 * block. A coroutine then waits for the regional state to leave UnInit before it starts the
 * services that state gates. For each ad kind, the Is*Ready methods rebuild a list of ready
 * providers, and the Show* methods pick one by a random first choice followed by weights or round
 * robin. The pick is recorded in a cur* index, which OnADCallBack uses to route native results
 * back to that provider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Reflection;
using System;
using BelviNia.Bugly;
using BelviNia.Tools;
using BelviNia.EvviTec.Analyze;
using BelviNia.EvviTec.Tools;
using BelviNia.EvviTec.Ads;
using BelviNia.EvviTec.Pay;
using BelviNia.EvviTec.UmShare;
using BelviNia.EvviTec.TJMiniAd;
using BelviNia.Data;
using BelviNia.TJIOS;

public class TJSDKBase : TJMonoLogger
{
	/// <summary>
	/// These handles stay null when their Init step is skipped or throws. The has* properties and
	/// the Analyze* guards test analyze, share and pay.
	/// </summary>
	protected TJAnalyze analyze;
	protected AnalyzeBase channelAnalyze;
	protected UMShareAndroid share;
	protected PayBase pay;
	protected AdLocation adLocation;
	protected AwakeAds awakeHint;

	/// <summary>
	/// Parsed JSON filled only by ReadConfig; its top-level keys name the components that method
	/// adds.
	/// </summary>
	public JsonData SDKConfig;

	private static TJSDK instance;
	/// <summary>
	/// Set true only by ShowTJAp, once an interstitial is ready in the Open regional state.
	/// </summary>
	public bool isInit;

	/// <summary>
	/// Providers in a fixed order: after InitAds, index 0 is GdtAds and index 1 is XiaomiAds.
	/// Splash uses index 0 directly, and the weighted picks treat index 1 as the second provider.
	/// </summary>
	protected List<AdsBase> adsList = new List<AdsBase>();
	/// <summary>
	/// Indices into adsList of the providers that report ready. Each Is*Ready call rebuilds its
	/// list when adsList has two or more entries, and the matching Show* method reads the list
	/// right after that call.
	/// </summary>
	protected List<int> bannerReadyList = new List<int>();
	protected List<int> insertReadyList = new List<int>();
    protected List<int> incentInsertReadyList = new List<int>();
    protected List<int> incentReadyList = new List<int>();

	/// <summary>
	/// adsList index of the provider last shown for each kind, or -1 before any show. OnADCallBack
	/// and the Close* methods route through these.
	/// </summary>
	protected int curBannerIndex = -1;
	protected int curInsertIndex = -1;
    protected int curIncentInsertIndex = -1;
	protected int curIncentIndex = -1;
	protected int curVideoIndex = -1;
	protected int curNativeIndex = -1;

	/// <summary>
	/// Positions within the matching ready list, not adsList indices. A value of -1 makes the next
	/// show pick a random position.
	/// </summary>
	protected int turnBannerIndex = -1;
	protected int turnInsertIndex = -1;
    protected int turnIncentInsertIndex = -1;
	protected int turnIncentIndex = -1;
	protected int turnVideoIndex = -1;
	protected int turnNativeIndex = -1;

    /// <summary>
    /// Actions waiting for the first regional-switch result. OnADLocCallBack runs them on the
    /// result that ends UnInit.
    /// </summary>
    protected List<Action> adLocCallBackList = new List<Action>();

	//是否有广告
	public bool hasAds {
		get {
			return adsList.Count > 0;
		}
	}
	//是否有分享
	public bool hasShare {
		get {
			return share != null;
		}
	}
	//是否有支付
	public bool hasPay {
		get {
			return pay != null;
		}
	}
	//是否有统计
	public bool hasAnalyze {
		get {
			return analyze != null;
		}
	}

	public string sharePath{
		get;set;
	}

	/// <summary>
	/// On first access, creates a GameObject named after TJSDK and attaches that component.
	/// DontDestroyOnLoad keeps it, and so the single instance, across scene loads.
	/// </summary>
	public static TJSDK Instance{
		get{
			if (instance == null) {
                GameObject go = new GameObject(typeof(TJSDK).Name);
				instance = go.AddComponent<TJSDK> ();
				DontDestroyOnLoad (go);
			}
			return instance;
		}
	}

	protected void Awake ()
	{
		Init ();
        // A RateState of 1 means a WaitRate countdown was still running when the app last stopped.
        // It is moved on to 2 here, the same value the finished countdown writes.
        if (PlayerPrefs.GetInt("RateState") == 1)
        {
            PlayerPrefs.SetInt("RateState", 2);
        }
	}
    public void WaitRateStart()
    {
        StartCoroutine("WaitRate");
    }
    /// <summary>
    /// Sets RateState to 1, then sets it to 2 after 600 seconds of real time, which Time.timeScale
    /// does not affect.
    /// </summary>
    IEnumerator WaitRate()
    {
        PlayerPrefs.SetInt("RateState", 1);
        yield return new WaitForSecondsRealtime(600);
        PlayerPrefs.SetInt("RateState", 2);
    }
	public void Setup ()
	{
	}

	/// <summary>
	/// Each step has its own try block, so a failure is logged and the later steps still run.
	/// InitAdLocation must come before InitAds, because InitAds checks adLocation to decide whether
	/// ad setup waits for the regional result.
	/// </summary>
	private void Init ()
	{
        try
        {
            ShowSDKData();
        }
        catch (Exception e)
        {
            TJLogError("打印数据错误:" + e.Message);
        }

        try
        {
            InitAnalyze();
        }
        catch (Exception e)
        {
            TJLogError("统计初始化错误:" + e.Message);
        }

        try
        {
            InitAdLocation();
        }
        catch (Exception e)
        {
            TJLogError("地区屏蔽初始化错误:" + e.Message);
        }

        try
        {
            InitShare();
        }
        catch (Exception e)
        {
            TJLogError("分享初始化错误:" + e.Message);
        }

        try
        {
            InitAds();
        }
        catch (Exception e)
        {
            TJLogError("广告初始化错误:" + e.Message);
        }
        
        try
        {
            InitPay();
        }
        catch (Exception e)
        {
            TJLogError("支付初始化错误:" + e.Message);
        }

        StartCoroutine(ChangeCheckAdLoc());
	}
    /// <summary>
    /// Polls every 2 seconds of scaled time until IsInsertReady is true, then sets isInit and asks
    /// GameManager to show its ad. The loop never ends if no interstitial becomes ready.
    /// </summary>
    private IEnumerator ShowTJAp()
    {
        while (!IsInsertReady())
        {
            yield return new WaitForSeconds(2f);
        }
        if (IsInsertReady())
        {
            isInit = true;
            GameManager.instance.ShowTJAP();
        }
    }
    /// <summary>
    /// Polls every 0.1 seconds while the state is UnInit. Without an AdLocation the state is UnUse,
    /// so the loop ends at once and the Open-only services below never start.
    /// </summary>
    private IEnumerator ChangeCheckAdLoc()
    {
        while (GetAdLocState() == AdLocation.AdLocState.UnInit)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (GetAdLocState() == AdLocation.AdLocState.Open)
        {
            TJMain.Instance.Init("YOUR_TJMAIN_APP_ID", null);
            StartCoroutine("ShowTJAp");
			AndroidJavaObject ajc = new AndroidJavaObject("com.dtsea.Main");
			ajc.Call("init","YOUR_DTSEA_APP_KEY");
        }
    }
	/// <summary>
	/// Adds one component per top-level config key. The type name is tried as written, then with
	/// the "BelviNia." and then the "BelviNia.TJIOS." prefix. Returns early only when the file is
	/// missing.
	/// </summary>
	private void ReadConfig(){
		String path = Application.streamingAssetsPath + "/BelviNiaConfig.json";
		string content = ConfigUtil.ReadConfig(path);
		if (content == null)
		{
			Debug.LogError("confing read error!");
			return;
		}
		SDKConfig = JsonMapper.ToObject (content);

		var keys = SDKConfig.Keys;
		foreach (var key in keys) {

			Type component = Type.GetType (key);
			if (component == null) {
				component = Type.GetType ("BelviNia." + key);
			}
			if (component == null) {
				component = Type.GetType ("BelviNia.TJIOS." + key);
			}

			Component c = this.gameObject.GetComponent (component);
			if (c == null) {
				c = this.gameObject.AddComponent (component);

			} else {
				Debug.Log (c.name);
			}
		}
		// These three are added after the loop whatever the keys were, without the
		// existing-component check used above.
		this.gameObject.AddComponent<ApplePay> ();
		this.gameObject.AddComponent<LocalPush> ();
		this.gameObject.AddComponent<TJWebView> ();
	}

    private void ShowSDKData()
    {
        //获取所有字段  
        // Lists every public field of SDKData with its readable name from
        // DataType.GetDataTypeName.
        FieldInfo[] myFieldInfo = typeof(SDKData).GetFields();
        string log = "\n#################### 以下是SDK信息 ####################\n";
        // Every field is read through GetFieldValue, so a field holding null throws here. Init
        // catches that, and the rest of the dump is skipped.
        for (int i = 0; i < myFieldInfo.Length; i++)
        {
            log += string.Format("### {0}: {1}\n", DataType.GetDataTypeName(myFieldInfo[i].Name), GetFieldValue(myFieldInfo[i].Name));
        }
        log += "#################### 以上是SDK信息 ####################\n";
        TJLog(log);
    }
	/// <summary>
	/// Reads a static field of SDKData by name (GetValue(null) needs a static field) and returns
	/// its text. It returns null when no public field has that name, and the Init* methods treat
	/// that null as "key not configured".
	/// </summary>
	private string GetFieldValue(string valueName){
		string res = null;
		if (typeof(SDKData).GetField (valueName) != null) {
			res = typeof(SDKData).GetField (valueName).GetValue (null).ToString ();
		}
        return res;
	}
	/// <summary>
	/// Checks only that the field exists, not what it holds.
	/// </summary>
	private bool HasFieldValue(string valueName){
        return typeof(SDKData).GetField(valueName) != null;
	}

    public void PayIOS(string goodID, Action<string, bool> callBack)
    {
    }
    public void RestorePay(Action<string, bool> callBack)
    {
    }

    public void AuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
    {
        MonoSingleton<TJUmengShare>.Instance.AuthorizePlatform(platform, callBack);
    }
    public void DeleteAuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
    {
        MonoSingleton<TJUmengShare>.Instance.DeleteAuthorizePlatform(platform, callBack);
    }
    public bool IsAuthorized(Platform platform)
    {
        return MonoSingleton<TJUmengShare>.Instance.IsAuthorized(platform);
    }

    //本地推送
    public void RemoveLocalNotification()
    {
        MonoSingleton<LocalPush>.Instance.CancelLocalNotification();
    }
    public void AddLocalNotification(int notifyTime, string message)
    {
        MonoSingleton<LocalPush>.Instance.RegisterLocalNotification(notifyTime, message);
    }

    //初始化分析
    private void InitAnalyze()
    {
        var umengKey = GetFieldValue("UMENG_APPKEY");
        var talkingKey = GetFieldValue("TalkingDataKey");
        var reyunKey = GetFieldValue("ReyunKey");
        // Analytics is created when at least one of the three keys exists. Absent keys go into the
        // array as null entries, after a fixed first string.
        if (umengKey != null || talkingKey != null || reyunKey != null)
        {
            analyze = new TJAnalyze();
            analyze.Init(new string[] {
                "xiaomi",
                umengKey,
                talkingKey,
                reyunKey
            });
            TJLog("初始化统计完成");
        }

        //添加崩溃日志 bugly
        Bugly bugly = new Bugly ();
        // This crash-log object is set up whether or not analytics was.
        bugly.Init("YOUR_BUGLY_APP_ID");
    }

    //初始化分享
    private void InitShare()
    {
        var umengKey = GetFieldValue("UMENG_APPKEY");
        var wxKey = GetFieldValue("WeixinKey");
        var wxSecret = GetFieldValue("WeixinSecret");

        var qqKey = GetFieldValue("QqKey");
        var qqSecret = GetFieldValue("QqSecret");

        var xlKey = GetFieldValue("SinaKey");
        var xlSecret = GetFieldValue("SinaSecret");
        // Always assigned; it is null when SDKData has no SharePath field.
        sharePath = GetFieldValue("SharePath");
        // Sharing depends only on UMENG_APPKEY. The platform keys follow as key/secret pairs and
        // may be null entries.
        if (umengKey != null)
        {
            share = new UMShareAndroid();
            share.Init(new string[]{
                umengKey,
                wxKey,
                wxSecret,
                qqKey,
                qqSecret,
                xlKey,
                xlSecret
            });
            TJLog("初始化分享完成");
        }
    }

    //初始化支付
    private void InitPay()
    {
        // Payment is always created, so hasPay is true once this succeeds, and QuitGame then exits
        // through pay.OnExitGame.
        pay = new XiaomiPay();
        pay.Init(new string[] {
            "YOUR_XIAOMI_APP_ID",
            "YOUR_XIAOMI_APP_KEY"
        });
        TJLog("小米 支付初始化完成");
    }

    //初始化广告
    private void InitAds()
    {
        // Cleared first so that a repeated call does not stack providers.
        adsList.Clear();

        var GdtAppId = GetFieldValue("GdtAppId");
        var GdtBannerKey = GetFieldValue("GdtBannerKey");
        var GdtInsertKey = GetFieldValue("GdtInsertKey");
        var GdtNativeKey = GetFieldValue("GdtNativeKey");
        var GdtIncentInsertKey = GetFieldValue("GdtIncentInsertKey");
        var GdtSplashKey = GetFieldValue("GdtSplashKey");


        var gdtAds = new GdtAds();
        // Added before any Init call, so it holds index 0 even while its setup is deferred or
        // never happens.
        adsList.Add(gdtAds);
        if (adLocation != null)
        {
            // With regional switching, setup waits for the first result that ends UnInit.
            // OnADLocCallBack reads Count on each pass, so this outer action appends the inner one
            // and the same loop runs it. The list [outer] becomes [outer, inner], and inner runs
            // at i = 1. Inner initialises only in the Open state; otherwise GdtAds stays in
            // adsList without Init.
            SetAdLocCallBack(() =>
            {
                SetAdLocCallBack(() =>
                {
                    if (GetAdLocState() == AdLocation.AdLocState.Open)
                    {
                        gdtAds.SetBannerPos(AdsBase.BannerPos.down, AdsBase.BannerWidth.wrap);
                        gdtAds.Init(new string[] {
                            GdtAppId,
                            GdtBannerKey,
                            GdtInsertKey,
                            GdtSplashKey,
                            GdtNativeKey,
                            GdtIncentInsertKey
                        });
                        TJLog("广点通 广告初始化完成");
                        try
                        {
                            // AwakeAds is built only when SDKData has AwakeTime. Its errors are
                            // logged here, so they do not stop the remaining queued actions.
                            if (HasFieldValue("AwakeTime"))
                            {
                                awakeHint = new AwakeAds();
                                awakeHint.Init(GetFieldValue("AwakeTime"));
                                TJLog("唤醒提示初始化完成");
                            }
                        }
                        catch (Exception e)
                        {
                            TJLog("唤醒初始化错误:" + e.Message);
                        }
                    }
                });
            });

        }
        else {
			// No regional switching: the provider is set up at once.
			gdtAds.SetBannerPos(AdsBase.BannerPos.down, AdsBase.BannerWidth.wrap);
			gdtAds.Init(new string[] {
				GdtAppId,
				GdtBannerKey,
				GdtInsertKey,
				GdtSplashKey,
				GdtNativeKey,
				GdtIncentInsertKey
			});
			TJLog("广点通 广告初始化完成");
            try
            {
                if (HasFieldValue("AwakeTime"))
                {
                    awakeHint = new AwakeAds();
                    awakeHint.Init(GetFieldValue("AwakeTime"));
                    TJLog("唤醒提示初始化完成");
                }
            }
            catch (Exception e)
            {
                TJLogError("唤醒初始化错误:" + e.Message);
            }
        }

        // Second provider, always set up at once, so it holds index 1.
        var xiaomiAds = new XiaomiAds();
        xiaomiAds.SetBannerPos(AdsBase.BannerPos.down, AdsBase.BannerWidth.wrap);
        xiaomiAds.Init(new string[] {
                          "YOUR_XIAOMI_APP_ID",
                          "YOUR_XIAOMI_AD_ID_1",
                          "YOUR_XIAOMI_AD_ID_2",
                          "YOUR_XIAOMI_AD_ID_3"
                      });
        TJLog("小米 广告初始化完成");

        adsList.Add(xiaomiAds);
    }

    //初始化出海
    private void InitAdLocation()
    {
        // Without TjAppKey, adLocation stays null. GetAdLocState then reports UnUse, and ads start
        // without waiting.
        if (HasFieldValue("TjAppKey"))
        {
            adLocation = new AdLocation();
            adLocation.Init(GetFieldValue("TjAppKey"));
            TJLog("地区屏蔽初始化完成");
        }
    }

	//统计
	protected void AnalyzeEvent(string event_name, Dictionary<string, string> dict = null)
	{
		// Every Analyze* method logs even when analytics is absent, then returns quietly if
		// analyze is null.
		TJLog ("统计事件:" + event_name);
		if (analyze == null)
			return;
		analyze.Events (event_name, dict);
	}
	protected void AnalyzeEventBegin(string event_name)
	{
		TJLog ("统计事件开始:" + event_name);
		if (analyze == null)
			return;
		analyze.EventsBegin (event_name);
	}
	protected void AnalyzeEventEnd(string event_name)
	{
		TJLog ("统计事件结束:" + event_name);
		if (analyze == null)
			return;
		analyze.EventsEnd (event_name);
	}

	protected void AnalyzePay(string price, string productDes, string productAmount = null)
	{
		TJLog ("支付统计");
		if (analyze == null)
			return;
		analyze.Pay (price, productDes, productAmount);
	}

	protected void AnalyzeEconomy(string itemName, string itemAmount, string itemTotalPrice)
	{
		TJLog ("游戏货币交易");
		if (analyze == null)
			return;
		analyze.Economy (itemName, itemAmount, itemTotalPrice);
	}

	protected void AnalyzeQuest(string questId, string questStatus, string questType)
	{
		TJLog ("统计玩家任务、关卡数据");
		if (analyze == null)
			return;
		analyze.Quest (questId, questStatus, questType);
	}

    protected void OnADCallBack(string result)
    {
        TJLog("广告回调:" + result);
        // With one provider every result goes to it. With two or more, the result text picks the
        // ad kind and that kind's cur* index picks the provider.
        if (adsList.Count == 1)
        {
            adsList[0].OnADCallBack(result);
        }
        else if (adsList.Count >= 2)
        {
            try
            {
                // IncentInsert is tested before the broader Incent test, and the Insert test
                // excludes it, so each result reaches one branch. Splash results share
                // curIncentIndex, which ShowSplash sets to 0. An index still at -1 throws out of
                // range, and the empty catch drops that result.
                if (result.Contains("Banner"))
                {
                    adsList[curBannerIndex].OnADCallBack(result);
                }
                else if (result.Contains("Insert") && !result.Contains("IncentInsert"))
                {
                    adsList[curInsertIndex].OnADCallBack(result);
                }
                else if (result.Contains("IncentInsert"))
                {
                    adsList[curIncentInsertIndex].OnADCallBack(result);
                }
                else if (result.Contains("Incent") || result.Contains("Splash"))
                {
                    adsList[curIncentIndex].OnADCallBack(result);
                }
                else if (result.Contains("Video"))
                {
                    adsList[curVideoIndex].OnADCallBack(result);
                }
                else if (result.Contains("Native"))
                {
                    adsList[curNativeIndex].OnADCallBack(result);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    protected void OnRecieveLog(string logStr)
    {
        // Finds the TjapAds entry by type name. When adsList has none, the index is -1 and the
        // message changes nothing; messages with neither marker are ignored too.
        int index = adsList.FindIndex(item => item.GetType().ToString() == typeof(TjapAds).ToString());
        if (logStr.Contains("initSuccess"))//初始化成功
        {
            if (index >= 0)
            {
                adsList[index].InitSuccess();
            }
        }
        else if (logStr.Contains("initFail"))//初始化失败
        {
            if (index >= 0)
            {
                adsList[index].InitFail();
            }
        }
    }

	protected bool IsBannerReady(){
        TJLog("判断 横幅 广告状态");
		if (adsList.Count == 1) {
			return adsList [0].IsBannerReady ();
		}
		else if (adsList.Count >= 2) {
			// Rebuilt on each call because ShowBanner indexes this list straight afterwards. It
			// holds adsList indices, for example [1] when only the second provider has a banner.
			bannerReadyList.Clear ();
			for (int i = 0; i < adsList.Count; i++) {
				if (adsList [i].IsBannerReady ()) {
					bannerReadyList.Add (i);
				}
			}
            return bannerReadyList.Count > 0;
		}

		return false;
	}

    protected void ShowNative(Action<bool> act = null)
    {
        TJLog("展示 原生 广告");
        // There is no break, so every GdtAds entry is shown and curNativeIndex ends on the last
        // one, which is the one CloseNative closes.
        for (int i = 0; i < adsList.Count; i++)
        {
            if (adsList[i] is GdtAds)
            {
                curNativeIndex = i;
                adsList[i].ShowNative(act);
            }
        }
    }

    protected void CloseNative()
    {
        TJLog("关闭 原生 广告");
        // Stays -1 until ShowNative finds a GdtAds entry, so closing before that does nothing.
        if (curNativeIndex >= 0)
        {
            adsList[curNativeIndex].CloseNative();
        }
    }

    protected void ShowAwake(Action<bool> act = null)
    {
        TJLog("展示 唤醒 广告");
        // Calls every GdtAds entry and, unlike ShowNative, records no index.
        for (int i = 0; i < adsList.Count; i++)
        {
            if (adsList[i] is GdtAds)
            {
                adsList[i].ShowAwake(act);
            }
        }
    }

    protected void RemoveAd()
    {
        TJLog("移除广告");
        // Stops at the first GdtAds entry.
        for (int i = 0; i < adsList.Count; i++)
        {
            if (adsList[i] is GdtAds)
            {
                adsList[i].RemoveAd();
                break;
            }
        }
    }

	protected void PayAndroid(string moneyAmount, string productName, string productDesc, Action<bool> payCallBack){
        TJLog("Android 支付金额:" + moneyAmount + ",商品名称:" + productName + ",商品描述:" + productDesc);
		// Without pay the request is only logged, and payCallBack is never invoked.
		if (pay != null) {
			pay.Pay (moneyAmount, productName, productDesc, payCallBack);
		} else {
            TJLog("支付未初始化");
		}
	}

    protected AdLocation.AdLocState GetAdLocState()
    {
        // Returns UnUse when adLocation is null. That is neither UnInit nor Open, so the waits end
        // and the Open-only work is skipped.
        if (adLocation != null)
        {
            return adLocation.GetAdLocState();
        }
        return AdLocation.AdLocState.UnUse;
    }

    protected void SetAdLocCallBack(Action act)
    {
        // Actions are appended and never removed; only OnADLocCallBack runs them.
        adLocCallBackList.Add(act);
    }

    protected void OnADLocCallBack(string result)
    {
        // The state is sampled before and after the result is applied, so queued actions run
        // only on the result that ends UnInit; a result that leaves it at UnInit runs none.
        bool checkingAdLoc = GetAdLocState() == AdLocation.AdLocState.UnInit;
        if (adLocation != null)
        {
            adLocation.OnADLocCallBack(result);
        }
        if (checkingAdLoc && GetAdLocState() != AdLocation.AdLocState.UnInit)
        {
            // Count is read on each pass, so actions added by a running action also run in this
            // pass.
            for (int i = 0; i < adLocCallBackList.Count; i++)
            {
                adLocCallBackList[i]();
            }
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    protected void QuitGame()
    {
        TJLog("准备退出游戏");
        // With payment set up, exit goes through pay.OnExitGame and TJTools is not called here.
        if (pay != null)
        {
            pay.OnExitGame();
        }
        else
        {
            TJTools.Instance.QuitGame();
        }
    }

    /// <summary>
    /// 结束游戏(退出场景/退出游戏)
    /// </summary>
    protected void OnDestroy()
    {
        // Unity calls this when the component or its GameObject is destroyed, and analytics is
        // told the game is quitting.
        TJLog("终结游戏");
        if (analyze != null)
        {
            analyze.QuitGame();
        }
    }

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <param name="imagePath">图片完整路径</param>
    /// <param name="url">链接</param>
    /// <param name="shareCallBack">分享回调</param>
    /// <param name="closeCallBack">分享界面关闭回调</param>
    protected void Share(string title, string content, string imagePath, string url, Action<bool> shareCallBack = null, Action closeCallBack = null)
	{
        // share is null when UMENG_APPKEY is absent, so callers check hasShare first.
        share.Share(title, content, imagePath, url, shareCallBack);
	}

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <param name="imagePath">图片完整路径</param>
    /// <param name="url">链接</param>
    /// <param name="isSame">是否相同</param>
    /// <param name="act">分享回调</param>
    protected void Share(string title, string content, string imagePath, string url, bool isSame, Action<bool> act = null)
    {
        share.Share(title, content, imagePath, url, isSame, act);
    }

    /// <summary>
    /// 分享(指定平台分享)
    /// </summary>
    /// <param name="platform">平台类型</param>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <param name="imagePath">图片完整路径</param>
    /// <param name="url">链接</param>
    /// <param name="act">分享回调</param>
    protected void Share(Platform platform, string title, string content, string imagePath, string url, Action<bool> act = null)
    {
        share.Share(platform, title, content, imagePath, url, act);
    }

    /// <summary>
    /// 设置面板上平台的分享内容
    /// </summary>
    /// <param name="platform">平台</param>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <param name="imagePath">图片路径</param>
    /// <param name="url">链接</param>
    protected void SetShare(Platform platform, string title, string content, string imagePath, string url)
    {
        share.SetShare(platform, title, content, imagePath, url);
    }
    //横幅
    protected void ShowBanner(Action<bool> act = null, CallBackInfo cb = null)
	{
        if (IsBannerReady())
        {
            // IsBannerReady has already confirmed that the single provider is ready.
            if (adsList.Count == 1)
            {
                adsList[0].ShowBanner(act);
            }
            if (adsList.Count >= 2)
            {
                if (turnBannerIndex == -1)
                {
                    // First show: a random position in bannerReadyList.
                    turnBannerIndex = UnityEngine.Random.Range(0, bannerReadyList.Count);
                }
                else
                {
                    // On later shows with AdLocation.banner set, a roll at or above the weight
                    // takes position 0. A roll below it takes position 1 if adsList[1] has a
                    // banner, and 0 otherwise. With a weight of 0.3, a roll of 0.7 gives 0, and a
                    // roll of 0.1 with adsList[1] ready gives 1. Without the weight, the position
                    // advances by one each time.
                    var rd = UnityEngine.Random.Range(0.0f, 1.0f);
                    if (AdLocation.banner != null)
                    {
                        if (rd >= AdLocation.banner.Value)
                        {
                            turnBannerIndex = 0;
                        }
                        else
                        {
                            if (adsList[1].IsBannerReady())
                            {
                                turnBannerIndex = 1;
                            }
                            else
                            {
                                turnBannerIndex = 0;
                            }
                        }

                    }
                    else {
                        turnBannerIndex++;
                    }
                }
                // Wraps positions past the ready list. Position 1 with a single ready provider
                // becomes 0, which still maps to that provider's adsList index.
                if (turnBannerIndex >= bannerReadyList.Count)
                {
                    turnBannerIndex = 0;
                }

                // The banner on screen is closed first when a different provider is picked.
                if (curBannerIndex != -1 && bannerReadyList[turnBannerIndex] != curBannerIndex)
                {
                    adsList[curBannerIndex].CloseBanner();
                }
                curBannerIndex = bannerReadyList[turnBannerIndex];

                adsList[curBannerIndex].ShowBanner(act);
            }
        }
        else
        {
            TJLogError("无可用横幅");
        }
	}

	protected void CloseBanner(){
        TJLog("关闭 横幅 广告");
		if (adsList.Count == 1) {
			adsList [0].CloseBanner ();
		}
		if (adsList.Count >= 2) {
			// Only the provider recorded by ShowBanner is closed; before any show, nothing is.
			if (curBannerIndex >= 0) {
				adsList [curBannerIndex].CloseBanner ();
			}
		}
	}

    //插屏
    protected bool IsInsertReady()
    {
        if (adsList.Count == 1)
        {
            return adsList[0].IsInsertReady();
        }
        else if (adsList.Count >= 2)
        {
            // Same scheme as IsBannerReady; ShowInsert reads insertReadyList right after this
            // call.
            insertReadyList.Clear();
            for (int i = 0; i < adsList.Count; i++)
            {
                if (adsList[i].IsInsertReady())
                {
                    insertReadyList.Add(i);
                }
            }
            return insertReadyList.Count > 0;
        }

        return false;
    }

    protected bool IsIncentInsertReady()
    {
        if (adsList.Count == 1)
        {
            return adsList[0].IsIncentInsertReady();
        }
        else if (adsList.Count >= 2)
        {
            // Rebuilt for ShowIncentInsert, which indexes it straight afterwards.
            incentInsertReadyList.Clear();
            for (int i = 0; i < adsList.Count; i++)
            {
                if (adsList[i].IsIncentInsertReady())
                {
                    incentInsertReadyList.Add(i);
                }
            }
            return incentInsertReadyList.Count > 0;
        }
        return false;
    }
    /// <summary>
    /// 插屏是否准备好了
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    protected bool IsInsertReady(Type type)
    {
        TJLog("判断 插屏 广告状态");
        // Matches by full type name and takes the first entry of that type.
        int index = adsList.FindIndex(item => item.GetType().ToString() == type.ToString());
        if (index >= 0)
        {
            return adsList[index].IsInsertReady();
        }
        return false;
    }

	protected void ShowInsert(Action<bool> act = null, CallBackInfo cb = null)
	{
        TJLog("展示 插屏");
		if (IsInsertReady()) {
			
            if (adsList.Count == 1)
            {
                if (adsList[0].IsInsertReady())
                {
                    adsList[0].ShowInsert(act);
                }
            }
            else if (adsList.Count >= 2)
            {
                if (turnInsertIndex == -1)
                {
                    // First show: a random position in insertReadyList.
                    turnInsertIndex = UnityEngine.Random.Range(0, insertReadyList.Count);
                }
                else
                {
                    // Weighted by AdLocation.inters: a roll below it takes slot 1 if Xiaomi is
                    // ready. Otherwise it takes slot 0, or slot 1 when only Xiaomi is ready.
                    var rd = UnityEngine.Random.Range(0.0f, 1.0f);
                    if (AdLocation.inters != null)
                    {
                        if (rd >= AdLocation.inters.Value)
                        {
                            if (adsList[0].IsInsertReady())
                            {
                                turnInsertIndex = 0;
                            }
                            else if (adsList[1].IsInsertReady())
                            {
                                turnInsertIndex = 1;
                            }
                            else
                            {
                                turnInsertIndex = 0;
                            }
                        }
                        else
                        {
                            if (adsList[1].IsInsertReady())
                            {
                                turnInsertIndex = 1;
                            }
                            else
                            {
                                turnInsertIndex = 0;
                            }
                        }

                    }
                    else
                    {
                        turnInsertIndex++;
                    }
                }
                // Wraps the position when fewer providers are ready than it assumes.
                if (turnInsertIndex >= insertReadyList.Count)
                {
                    turnInsertIndex = 0;
                }
                curInsertIndex = insertReadyList[turnInsertIndex];

                adsList[curInsertIndex].ShowInsert(act);
            }
		} else {
			TJLogError ("无可用插屏");
		}
	}

    protected void ShowIncentInsert(Action<bool> act = null, CallBackInfo cb = null)
    {
        TJLog("展示 插屏");
        if (IsIncentInsertReady())
        {

            if (adsList.Count == 1)
            {
                if (adsList[0].IsIncentInsertReady())
                {
                    adsList[0].ShowIncentInsert(act);
                }
            }
            else if (adsList.Count >= 2)
            {
                // Plain round robin with no weights. With ready list [0, 1] and position 1, the
                // next show advances to 2 and wraps to 0.
                if (turnIncentInsertIndex == -1)
                {
                    turnIncentInsertIndex = UnityEngine.Random.Range(0, incentInsertReadyList.Count);
                }
                else
                {
                    turnIncentInsertIndex++;
                    if (turnIncentInsertIndex >= incentInsertReadyList.Count)
                    {
                        turnIncentInsertIndex = 0;
                    }
                }
                curIncentInsertIndex = incentInsertReadyList[turnIncentInsertIndex];

                adsList[curIncentInsertIndex].ShowIncentInsert(act);
            }
        }
        else
        {
            TJLogError("无可用插屏");
        }
    }

    /// <summary>
    /// 展示插屏
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="act">回调</param>
    protected void ShowInsert(Type type, Action<bool> act = null, CallBackInfo cb = null)
    {
        TJLog("展示 插屏");
        if (IsInsertReady(type))
        {
            // Recorded so that OnADCallBack routes this show's Insert results to the chosen type.
            curInsertIndex = adsList.FindIndex(item => item.GetType().ToString() == type.ToString());
            adsList[curInsertIndex].ShowInsert(act);
        }
        else
        {
            TJLogError("无可用插屏");
        }
    }

	//激励
	protected bool IsIncentReady(){
        TJLog("判断 激励 视频广告状态");
		if (adsList.Count == 1) {
			return adsList [0].IsIncentReady ();
		}
		else if (adsList.Count >= 2) {
			incentReadyList.Clear ();
			for (int i = 0; i < adsList.Count; i++) {
				if (adsList [i].IsIncentReady ()) {
					incentReadyList.Add (i);
				}
			}
			return incentReadyList.Count > 0;
		}
		return false;
	}
    /// <summary>
    /// 开屏是否加载好了
    /// </summary>
    /// <returns></returns>
    public bool IsSplashReady()
    {
        // Always asks adsList[0]; an empty adsList throws, so InitAds must have run.
        return adsList[0].IsSplashReady();
    }
    /// <summary>
    /// 展示开屏
    /// </summary>
    /// <param name="act"></param>
    public void ShowSplash(Action<bool> act = null)
    {
        // Splash results reach OnADCallBack's Incent branch, which reads curIncentIndex, so the
        // index is pointed at the provider showing the splash.
        curIncentIndex = 0;
        adsList[0].ShowSplash(act);
    }
    protected void ShowIncent(Action<bool> act = null, CallBackInfo cb = null)
	{
        TJLog("展示 激励 视频");
		if (IsIncentReady()) {
            if (adsList.Count == 1)
            {
                if (adsList[0].IsIncentReady())
                {
                    adsList[0].ShowIncent(act);
                }
            }
            else if (adsList.Count >= 2)
            {
                if (turnIncentIndex == -1)
                {
                    // First show: a random position in incentReadyList.
                    turnIncentIndex = UnityEngine.Random.Range(0, incentReadyList.Count);
                }
                else
                {
                    // Same weighting as ShowInsert, but using AdLocation.splash. A roll at or
                    // above it prefers adsList[0], then adsList[1]; a roll below it prefers
                    // adsList[1].
                    var rd = UnityEngine.Random.Range(0.0f, 1.0f);
                    if (AdLocation.splash != null)
                    {
                        if (rd >= AdLocation.splash.Value)
                        {
                            if (adsList[0].IsIncentReady())
                            {
                                turnIncentIndex = 0;
                            }
                            else if (adsList[1].IsIncentReady())
                            {
                                turnIncentIndex = 1;
                            }
                            else
                            {
                                turnIncentIndex = 0;
                            }
                        }
                        else
                        {
                            if (adsList[1].IsIncentReady())
                            {
                                turnIncentIndex = 1;
                            }
                            else
                            {
                                turnIncentIndex = 0;
                            }
                        }

                    }
                    else
                    {
                        turnIncentIndex++;
                    }
                }
                // Wraps the position past the ready list, for example after the round-robin step
                // with no weight set.
                if (turnIncentIndex >= incentReadyList.Count)
                {
                    turnIncentIndex = 0;
                }
                curIncentIndex = incentReadyList[turnIncentIndex];

                adsList[curIncentIndex].ShowIncent(act);
            }
		} else {
			TJLogError ("无可用激励视频");
		}
	}

	protected void Pay(string moneyAmount, string productName, string productDesc, Action<bool> payCallBack = null, string goodID = null, Action<string, bool> callBack = null){
        // Routes to PayAndroid.
        PayAndroid(moneyAmount, productName, productDesc, payCallBack);
	}
}
