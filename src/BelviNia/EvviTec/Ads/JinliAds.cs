/*
 * Adapts a Java object from com.jinli.ads.Main for banner, interstitial and splash ads; the splash
 * unit also serves rewarded (incent) requests. Init sets up units from the keys, and the Show
 * methods store the caller's Action<bool>. OnADCallBack invokes that callback once with the
 * outcome and clears it. A splash that finds no ad hands its pending callback to an interstitial
 * when one is ready.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class JinliAds : AdsBase {
        public JinliAds() {
        }

        public override void Init (params string[] key)
        {
            // A new Java object is created on every Init and replaces any earlier one; the unit
            // setup calls go only to the new object.
            jo = new AndroidJavaObject ("com.jinli.ads.Main");
            // Each key maps to one unit with no shared first key: key[0] is the banner, key[1] the
            // interstitial and key[2] the splash. Missing or null keys skip their unit, and an
            // empty key array leaves only the bare object.
            if (key.Length > 0 && key[0] != null) {
                jo.Call ("initBanner", new object[]{key[0], (int)bannerPos, (int)bannerWidth });
            }
            if (key.Length > 1 && key[1] != null) {
                jo.Call ("initInsert", new object[]{ key[1]});
            }
            if (key.Length > 2 && key[2] != null) {
                jo.Call ("initSplash", new object[]{ key[2]});
                // hasSplash is the only thing IsIncentReady checks.
                hasSplash = true;
            }

        }

        public override void ShowBanner (Action<bool> ac)
        {
            TJLog ("展示Banner广告");
            bannerCallBack = ac;
            jo.Call ("showBanner");
        }

        public override void CloseBanner ()
        {
            TJLog ("关闭Banner广告");
            jo.Call ("closeBanner");
        }

        public override void ShowInsert (Action<bool> ac) {
            TJLog ("展示插屏广告");
            insertCallBack = ac;
            jo.Call ("showInsert");
        }

     

        public override void ShowIncent (Action<bool> ac) {
            TJLog ("展示激励开屏广告");
            incentCallBack = ac;
            // Uses the splash unit, so Splash onADClosed gives true and Splash onNoAD settles the
            // callback through the fallback below. Calling again before then replaces the pending
            // callback.
            jo.Call ("showSplash");
        }

        public override bool IsBannerReady ()
        {
            TJLog ("检测Banner状态");
            bool ready = jo.Call<bool>("isBannerReady");
            if (ready) {
                TJLog("Banner加载好啦");
                return true;
            }
            TJLog("Banner没加载好");
            return false;
        }

        public override bool IsInsertReady () {
            TJLog ("检测插频状态");
            bool ready = jo.Call<bool>("isInsertReady");
            if (ready) {
                TJLog("插屏加载好啦");
                return true;
            }
            TJLog("插屏没加载好");
            return false;
        }

        public override bool IsIncentReady () {
            TJLog ("检测激励开屏状态");
            // No Java query: this reports ready whenever a splash key was given, even if no splash
            // ad has loaded, and a no-ad then goes through the Splash onNoAD fallback.
            bool ready = hasSplash;
            TJLog(ready ? "激励开屏已加载" : "激励开屏没加载好");
            return ready;
        }

        /// <summary>
        /// Splits on '|'; for example, "Insert|onADClosed" runs insertCallBack(true). Known kinds
        /// read args[1], and Insert onNoAD also logs args[2], so that event needs three fields.
        /// Splash exposure and click only log.
        /// </summary>
        public override void OnADCallBack (string str) {
            TJLog ("广告回调: " + str);
            string[] args = str.Split ('|');
            switch (args [0]) {
                case "Banner":
                    switch (args [1]) {
                        case "onADReceive":
                        TJLog ("接收到Banner广告");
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
                            // The banner callback is settled by whichever comes first of onNoAD
                            // and onADExposure; later banner events find it null.
                            if (bannerCallBack != null) {
                                bannerCallBack (true);
                                bannerCallBack = null;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case "Insert":
                     switch (args [1]) {
                         case "onADReceive":
                         TJLog ("已收到插屏广告");
                            break;
                        case "onNoAD":
                        TJLog ("无插屏广告:" + args [2]);
                            if (insertCallBack != null) {
                                insertCallBack (false);
                                insertCallBack = null;
                            }
                            break;
                        case "onADExposure":
                        TJLog ("曝光插屏广告");
                            break;
                        case "onADClosed":
                        TJLog ("关闭插屏广告");
                            if (insertCallBack != null) {
                                insertCallBack (true);
                                insertCallBack = null;
                            }
                            break;
                        default:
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
                            if (incentCallBack != null) {
                                incentCallBack (true);
                                incentCallBack = null;
                            }
                            break;
                        case "onNoAD":
                            if (incentCallBack != null) {
                                // If TJSDKBase reports an interstitial ready, the rewarded
                                // callback moves to it and that ad's close or no-ad settles it;
                                // otherwise it gets false. Clearing the field afterwards keeps a
                                // later Splash event from invoking it again.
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
                default:
                    break;
            }
        }
    }
}
