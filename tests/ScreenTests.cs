/*
 * Checks the results screen, reward popups, shop, background chooser, tutorial and GM panel
 * through host commands, reading UI text, colors and recorded plugin calls. Round() plays one
 * arcade round to the results, and most tests start from there. Gift cooldowns are read back from
 * the results label as a TimeSpan. Ad rewards are completed by sending the splash-closed callback.
 * Purchases grant only once AndroidJavaObject.BillingPays is set, so shop tests tap once unpaid
 * and again after setting it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// Twelve seconds ends an arcade round from a zero score with the finish screen up. adSwitch
	/// false skips turning the ad switch on.
	/// </summary>
	static void Round(bool adSwitch = true)
	{
		if (adSwitch)
		{
			Do("send TJSDK OnADLocCallBack on");
		}
		Do("tap Home Play 0", "wait 12");
	}

	/// <summary>
	/// Parses the cooldown label as a TimeSpan, for example 00:04:59 gives 299. It only works while
	/// the label shows a time, not the ready text.
	/// </summary>
	static int Cooldown()
	{
		return (int)TimeSpan.Parse(Text("Finish/T_FreeGift")).TotalSeconds;
	}

	/// <summary>
	/// A white graphic is how these tests tell an enabled button from a greyed one.
	/// </summary>
	static bool White(string path)
	{
		return GameObject.Find(path).GetComponent<Graphic>().color == Color.white;
	}

	/// <summary>
	/// Looks only at calls recorded after index from, so calls made earlier in the test don't
	/// count.
	/// </summary>
	static bool Called(int from, string end)
	{
		return Calls.Skip(from).Any(c => c.EndsWith(end));
	}

	[Fact]
	public void ResultsGiftClaimCountsDownAndRewardDoublesThroughAnAd()
	{
		Round();
		Assert.True(White("Finish/Btn_Gift"));
		Do("tap Finish FreeGift");

		// The first gift pays a random 120 to 129 gold, shows that amount, and starts a 300 s
		// cooldown that greys the button.
		int gold = GameManager.Gold;
		Assert.InRange(gold, 120, 129);
		Assert.Equal(gold.ToString(), Text("Reward/ShowNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftNum"));
		int left = Cooldown();
		Assert.InRange(left, 299, 300);
		Assert.False(White("Finish/Btn_Gift"));

		// A tap during the cooldown pays nothing, and by then the label has moved on by one
		// second.
		Do("wait 1.5", "tap Finish FreeGift");
		Assert.Equal(left - 1, Cooldown());
		Assert.Equal(gold, GameManager.Gold);
		Assert.Equal(1, PlayerPrefs.GetInt("GiftNum"));

		Assert.True(Shown("Reward/Btn_Double"));
		// Double waits for the rewarded ad to close, then doubles both the gold and the shown
		// amount and hides itself.
		Do("tap Reward Double", "send TJSDK OnADCallBack Splash|onADClosed");
		Assert.Equal(2 * gold, GameManager.Gold);
		Assert.Equal((2 * gold).ToString(), Text("Reward/ShowNum"));
		Assert.False(Shown("Reward/Btn_Double"));
	}

	[Fact]
	public void SavedCooldownEndsAtZeroAndASameDayGiftIsSmallerWithNoDoubleWhileTheSwitchIsOff()
	{
		// Saved state: one gift taken today, 298 s ago. 300 - 298 leaves about 2 s, so the label
		// shows 1 to 2 s.
		PlayerPrefs.SetInt("GiftNum", 1);
		PlayerPrefs.SetInt("GiftTime", MyFunction.ConvertDateTimeInt(DateTime.Now) - 298);
		PlayerPrefs.SetInt("GiftDay", DateTime.Now.Day);
		Round(false);

		Assert.InRange(Cooldown(), 1, 2);
		Do("tap Finish FreeGift");
		// Still cooling down, so the tap gives nothing.
		Assert.Equal(0, GameManager.Gold);

		// After the cooldown the label switches to its ready text. A second gift on the same day
		// pays 60 to 79 and starts a 900 s cooldown.
		Do("wait 2.5");
		Assert.Equal("免费礼品", Text("Finish/T_FreeGift"));
		Do("tap Finish FreeGift");
		Assert.InRange(GameManager.Gold, 60, 79);
		Assert.InRange(Cooldown(), 899, 900);
		Assert.True(Shown("Reward"));
		// With the switch off, the reward shows no double button.
		Assert.False(Shown("Reward/Btn_Double"));
	}

	[Fact]
	public void FreeGoldOnceAVisitThroughAnAdElseTheNoAdTip()
	{
		// Free gold pays 20 to 39 once the splash closes, with no double. A second tap in the same
		// visit calls no splash.
		Round();
		Assert.True(Shown("Finish/Obj_FreeGold"));
		Do("tap Finish FreeGold", "send TJSDK OnADCallBack Splash|onADClosed");
		int gold = GameManager.Gold;
		Assert.InRange(gold, 20, 39);
		Assert.Equal(gold.ToString(), Text("Reward/ShowNum"));
		Assert.False(Shown("Reward/Btn_Double"));
		int n = Calls.Count;
		Do("tap Finish FreeGold");
		Assert.False(Called(n, "showSplash()"));

		// A restart gives a new results visit with free gold again. A no-ad callback leaves gold
		// unchanged and shows the tip, which is gone 2.5 s later.
		Do("tap Reward Close", "tap Finish Restart", "wait 12", "tap Finish FreeGold", "send TJSDK OnADCallBack Splash|onNoAD|none");
		Assert.Equal(gold, GameManager.Gold);
		Assert.True(Shown("GameManager/NoAdTip"));
		Do("wait 2.5");
		Assert.False(Shown("GameManager/NoAdTip"));
	}

	[Fact]
	public void WithAdsRemovedNoFreeGoldNoDoubleNoBanner()
	{
		// With ads removed before the round, free gold is hidden and the gift pays without a
		// double. The taps call no splash, and the restart no banner.
		GameManager.RemoveAD();
		Round();
		Assert.False(Shown("Finish/Obj_FreeGold"));
		int n = Calls.Count;
		Do("tap Finish FreeGold", "tap Finish FreeGift", "tap Finish Restart");
		Assert.InRange(GameManager.Gold, 120, 129);
		Assert.False(Shown("Reward/Btn_Double"));
		Assert.False(Called(n, "showSplash()"));
		Assert.False(Called(n, "showBanner()"));
	}

	/// <summary>
	/// Balls 1 to 21 are the ones counted. Owning 1 to 20 leaves ball 21 missing, so the offer
	/// shows; owning all 21 hides it.
	/// </summary>
	[Theory]
	[InlineData(20, true)]
	[InlineData(21, false)]
	public void BuyBallOfferWhileABallOf1To21IsMissing(int owned, bool offered)
	{
		for (int i = 1; i <= owned; i++)
		{
			PlayerPrefs.SetInt("Ball" + i, 0);
		}
		Round();
		Assert.Equal(offered, Shown("Finish/Obj_BuyBall"));
		if (offered)
		{
			Assert.Equal("赢得一只新球", Text("Finish/T_BuyBall"));
			Do("tap Finish BuyBall");
			Assert.True(Shown("BuyBall"));
			// Tapping the offer opens the buy-ball page and records its analytics event.
			Assert.Contains("com.tjanalyze.Main.events(Win_a_ball, null)", Calls);
		}
	}

	[Fact]
	public void NewRecordOnlyWhenTheRoundBeatTheRecordTakenAtItsStart()
	{
		// The record taken at round start is 0, so 5 is a new record. The restarted round starts
		// with record 5, and an equal 5 is not new.
		Do("tap Home Play 0");
		GameManager.CurrentScore = 5;
		Do("wait 12");
		Assert.True(Shown("Finish/ObjNewRecord"));
		Assert.False(Shown("Finish/ObjRecord"));
		Assert.Equal(5, GameManager.Record);

		Do("tap Finish Restart");
		GameManager.CurrentScore = 5;
		Do("wait 12");
		Assert.True(Shown("Finish/ObjRecord"));
		Assert.False(Shown("Finish/ObjNewRecord"));
	}

	[Fact]
	public void RateShareRestartAndHome()
	{
		// Deleted first, so its existence afterward proves the share wrote the screenshot.
		string img = Application.persistentDataPath + "/shareimg.jpg";
		File.Delete(img);
		Round();
		Assert.True(Shown("Finish/rateGo"));
		// Rating opens the store, sets RateState to 1 and hides the rate prompt; 601 s later the
		// state is 2.
		Do("tap Finish/rateBtn", "tap Finish Share");
		Assert.False(Shown("Finish/rateGo"));
		Assert.Contains("com.tjutil.Tools.openUrl(market://details?id=com.example.basketball)", Calls);
		Assert.Equal(1, PlayerPrefs.GetInt("RateState"));
		Assert.True(File.Exists(img));
		Assert.Contains("com.umeng.share.Main.share(疯狂投篮, 疯狂投篮，全新的玩法，超好玩，简直有毒啊!, " + img + ", http://store.example/details?id=com.example.basketball&ref=search)", Calls);
		Do("wait 601");
		Assert.Equal(2, PlayerPrefs.GetInt("RateState"));

		// Calls after this index come from the restart and home taps: restart shows the banner and
		// home closes it.
		int n = Calls.Count;
		Do("tap Finish Restart");
		Assert.True(Called(n, "showBanner()"));
		Assert.False(Shown("Finish"));
		Do("wait 12");
		// With RateState at 2, the rate prompt stays hidden on later results.
		Assert.False(Shown("Finish/rateGo"));
		Do("tap Finish Home");
		Assert.True(Shown("Home"));
		Assert.False(Shown("Game"));
		Assert.True(Called(n, "closeBanner()"));
	}

	[Fact]
	public void Reward2ShowsThePurchaseAndCloseClearsIt()
	{
		// Package 0 grants ball 38 and 300 gold, shows the package part of the popup with that
		// ball's sprite, and hides its shop button.
		AndroidJavaObject.BillingPays = true;
		Do("tap Home Shop", "tap Shop BuyPackage 0");
		Assert.True(Shown("Reward2/Reward0"));
		Assert.Same(gm.BallSp[38], GameObject.Find("Reward2/BallImg").GetComponent<Image>().sprite);
		Assert.Equal("x300", Text("Reward2/GoldText"));
		Assert.Equal(300, GameManager.Gold);
		Assert.True(PlayerPrefs.HasKey("Ball38"));
		Assert.False(Shown("Shop/BtnGift0"));

		// Close clears the package part, so a later gold purchase shows only the gold line.
		Do("tap Reward2 Close", "tap Shop BuyGold 3");
		Assert.False(Shown("Reward2/Reward0"));
		Assert.Equal("x500", Text("Reward2/GoldText"));
	}

	[Fact]
	public void ShopTabsSwitchPagesAndSendTheirEvents()
	{
		Do("tap Home Shop");
		Assert.True(Shown("Shop/freeGo"));
		Assert.Equal("解锁全部篮球皮肤+2000金币", Text("Shop/Gift2Content"));
		// Indexed by tab number. The loop visits 1, 2, 3 and then 0, so each tab switches away
		// from a different page; only tab 0 shows the free-coin link.
		string[] events = { "interface_coin", "interface_basketball", "interface_packs", "interface_background" };
		foreach (int tab in new[] { 1, 2, 3, 0 })
		{
			Do("tap Shop Tag " + tab);
			for (int p = 0; p < 4; p++)
			{
				Assert.Equal(p == tab, Shown("Shop/Page" + p));
			}
			Assert.Equal(tab == 0, Shown("Shop/freeGo"));
			Assert.Contains("com.tjanalyze.Main.events(" + events[tab] + ", null)", Calls);
		}
	}

	/// <summary>
	/// 3 buys 500 gold and keeps ads. 6 buys 1000 gold and removes ads whether the switch is on or
	/// off, but calls removeAd only when it is on.
	/// </summary>
	[Theory]
	[InlineData(3, 500, false, "on")]
	[InlineData(6, 1000, true, "on")]
	[InlineData(6, 1000, true, "off")]
	public void GoldIsGrantedOnlyWhenPaidAndAbove3YuanRemovesAdsEvenWithTheSwitchOff(int money, int gold, bool noAd, string adSwitch)
	{
		Do("send TJSDK OnADLocCallBack " + adSwitch, "tap Home Shop", "tap Shop BuyGold " + money);
		// An unpaid tap grants nothing and shows no popup.
		Assert.Equal(0, GameManager.Gold);
		Assert.False(Shown("Reward2"));

		AndroidJavaObject.BillingPays = true;
		Do("tap Shop BuyGold " + money);
		Assert.Equal(gold, GameManager.Gold);
		Assert.Equal("x" + gold, Text("Reward2/GoldText"));
		Assert.Equal(noAd, GameManager.IsNoAD());
		Assert.Equal(noAd && adSwitch == "on", Calls.Contains("com.gdt.dynamic.Main.removeAd()"));
	}

	[Fact]
	public void PaidPacksGrantAndHideTheirButtons()
	{
		Do("send TJSDK OnADLocCallBack on", "tap Home Shop", "tap Shop BuyPackage 2");
		Assert.True(Shown("Shop/BtnGift2"));
		// Before paying, package 2's text includes ad removal because the switch is on.
		Assert.Equal("解锁全部篮球皮肤+2000金币+去除广告", Text("Shop/Gift2Content"));

		AndroidJavaObject.BillingPays = true;
		// Package 2 grants 2000 gold, ball 37 and ad removal. After this, reopening the shop hides
		// all three package buttons and the free-coin link.
		Do("tap Shop BuyPackage 2", "tap Shop BuyPackage 1");
		Assert.Equal(2000, GameManager.Gold);
		Assert.Equal("x2000", Text("Reward2/GoldText"));
		Assert.True(PlayerPrefs.HasKey("Ball37"));
		Assert.True(GameManager.IsNoAD());
		Assert.Contains("com.gdt.dynamic.Main.removeAd()", Calls);
		Do("tap Shop Home", "tap Home Shop");
		for (int i = 0; i < 3; i++)
		{
			Assert.False(Shown("Shop/BtnGift" + i));
		}
		Assert.False(Shown("Shop/freeGo"));
	}

	[Fact]
	public void FreeCoinAddsTwentyUpToFiveTimes()
	{
		Do("send TJSDK OnADLocCallBack on", "tap Home Shop");
		Assert.Equal("观看视频并下载 +20金币0/5", Text("Shop/adCountText"));
		// Six watched ads against a cap of five: 5 × 20 = 100 gold, the counter stops at 5/5 and
		// the link is hidden.
		for (int i = 0; i < 6; i++)
		{
			Do("tap Shop FreeCoin", "send TJSDK OnADCallBack Splash|onADClosed");
		}
		Assert.Equal(100, GameManager.Gold);
		Assert.Equal(5, GameManager.ADTimes);
		Assert.Equal("观看视频并下载 +20金币5/5", Text("Shop/adCountText"));
		Assert.False(Shown("Shop/freeGo"));
	}

	[Fact]
	public void ShopBackgroundPageTipsALockedOneAndLeavingSelectsAnUnlockedOne()
	{
		for (int i = 1; i < 5; i++)
		{
			PlayerPrefs.SetInt("Ball" + i, 0);
		}
		// Swipe 0.5 lands on a locked background, whose tip names the unlock condition. At 0.25
		// the tip is empty, and leaving the page through another tab selects background 1 and
		// swaps the BG sprite.
		Do("tap Home Shop", "tap Shop Tag 3", "swipe Shop/UISR 0.5");
		Assert.Equal("达到职业球员等级解锁", Text("Shop/SceneTip"));
		Do("tap Shop Home", "tap Home Shop", "swipe Shop/UISR 0.25");
		Assert.Equal(0, gm.CurrentSceneID);
		Assert.Equal("", Text("Shop/SceneTip"));
		Do("tap Shop Tag 0");
		Assert.Equal(1, gm.CurrentSceneID);
		Assert.Same(gm.BGsp[1], gm.BG.sprite);
	}

	[Fact]
	public void BackgroundChooserFromHome()
	{
		// Open 11 is the background chooser. At 0.25 it shows background 1, locked with a greyed
		// button, so Choose changes nothing.
		Do("tap Home Open 11", "swipe SceneSkin/UISR 0.25");
		Assert.Equal("海滩", Text("SceneSkin/TSceneName"));
		Assert.Equal("收集5颗篮球解锁", Text("SceneSkin/TSceneTip"));
		Assert.False(White("SceneSkin/Btn_choose"));
		Do("tap SceneSkin Choose");
		Assert.Equal(0, gm.CurrentSceneID);

		// Setting Scene1 unlocks it. The first Choose selects it; the second starts the game and
		// sends its analytics event.
		PlayerPrefs.SetInt("Scene1", 0);
		Do("tap SceneSkin Choose");
		Assert.Equal(1, gm.CurrentSceneID);
		Assert.Same(gm.BGsp[1], gm.BG.sprite);
		Assert.Equal("", Text("SceneSkin/TSceneTip"));
		Assert.True(White("SceneSkin/Btn_choose"));
		Do("tap SceneSkin Choose");
		Assert.True(Shown("Game"));
		Assert.False(Shown("SceneSkin"));
		Assert.Contains("com.tjanalyze.Main.events(background_beach, null)", Calls);
	}

	[Fact]
	public void TutorialSureStartsTheGame()
	{
		// Open 12 is the tutorial. Sure may start either mode, so only the event prefix is
		// checked.
		Do("tap Home Open 12", "tap Teach Sure");
		Assert.True(Shown("Game"));
		Assert.False(Shown("Teach"));
		Assert.False(Shown("Home"));
		Assert.Contains(Calls, c => c.StartsWith("com.tjanalyze.Main.eventsBegin(mode_"));
	}

	[Fact]
	public void GmPanelShowsTheValuesAndSetsThemWithBounceClamped()
	{
		GMCtrl.Mass = 1;
		Do("tap Home Open 13");
		Assert.Equal(new[] { "35", "3.2", "13", "0.6" }, Enumerable.Range(0, 4).Select(i => GameObject.Find("GM/InputBtn" + i).GetComponent<InputField>().text));

		// Bounce input 1.7 is clamped to 1, and later -2 to 0, in both the physics material and
		// its field. The other three inputs are stored as given.
		Do("tap GM InputMass 40", "tap GM InputForceX 4.5", "tap GM InputForceY 15", "tap GM InputBounce 1.7");
		GMCtrl panel = (GMCtrl)gm.Scenes[13];
		Assert.Equal(new[] { 40f, 4.5f, 15f, 1f }, new[] { GMCtrl.Mass, GMCtrl.ForceX, GMCtrl.ForceY, panel.PM.bounciness });
		Assert.Equal("1", panel.InputBtn[3].text);
		Do("tap GM InputBounce -2");
		Assert.Equal(0f, panel.PM.bounciness);
		Assert.Equal("0", panel.InputBtn[3].text);
	}
}
