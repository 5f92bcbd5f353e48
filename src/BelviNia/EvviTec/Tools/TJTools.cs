/*
 * Wraps an Android Java helper object for system calls: reading the language, quitting, opening
 * apps and links, copying to the clipboard and showing toasts. A lazily built singleton holds that
 * one Java object, which is itself created on first use. Each public method logs a short tag and
 * then calls the Java method named after it.
 */
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.Tools
{
    public class TJTools : TJLogger
    {
        private static TJTools instance;

        public static TJTools Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TJTools();
                }
                return instance;
            }
        }

        private AndroidJavaObject _jo;

        /// <summary>
        /// Created on first access from the Java class com.tjutil.Tools. If construction throws,
        /// for example where that class cannot be loaded, the field stays null and the next access
        /// tries again.
        /// </summary>
        private AndroidJavaObject jo
        {
            get
            {
                if (_jo == null)
                {
                    try
                    {
                        _jo = new AndroidJavaObject("com.tjutil.Tools");
                    }
                    catch
                    {
                        _jo = null;
                    }
                }

                return _jo;
            }
        }
        /// <summary>
        /// 获取系统语言类型 0：简体中文 1：繁体中文 2：其他
        /// </summary>
        /// <returns>The language.</returns>
        public string GetLanguage()
        {
            string language = jo.Call<string>("getLanguage");
			TJLog ("获取语言：" + language);
            return language;
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void QuitGame()
        {
			TJLog ("退出游戏");
            // Application.Quit is the fallback when the Java object could not be created.
            if (jo != null)
            {
                jo.Call("quitGame");
            }
            else
            {
                Application.Quit();
            }
        }
        /// <summary>
        /// 打开另一个App
        /// </summary>
        /// <param name="packageName">包名.</param>
        public void OpenApp(string packageName)
        {
			TJLog ("打开应用");
			jo.Call ("openApp", packageName);
        }

        /// <summary>
        /// Overload that also names the activity to launch inside the package.
        /// </summary>
        public void OpenApp(string packageName, string activityName)
        {
			TJLog ("打开应用");
			jo.Call ("openApp", packageName, activityName);
        }
        /// <summary>
        /// 拷贝文本到粘贴板
        /// </summary>
        /// <param name="copy">Copy.</param>
        public void CopyString(string copy)
        {
			TJLog ("拷贝文字");
			jo.Call ("copyString", copy);
        }
        public void OpenUrl(string url)
        {
			TJLog ("打开链接");
			jo.Call ("openUrl", url);
        }
        /// <summary>
        /// 显示Toast
        /// </summary>
        /// <returns>The toast.</returns>
        /// <param name="msg">Message.</param>
        public void ShowToast(string msg)
        {
            TJLog("提示消息");
            jo.Call("showToast", msg);
        }
    }
}
