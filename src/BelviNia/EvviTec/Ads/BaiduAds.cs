/*
 * Adapts a Java object from com.baidu.dynamic.Main for banner and interstitial ads. Init builds
 * the object once and sets up units from the keys. ShowBanner and ShowInsert store the caller's
 * Action<bool> for OnADCallBack, which invokes it once with the outcome and clears it. Readiness
 * checks ask the Java object directly.
 */
using System;

namespace BelviNia.EvviTec.Ads
{
    public class BaiduAds : AdsBase {
        public BaiduAds() {
        }

        /// <summary>
        /// key[0] goes only to init, while initBanner and initInsert receive just their own key. A
        /// missing or null key[0] logs an error and skips both units.
        /// </summary>
        public override void Init (params string[] key)
        {
            if (jo == null) {
                jo = new UnityEngine.AndroidJavaObject ("com.baidu.dynamic.Main");
                // initLoad runs before setCallBack, and only when the Java object is first
                // created.
                jo.Call ("initLoad");
                jo.Call ("setCallBack", new object[]{ "TJSDK", "OnADCallBack" });
            }

            if (key.Length > 0 && key[0] != null) {
                jo.Call ("init", new object[]{ key [0] });
            } else {
                TJLogError("初始化错误");
                return;
            }

            if (key.Length > 1 && key[1] != null) {
                jo.Call ("initBanner", new object[]{key[1], (int)bannerPos, (int)bannerWidth });
            }
            if (key.Length > 2 && key[2] != null) {
                jo.Call ("initInsert", new object[]{ key[2] });
            }
        }

        public override void ShowBanner (Action<bool> ac)
        {
            TJLog ("展示Banner广告");
            // The result comes from the Banner onNoAD (false) or onADExposure (true) event;
            // calling again before then replaces the pending callback.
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
            // Settled by Insert onADClosed (true) or onNoAD (false); an exposure alone does not
            // settle it.
            insertCallBack = ac;
            jo.Call ("showInsert");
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

        /// <summary>
        /// Splits on '|'; for example, "Banner|onADExposure" runs bannerCallBack(true). Needs kind
        /// and event, and Insert onNoAD also logs args[2], so that event needs a third field. Kinds
        /// and events not listed are ignored.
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
                default:
                    break;
            }
        }
    }
}
