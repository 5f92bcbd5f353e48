using System;
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.TJMiniAd
{
    /// <summary>
    /// Cross-promotion SDK over com.tjminiad.Main. Its init result comes back to this object
    /// ("TJMain") through OnInitResult as "success" or "fail".
    /// </summary>
    public class TJMain : MonoSingleton<TJMain>
    {
        private AndroidJavaObject jo;
        private Action<bool> initCallBack;

        public void Init(string appId, Action<bool> callBack)
        {
            TJLog("互推初始化：" + appId);
            initCallBack = callBack;
            jo = new AndroidJavaObject("com.tjminiad.Main");
            jo.Call("setCallBack", new object[] { "TJMain", "OnInitResult" });
            jo.Call("init", new object[] { appId });
        }

        void OnInitResult(string result)
        {
            TJLog("互推初始化回调：" + result);
            if (initCallBack != null)
            {
                Action<bool> callBack = initCallBack;
                initCallBack = null;
                callBack(result == "success");
            }
        }
    }
}
