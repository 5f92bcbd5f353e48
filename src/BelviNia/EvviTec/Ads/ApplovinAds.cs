/*
 * Drives the AppLovin wrapper for rewarded (incent) and interstitial (insert) video and tries to
 * keep one of each loaded. Init configures the SDK and starts both loads. OnADCallBack reloads
 * after every failed load and after each ad is hidden, and the readiness checks also start a load
 * when nothing is ready. The stored Action<bool> callbacks are settled only by the hidden events,
 * always with true.
 */
using System;
using BelviNia.TJIOS;

namespace BelviNia.EvviTec.Ads
{
    public class ApplovinAds : AdsBase {
        public ApplovinAds() {
        }

        /// <summary>
        /// Reads key[0] and key[1] with no length check, so callers must pass at least two keys.
        /// </summary>
        public override void Init (params string[] key)
        {
            TJLog ("Applovin Init key" + key[0]);
            AppLovin.SetSdkKey (key[0]);
            AppLovin.InitializeSdk ();
            AppLovin.SetUnityAdListener (key[1]);

            LoadIncent ();
            LoadInsert ();
        }

        public override void ShowIncent (Action<bool> ac)
        {
            incentCallBack = ac;
            TJLog ("展示激励视频");
            AppLovin.ShowRewardedInterstitial ();
        }

        public override void ShowInsertVideo(Action<bool> ac)
        {
            insertCallBack = ac;
            TJLog ("展示插屏视频");
            AppLovin.ShowInterstitial ();
        }

        public override void OnADCallBack (string ev)
        {
            TJLog ("回调信息: " + ev);
            // Events are matched by substring in this order, and only the first match runs; for
            // example, a string containing HIDDENREWARDED settles incentCallBack and reloads.
            // REWARDAPPROVEDINFO expects '|'-separated fields with a number second, since
            // Double.Parse throws otherwise.
            if(ev.Contains("REWARDAPPROVEDINFO"))
            {
                string[] values = ev.Split ('|');
                double amount = Double.Parse(values[1]);
                string currency = values[2];
                TJLog("视频开始播放  ");
            }
            else if (ev.Contains("LOADEDREWARDED"))
            {
                TJLog ("load reward video success");
            }
            else if (ev.Contains("LOADEDINTER"))
            {
                TJLog ("load inter video success");
            }
            else if (ev.Contains("LOADREWARDEDFAILED"))
            {
                TJLog ("load reward video fail go to load again");
                // Retries at once, so repeated failures keep requesting loads for as long as
                // failure events arrive.
                LoadIncent();
            }
            else if (ev.Contains("LOADINTERFAILED"))
            {
                TJLog ("load inter video fail go to load again");
                LoadInsert();
            }
            else if (ev.Contains("HIDDENREWARDED"))
            {
                TJLog ("视频播放完成，现在取下次视频");
                if (incentCallBack != null) {
                    incentCallBack (true);
                    incentCallBack = null;
                }
                LoadIncent();
            }
            else if (ev.Contains("HIDDENINTER"))
            {
                TJLog ("视频播放完成，现在取下次视频");
                if (insertCallBack != null) {
                    insertCallBack (true);
                    insertCallBack = null;
                }
                LoadInsert();
            }

        }

        public override void LoadIncent()
        {
            TJLog ("获取视频");
            AppLovin.LoadRewardedInterstitial ();
        }

        public override void LoadInsert()
        {
            TJLog ("获取插频");
            AppLovin.PreloadInterstitial ();
        }

        public override bool IsBannerReady ()
        {
            return false;
        }

        public override bool IsIncentReady ()
        {
            
            // A false result also starts a new load, so polling this keeps the rewarded unit
            // loading.
            if (AppLovin.IsIncentInterstitialReady ()) {
                TJLog("视频加载好啦");
                return true;
            } else {
                TJLog("视频没加载好");
                LoadIncent();
                return false;
            }
        }

        public override bool IsInsertReady ()
        {
            if (AppLovin.HasPreloadedInterstitial ()) {
                TJLog("插频加载好啦");
                return true;
            } else {
                TJLog("插频没加载好");
                LoadInsert ();
                return false;
            }
        }
    }
}
