/*
 * Starts crash reporting on Android: Init makes the Java plugin object, keeps it in jo, and passes
 * it the app id.
 */
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.Bugly
{
    /// <summary>
    /// Crash reporting over com.bugly.Main.
    /// </summary>
    public class Bugly : TJLogger
    {
        private AndroidJavaObject jo;

        public void Init(string appId)
        {
            TJLog("崩溃日志初始化：" + appId);
            jo = new AndroidJavaObject("com.bugly.Main");
            jo.Call("init", new object[] { appId });
        }
    }
}
