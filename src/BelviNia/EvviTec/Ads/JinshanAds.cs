/*
 * Adapts a Java object from com.jinshan.Main for rewarded video only: ShowIncent stores the
 * caller's Action<bool>, and OnADCallBack settles it from the Incent events.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class JinshanAds : AdsBase {
        public JinshanAds() {
        }

        public override void Init (params string[] key)
        {
            jo = new AndroidJavaObject ("com.jinshan.Main");
            // init runs only when there are at least two keys and the first two are non-null. The
            // Java object is created either way, so later calls reach an object that was not given
            // init.
            if (key.Length > 1 && key[0] != null && key[1] != null) {
                jo.Call ("init", new object[]{key[0], key[1] });
            }
           
        }

        public override void ShowIncent (Action<bool> ac)
        {
            TJLog ("展示激励视频");
            incentCallBack = ac;
            jo.Call ("showIncent");
        }

        public override bool IsIncentReady () {
            bool ready = jo.Call<bool>("isReady");
            TJLog(ready ? "激励视频已加载" : "激励视频没加载好");
            return ready;
        }

        public override void OnADCallBack (string str) {
            TJLog ("广告回调: " + str);
            string[] args = str.Split ('|');
            // Only completion (true) and incompletion (false) settle the callback; onADClosed,
            // onNoAD and onADError leave it pending, and onNoAD and onADError read args[2] for the
            // log. For example, "Incent|onADComplete" runs incentCallBack(true). Other kinds are
            // ignored.
            switch (args [0]) {
                case "Incent":
                    switch (args [1]) {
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
                        case "onADIncomplete":
                            TJLog ("未完成激励视频广告");
                            if (incentCallBack != null) {
                                incentCallBack (false);
                                incentCallBack = null;
                            }
                            break;
                        case "onNoAD":
                            TJLog ("无激励视频广告：" + args [2]);
                            break;
                        case "onADError":
                            TJLog ("激励视频广告加载错误：" + args [2]);
                            break;
                        default:
                            TJLog ("其它激励视频回调：" + args [1]);
                            break;
                        }
                    break;
                default:
                    break;
            }
        }
    }
}
