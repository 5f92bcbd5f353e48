/*
 * Bridges ad requests from the game to a Java object created from com.aligame.Main and turns that
 * object's pipe-delimited event strings back into results. Init creates the Java object once, then
 * sets up banner, interstitial (insert), rewarded (incent) and splash units according to which
 * keys are present. Each Show method stores the caller's Action<bool> in a field shared with
 * OnADCallBack and asks Java to show. OnADCallBack later invokes that stored callback once, with
 * true or false, and clears it. A rewarded request that finds no ad falls back to an interstitial,
 * and a splash that finds no ad falls back to a rewarded ad.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace BelviNia.EvviTec.Ads
{
    public class AliGameAds : AdsBase {
        static Dictionary<string,int> map = new Dictionary<string, int>() {
            {"Bottom", -1},
            {"Top", -2}
        };

        public AliGameAds() {
        }

        /// <summary>
        /// key[0] goes to init and is also the first argument of every unit setup call, so a
        /// missing or null key[0] logs an error and returns before any unit is set up. key[1] to
        /// key[4] each enable one unit only when present and non-null; for example, {"a", null,
        /// "c"} sets up only the insert unit.
        /// </summary>
        public override void Init (params string[] key)
        {
            // The Java object is built and given the TJSDK/OnADCallBack names only on the first
            // Init; later calls reuse it and repeat only the init calls.
            if (jo == null) {
                jo = new AndroidJavaObject ("com.aligame.Main");
                jo.Call ("setCallBack", new object[]{ "TJSDK", "OnADCallBack" });
            }

            if (key.Length > 0 && key[0] != null) {
                jo.Call ("init", new object[]{ key [0] });
            } else {
                TJLogError ("初始化错误");
                return;
            }
            if (key.Length > 1 && key[1] != null) {
                // bannerPos and bannerWidth are read at this moment, so changing them after Init
                // does not reach this banner setup.
                jo.Call ("initBanner", new object[]{key[0], key[1], (int) bannerPos , (int)bannerWidth });
            }
            if (key.Length > 2 && key[2] != null) {
                jo.Call ("initInsert", new object[]{ key[0], key[2]});
            }
            if (key.Length > 3 && key[3] != null) {
                jo.Call ("initIncent", new object[]{ key[0], key[3]});
            }
            if (key.Length > 4 && key[4] != null) {
                jo.Call ("initSplash", new object[]{ key[0], key[4]});
            }
        }

        public override void ShowBanner (Action<bool> ac)
        {
            TJLog ("展示 Banner 广告");
            // Storing replaces any callback still pending from an earlier ShowBanner, and that
            // earlier callback then never runs; the Banner onNoAD or onADExposure event settles
            // this one.
            bannerCallBack = ac;
            jo.Call ("showBanner");
        }

        public override void CloseBanner ()
        {
            TJLog ("关闭 Banner 广告");
            jo.Call ("closeBanner");
        }

        public override void ShowInsert (Action<bool> ac) {
            TJLog ("展示插屏广告");
            // Settled by the Insert events: onADClosed gives true and onNoAD gives false.
            insertCallBack = ac;
            jo.Call ("showInsert");
        }

        public override void ShowIncent (Action<bool> ac) {
            TJLog ("展示激励视频广告");
            // Settled only by onADComplete (true) or onNoAD; opening or closing the video without
            // onADComplete leaves it pending.
            incentCallBack = ac;
            jo.Call ("showIncent");
        }

        public override void ShowSplash (Action<bool> ac) {
            TJLog ("展示开屏广告");
            // Settled by Splash onADClosed (true) or by onNoAD, which may hand it to a rewarded ad
            // instead.
            splashCallBack = ac;
            jo.Call ("showSplash");
        }

        /// <summary>
        /// Reports ready without asking the Java object, so callers always see a banner as
        /// available.
        /// </summary>
        public override bool IsBannerReady ()
        {
            TJLog ("检测Banner状态");
            return true;
        }

        public override bool IsInsertReady () {
            TJLog ("检测插频状态");
            bool ready = jo.Call<bool>("isInsertReady");
            TJLog(ready ? "插屏已加载" : "插屏没加载好");
            return ready;
        }

        public override bool IsIncentReady () {
            TJLog ("检测激励插频状态");
            bool ready = jo.Call<bool>("isIncentReady");
            TJLog(ready ? "激励视频已加载" : "激励视频没加载好");
            return ready;
        }

        /// <summary>
        /// Splits str on '|' into kind and event; for example, "Insert|onADClosed" gives
        /// ["Insert","onADClosed"] and runs insertCallBack(true). Every known kind reads args[1],
        /// so input needs at least two fields, and Splash onNoAD also reads args[2]. Each callback
        /// is cleared right after it runs, so a repeated event cannot fire it twice.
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
                    if (bannerCallBack != null) {
                        bannerCallBack (true);
                        bannerCallBack = null;
                    }
                    break;
                case "onADClicked":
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
                    break;
                case "onADClicked":
                    TJLog ("点击插屏广告");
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
            case "Incent":
                switch (args [1]) {
                case "onADReceive":
                    TJLog ("收到激励视频广告");
                    break;
                case "onNoAD":
                    TJLog ("无激励视频广告");
                    if (incentCallBack != null) {
                        // If TJSDKBase reports an interstitial ready, the pending rewarded
                        // callback passes to it and the interstitial's result settles it;
                        // otherwise it gets false. The field is cleared either way because this
                        // adapter no longer owns the callback.
                        if (TJSDKBase.Instance.IsInsertReady()) {
                            TJSDKBase.Instance.ShowInsert(incentCallBack,null);
                        }
                        else {
                            incentCallBack (false);
                        }
                        incentCallBack = null;
                    }
                    break;
                case "onADOpened":
                    TJLog ("打开激励视频广告");
                    break;
                case "onADExposure":
                    TJLog ("曝光激励视频广告");
                    break;
                case "onADClicked":
                    TJLog ("点击激励视频广告");
                    break;
                case "onADClosed":
                    TJLog ("关闭激励视频广告");
                    break;
                case "onADComplete":
                    TJLog ("完成激励视频广告");
                    if (incentCallBack != null) {
                        incentCallBack (true);
                        incentCallBack = null;
                    }
                    break;
                default:
                    TJLog ("其它激励插屏回调：" + args [1]);
                    break;
                }
                break;
            case "Splash":
                switch (args[1]) {
                    case "onADExposure":
                        TJLog ("曝光开屏广告");
                        break;
                    case "onADClicked":
                        TJLog ("点击开屏广告");
                        break;
                    case "onADClosed":
                        TJLog ("关闭开屏广告");
                        if (splashCallBack != null) {
                            splashCallBack (true);
                            splashCallBack = null;
                        }
                        break;
                    case "onNoAD":
                        TJLog ("无开屏广告：" + args [2]);
                        if (splashCallBack != null) {
                            // Same hand-off one level up: a missing splash becomes a rewarded ad
                            // when one is ready, and that rewarded ad may in turn fall back to an
                            // interstitial.
                            if (TJSDKBase.Instance.IsIncentReady()){
                                TJSDKBase.Instance.ShowIncent(splashCallBack);
                            } else {
                                splashCallBack (false);
                            }
                            splashCallBack = null;
                        }
                        break;
                }
                break;
            default:
                break;
            }
        }
    }
}
