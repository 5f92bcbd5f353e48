/*
 * Starts a Java timer object from com.tjutil.Awake and reacts to its "state|seconds" reports. On
 * "on", it records the Game_Awaken event and asks TJSDKBase to show an awake ad.
 */
using System;
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class AwakeAds : TJLogger {

        private AndroidJavaObject jo;

        public AwakeAds() {
        }

        public void Init(string timeStr) {
            // Falls back to 20 when timeStr is null, not numeric or out of int range, since every
            // exception from Int32.Parse is caught.
            int time = 20;
            try {
                time = Int32.Parse(timeStr);
            } catch (Exception ex) {
                TJLogError("设置唤醒时间有误："+ex.Message);
            }
            TJLog("唤醒提示初始化，时间：" + time);
            // Only the first Init starts the timer; later calls log the parsed time but do not
            // apply it, which is what SetTime does. SetTime and Stop do nothing before Init.
            if (jo == null) {
                jo = new AndroidJavaObject ("com.tjutil.Awake");
                jo.Call ("setCallBack", new object[]{"TJSDK","OnAwakeResult"});
                jo.Call ("startAwake", new object[]{time});
            }
        }

        public void SetTime (int time)
        {
            if (jo != null) {
                TJLog("设置唤醒时间："+time);
                jo.Call("setTime",new object[]{time});
            }
        }

        public void Stop () {
            if (jo != null) {
                TJLog("停止唤醒提示");
                jo.Call("stopAwake");
            }
        }

        public void OnAwakeResult (string result) {
            TJLog ("唤醒提示回调：" + result);
            string[] args = result.Split ('|');
            switch (args [0]) {
                case "on":
                    Debug.Log("可以打开唤醒广告");
                    TJSDKBase.Instance.AnalyzeEvent ("Game_Awaken", null);
                    TJSDKBase.Instance.ShowAwake ();
                    break;
                case "off":
                    Debug.Log("时间不足，不用打开唤醒广告");
                    break;
                default:
                    Debug.Log("未知状态");
                    break;
                }
                // Runs for every state, so each result needs a second field, for example "off|12".
                TJLog ("已在后台运行：" + args [1] + " 秒");
            }
    }
}
