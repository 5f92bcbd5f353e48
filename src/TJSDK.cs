using System;
using System.Collections.Generic;
using UnityEngine;
using BelviNia.EvviTec.Ads;
using BelviNia.EvviTec.Tools;
using BelviNia.Rate;
using BelviNia.TJIOS;

/// <summary>
/// The SDK object the game and the plugins talk to (GameObject "TJSDK"). It opens the protected
/// members of TJSDKBase that callers reach through TJSDKBase.Instance, and receives the plugin
/// messages that TJSDKBase does not.
/// </summary>
public class TJSDK : TJSDKBase
{
	public new void AnalyzeEvent(string event_name, Dictionary<string, string> dict = null) { base.AnalyzeEvent(event_name, dict); }
	public new void AnalyzeEventBegin(string event_name) { base.AnalyzeEventBegin(event_name); }
	public new void AnalyzeEventEnd(string event_name) { base.AnalyzeEventEnd(event_name); }
	public new void ShowBanner(Action<bool> act = null, CallBackInfo cb = null) { base.ShowBanner(act, cb); }
	public new void CloseBanner() { base.CloseBanner(); }
	public new void ShowInsert(Action<bool> act = null, CallBackInfo cb = null) { base.ShowInsert(act, cb); }
	public new bool IsInsertReady() { return base.IsInsertReady(); }
	public new void ShowIncent(Action<bool> act = null, CallBackInfo cb = null) { base.ShowIncent(act, cb); }
	public new bool IsIncentReady() { return base.IsIncentReady(); }
	public new AdLocation.AdLocState GetAdLocState() { return base.GetAdLocState(); }
	public new void PayAndroid(string moneyAmount, string productName, string productDesc, Action<bool> payCallBack) { base.PayAndroid(moneyAmount, productName, productDesc, payCallBack); }
	public new void Share(string title, string content, string imagePath, string url, Action<bool> shareCallBack = null, Action closeCallBack = null) { base.Share(title, content, imagePath, url, shareCallBack, closeCallBack); }
	public new void RemoveAd() { base.RemoveAd(); }
	public new void ShowAwake(Action<bool> act = null) { base.ShowAwake(act); }

	/// <summary>
	/// 评价游戏：打开渠道商店里本游戏的页面
	/// </summary>
	public void RateGame(RateApp.Channel channel)
	{
		TJLog("评价游戏：" + channel);
		switch (channel)
		{
			case RateApp.Channel.xiaomi:
				TJTools.Instance.OpenUrl("market://details?id=com.example.basketball");
				break;
		}
	}

	public void SetAwakeTime(int time)
	{
		if (awakeHint != null)
		{
			awakeHint.SetTime(time);
		}
	}

	//唤醒提示回调 "on|秒" / "off|秒"
	public void OnAwakeResult(string result)
	{
		awakeHint.OnAwakeResult(result);
	}

	//支付回调 "success" / "fail"
	public void OnPayResult(string result)
	{
		pay.OnPayResult(result);
	}

	//分享回调 "success" / "fail" / "cancel"
	public void OnShareResult(string result)
	{
		share.OnShareResult(result);
	}

	//安卓返回键
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			QuitGame();
		}
	}
}
