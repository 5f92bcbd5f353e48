/*
 * Adapts a Java object from com.gdt.dynamic.Main for banner, interstitial, splash, native, awake
 * and rewarded-interstitial ads, and records analytics events through TJSDKBase. Init keeps the
 * keys in mKey and may hold setup back. CheckState gates the show, close, remove and readiness
 * methods, and when Init was held back it runs Init from mKey on the first allowed call. Each Show
 * method stores its Action<bool> in a field that OnADCallBack invokes once and clears. Rewarded
 * requests are served by the splash unit, and a missing splash falls back to an interstitial.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace BelviNia.EvviTec.Ads
{
    /// <summary>
    /// Adapter over com.gdt.dynamic.Main, gated by the ad-location state: nothing is shown or
    /// queried unless that state is UnUse or Open.
    /// </summary>
    public class GdtAds : AdsBase {
        static Dictionary<string,int> map = new Dictionary<string, int>() {
            {"Bottom", -1},
            {"Top", -2}
        };

        public GdtAds() {
        }

        public override void Init (params string[] key)
        {
            // Stored even when setup is blocked, so CheckState can later rerun Init with these
            // same keys.
            mKey = key;
            // Set before CheckState, which runs Init when hasInit is false, so it cannot re-enter
            // Init; cleared again when the state blocks, so a later CheckState can run Init.
            hasInit = true;
            if (!CheckState ()) {
                hasInit = false;
                return;
            }
            if (jo == null) {
                jo = new AndroidJavaObject ("com.gdt.dynamic.Main");
                jo.Call ("initLoad");
                jo.Call ("setCallBack", new object[]{ "TJSDK", "OnADCallBack" });
            }

            // key[0] goes to init and leads every unit call; key[1] is the banner, key[2] the
            // interstitial and key[3] the splash. A null or missing key[0] logs and returns with
            // hasInit still true, so CheckState will not run Init again.
            if (key.Length > 0 && key[0] != null) {
                jo.Call ("init", new object[]{ key [0] });
            } else {
                TJLogError("初始化错误");
                return;
            }
            if (key.Length > 1 && key[1] != null) {
                jo.Call ("initBanner", new object[]{key[0], key[1], (int) bannerPos , (int)bannerWidth });
            }
            if (key.Length > 2 && key[2] != null) {
                jo.Call ("initInsert", new object[]{ key[0], key[2]});
            }
            if (key.Length > 3 && key[3] != null) {
                jo.Call ("initSplash", new object[]{ key[0], key[3]});
                // IsIncentReady depends on hasSplash because rewarded requests are shown through
                // the splash unit.
                hasSplash = true;
            }
        }

        /// <summary>
        /// UnUse and Open allow ads; UnInit, Close and any other state block them. For a blocked
        /// state no Java call is made.
        /// </summary>
        bool CheckState () {
            if (TJSDKBase.Instance.GetAdLocState () == AdLocation.AdLocState.UnUse || TJSDKBase.Instance.GetAdLocState () == AdLocation.AdLocState.Open) {
                // Example: Init ran while the state was UnInit, so hasInit went back to false;
                // once the state is Open, the next ShowBanner reaches here, runs Init(mKey), and
                // then continues to showBanner.
                if (!hasInit) {
                    hasInit = true;
                    Init (mKey);
                }
                return true;
            } else if (TJSDKBase.Instance.GetAdLocState () == AdLocation.AdLocState.UnInit) {
                TJLog ("AdLoc UnInit");
                return false;
            } else if (TJSDKBase.Instance.GetAdLocState () == AdLocation.AdLocState.Close) {
                TJLog ("AdLoc Close");
                return false;
            }
            return false;
        }

        public override void ShowIncentInsert (Action<bool> ac) {
            TJLog ("展示激励插屏广告");
            // When CheckState fails, ac is neither stored nor called, as in every Show method
            // here, so no result ever reaches the caller.
            if (CheckState ()) {
                incentInsertCallBack = ac;
                jo.Call ("showIncentInsert");
            }
        }

        public override void ShowBanner (Action<bool> ac)
        {
            TJLog ("展示 Banner 广告");
            if (CheckState ()) {
                bannerCallBack = ac;
                jo.Call ("showBanner");
            }
        }

        public override void CloseBanner ()
        {
            TJLog ("关闭 Banner 广告");
            // Closing is gated too, so in a blocked state this call leaves an already shown banner
            // open.
            if (CheckState ()) {
                jo.Call ("closeBanner");
            }
        }

        public override void ShowInsert (Action<bool> ac) {
            TJLog ("展示插屏广告");
            if (CheckState ()) {
                insertCallBack = ac;
                jo.Call ("showInsert");
            }
        }

        public override void ShowIncent (Action<bool> ac) {
            TJLog ("展示激励插屏广告");
            if (CheckState ()) {
                incentCallBack = ac;
                // Rewarded requests go through the splash unit, and ShowSplash uses the same
                // incentCallBack, so the Splash events settle both; a second request before the
                // first settles replaces the earlier callback.
                jo.Call ("showSplash");
            }
        }

        public override void ShowSplash (Action<bool> ac) {
            TJLog ("展示开屏广告");
            if (CheckState ()) {
                incentCallBack = ac;
                jo.Call ("showSplash");
            }
        }

        public override void ShowNative (Action<bool> ac) {
            
            TJLog ("展示原生广告");
            if (CheckState ()) {
                nativeCallBack = ac;
                jo.Call ("showNative");
            }
        }

        public override void ShowAwake (Action<bool> ac) {
            
            TJLog ("展示唤醒广告");
            if (CheckState ()) {
                // ac is not stored, so no event reports back for awake ads.
                jo.Call ("showAwake");
            }
        }

        public override void CloseNative () {
            TJLog ("关闭原生广告");
            if (CheckState ()) {
                jo.Call ("closeNative");
            }
        }

        public override bool IsIncentInsertReady () {
            TJLog ("检测激励插频状态");
            if (!CheckState ()) {
                return false;
            }
            bool ready = jo.Call<bool>("isIncentInsertReady");
            TJLog(ready ? "激励插屏已加载" : "激励插屏没加载好");
            return ready;
        }

        public override bool IsBannerReady ()
        {
            TJLog ("检测Banner状态");
            // Reports only whether the state allows ads; the Java object is not asked, so true
            // does not mean a banner has loaded.
            bool ready = CheckState ();
            TJLog(ready ? "Banner加载好啦" : "Banner没加载好");
            return ready;
        }

        public override bool IsInsertReady () {
            TJLog ("检测插频状态");
            if (!CheckState ()) {
                return false;
            }
            bool ready = jo.Call<bool>("isInsertReady");
            TJLog(ready ? "插屏已加载" : "插屏没加载好");
            return ready;
        }

        public override bool IsIncentReady () {
            TJLog ("检测激励开屏状态");
            // && short-circuits, so without a splash unit CheckState is skipped and no held-back
            // Init starts from this check.
            bool ready = hasSplash && CheckState();
            TJLog(ready ? "激励开屏已加载" : "激励开屏没加载好");
            return ready;
        }

        public override void RemoveAd () {
            TJLog ("移除广告");
            if (CheckState ()) {
                jo.Call ("removeAd");
            }
        }

        /// <summary>
        /// Splits on '|' into kind, event and, for Splash onNoAD and Native onADError, a detail
        /// read into the log. For example, "Native|onADOpened" runs nativeCallBack(true). Kinds and
        /// events not listed only log or are ignored.
        /// </summary>
        public override void OnADCallBack (string str) {
            TJLog ("广告回调: " + str);
            string[] args = str.Split ('|');
            switch (args [0]) {
                case "Banner":
                    switch (args [1]) {
                        case "onADReceive":
                            TJLog ("收到Banner广告");
                            break;
                        case "onNoAD":
                            TJLog ("无Banner广告");
                            if (bannerCallBack != null) {
                                bannerCallBack (false);
                                bannerCallBack = null;
                            }
                            break;
                        case "onADExposure":
                            TJLog ("曝光Banner广告");
                            // Analytics is recorded before the callback, on every exposure whether
                            // or not a callback is pending.
                            TJSDKBase.Instance.AnalyzeEvent ("Ad_Banner", null);
                            if (bannerCallBack != null) {
                                bannerCallBack (true);
                                bannerCallBack = null;
                            }
                            break;
                        case "onADClicked":
                            TJSDKBase.Instance.AnalyzeEvent ("Banner", null);
                            TJLog ("点击Banner广告");
                            break;
                        case "onADClosed":
                            TJLog ("关闭Banner广告");
                            break;
                        default:
                            TJLog ("其它Banner回调：" + args [1]);
                            break;
                        }
                    break;
                case "Insert":
                    switch (args [1]) {
                        case "onADReceive":
                            TJLog ("收到插屏广告");
                            break;
                        case "onNoAD":
                            TJLog ("无插屏广告");
                            if (insertCallBack != null) {
                                insertCallBack (false);
                                insertCallBack = null;
                            }
                            break;
                        case "onADOpened":
                            TJLog ("打开插屏广告");
                            break;
                        case "onADExposure":
                            TJLog ("曝光插屏广告");
                            // Interstitial analytics depend on the scene: exposure and click
                            // record Ad_Game_Over and Game_Over only in the Finish scene.
                            if (GameManager.CurrentScene == GameManager.SceneName.Finish) {
                                TJSDKBase.Instance.AnalyzeEvent ("Ad_Game_Over", null);
                            }
                            break;
                        case "onADClicked":
                            TJLog ("点击插屏广告");
                            if (GameManager.CurrentScene == GameManager.SceneName.Finish) {
                                TJSDKBase.Instance.AnalyzeEvent ("Game_Over", null);
                            }
                            break;
                        case "onADClosed":
                            TJLog ("关闭插屏广告");
                            if (insertCallBack != null) {
                                insertCallBack (true);
                                insertCallBack = null;
                            }
                            break;
                        default:
                            TJLog ("其它插屏回调：" + args [1]);
                            break;
                    }
                    break;
                case "Splash":
                    switch (args [1]) {
                        case "onADExposure":
                            TJLog ("曝光开屏广告");
                            // Example: an exposure in the BuyBall scene records Ball_Reward_Time,
                            // then Ad_Open_Show, which is recorded in every scene.
                            if (GameManager.CurrentScene == GameManager.SceneName.Finish) {
                                TJSDKBase.Instance.AnalyzeEvent ("Gameover_Reward_Time", null);
                            } else if (GameManager.CurrentScene == GameManager.SceneName.BuyBall) {
                                TJSDKBase.Instance.AnalyzeEvent ("Ball_Reward_Time", null);
                            } else if (GameManager.CurrentScene == GameManager.SceneName.Reward) {
                                TJSDKBase.Instance.AnalyzeEvent ("Free_Gift_Two_Time", null);
                            }
                            TJSDKBase.Instance.AnalyzeEvent ("Ad_Open_Show", null);
                            break;
                        case "onADClicked":
                            // Shop, Finish, BuyBall and Reward each record their own event before
                            // the Ad_Open_Click that every click records; other scenes record only
                            // Ad_Open_Click.
                            if (GameManager.CurrentScene == GameManager.SceneName.Shop) {
                                TJSDKBase.Instance.AnalyzeEvent ("Shop_Ad_Click", null);
                            } else if (GameManager.CurrentScene == GameManager.SceneName.Finish) {
                                TJSDKBase.Instance.AnalyzeEvent ("Gameover_Reward", null);
                            } else if (GameManager.CurrentScene == GameManager.SceneName.BuyBall) {
                                TJSDKBase.Instance.AnalyzeEvent ("Ball_Reward", null);
                            } else if (GameManager.CurrentScene == GameManager.SceneName.Reward) {
                                TJSDKBase.Instance.AnalyzeEvent ("Free_Gift_Two", null);
                            }
                            TJSDKBase.Instance.AnalyzeEvent ("Ad_Open_Click", null);
                            TJLog ("点击开屏广告");
                            break;
                        case "onADClosed":
                            TJLog ("关闭开屏广告");
                            if (incentCallBack != null) {
                                incentCallBack (true);
                                incentCallBack = null;
                            }
                            break;
                        case "onNoAD":
                            TJLog ("无开屏广告：" + args [2]);
                            if (incentCallBack != null) {
                                // The pending rewarded callback passes to an interstitial when
                                // TJSDKBase reports one ready, and that interstitial's result
                                // settles it; otherwise it gets false. It is cleared either way
                                // since this branch no longer owns it.
                                if (TJSDKBase.Instance.IsInsertReady()){
                                    TJSDKBase.Instance.ShowInsert(incentCallBack);
                                } else {
                                    incentCallBack (false);
                                }
                                incentCallBack = null;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case "Native":
                    switch (args [1]) {
                        case "onADReceive":
                            TJLog ("收到原生广告");
                            break;
                        case "onNoAD":
                            TJLog ("无原生广告");
                            if (nativeCallBack != null) {
                                nativeCallBack (false);
                                nativeCallBack = null;
                            }
                            break;
                        case "onADOpened":
                            TJLog ("打开原生广告");
                            // Native results come from onADOpened (true) and from onNoAD or
                            // onADError (false); exposure, click and close leave the callback
                            // alone.
                            if (nativeCallBack != null) {
                                nativeCallBack (true);
                                nativeCallBack = null;
                            }
                            break;
                        case "onADExposure":
                            TJLog ("曝光原生广告");
                            break;
                        case "onADClicked":
                            TJLog ("点击原生广告");
                            break;
                        case "onADClosed":
                            TJLog ("关闭原生广告");
                            break;
                        case "onADError":
                            TJLog ("原生广告错误：" + args[2]);
                            if (nativeCallBack != null) {
                                nativeCallBack (false);
                                nativeCallBack = null;
                            }
                            break;
                        default:
                            TJLog ("其它原生回调：" + args [1]);
                            break;
                    }
                    break;
                case "IncentInsert":
                    switch (args [1]) {
                        case "onADReceive":
                            TJLog ("收到激励插屏广告");
                            break;
                        case "onNoAD":
                            TJLog ("无激励插屏广告");
                            if (incentInsertCallBack != null) {
                                incentInsertCallBack (false);
                                incentInsertCallBack = null;
                            }
                            break;
                        case "onADOpened":
                            TJLog ("打开激励插屏广告");
                            break;
                        case "onADExposure":
                            TJLog ("曝光激励插屏广告");
                            break;
                        case "onADClicked":
                            TJLog ("点击激励插屏广告");
                            break;
                        case "onADClosed":
                            TJLog ("关闭激励插屏广告");
                            // incentInsertCallBack is settled only by close (true) or no-ad
                            // (false).
                            if (incentInsertCallBack != null) {
                                incentInsertCallBack (true);
                                incentInsertCallBack = null;
                            }
                            break;
                        default:
                            TJLog ("其它激励插屏回调：" + args [1]);
                            break;
                        }
                    break;
                default:
                    break;
            }
        }
    }
}
