/*
 * Schedules and cancels local notifications through an Android plugin object made in Awake.
 */
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.TJIOS
{
    /// <summary>
    /// Local notifications over com.tjutil.LocalPush.
    /// </summary>
    public class LocalPush : MonoSingleton<LocalPush>
    {
        private AndroidJavaObject jo;

        /// <summary>
        /// Awake runs when Instance adds the component, so jo exists before either call.
        /// </summary>
        void Awake()
        {
            jo = new AndroidJavaObject("com.tjutil.LocalPush");
        }

        //seconds 秒后推送 message
        public void RegisterLocalNotification(int seconds, string message)
        {
            TJLog("添加本地推送：" + seconds + " 秒，" + message);
            // The delay goes to Java as an int count of seconds.
            jo.Call("register", new object[] { seconds, message });
        }

        public void CancelLocalNotification()
        {
            TJLog("移除本地推送");
            jo.Call("cancel");
        }
    }
}
