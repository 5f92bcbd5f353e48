/*
 * Wraps the Android Umeng login plugin. Awake makes the Java object and names this object's
 * OnAuthorizeResult as its reply target. The authorize calls store one pending callback and ask
 * the plugin, and each reply is parsed and handed to that callback once.
 */
using System;
using System.Collections.Generic;
using BelviNia.Tools;
using LitJson;
using UnityEngine;

namespace BelviNia.EvviTec.UmShare
{
    /// <summary>
    /// Third-party login over com.umeng.share.Auth. Results come back to this object
    /// ("TJUmengShare") through OnAuthorizeResult as "platform|code|json", where code 200 is
    /// success and json is an object of strings (user data), possibly absent.
    /// </summary>
    public class TJUmengShare : MonoSingleton<TJUmengShare>
    {
        private AndroidJavaObject jo;
        private Action<string, int, Dictionary<string, string>> authCallBack;

        void Awake()
        {
            jo = new AndroidJavaObject("com.umeng.share.Auth");
            jo.Call("setCallBack", new object[] { "TJUmengShare", "OnAuthorizeResult" });
        }

        //授权
        public void AuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
        {
            TJLog("授权：" + platform);
            // Authorize and delete share one pending callback; a new request before the reply
            // replaces the earlier callback.
            authCallBack = callBack;
            jo.Call("authorize", new object[] { platform.ToString() });
        }

        //删除授权
        public void DeleteAuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
        {
            TJLog("删除授权：" + platform);
            authCallBack = callBack;
            jo.Call("deleteAuthorize", new object[] { platform.ToString() });
        }

        public bool IsAuthorized(Platform platform)
        {
            return jo.Call<bool>("isAuthorized", new object[] { platform.ToString() });
        }

        void OnAuthorizeResult(string result)
        {
            TJLog("授权回调：" + result);
            // A limit of 3 keeps any '|' inside the JSON: "QQ|200|{"a":"b|c"}" splits into QQ, 200
            // and the whole JSON.
            string[] args = result.Split(new char[] { '|' }, 3);
            // The JSON is parsed even when no callback waits; a reply of only "platform|code"
            // gives null data.
            Dictionary<string, string> data = args.Length > 2 ? JsonMapper.ToObject<Dictionary<string, string>>(args[2]) : null;
            if (authCallBack != null)
            {
                Action<string, int, Dictionary<string, string>> callBack = authCallBack;
                // Cleared before the call so the callback can start another request.
                authCallBack = null;
                callBack(args[0], int.Parse(args[1]), data);
            }
        }
    }
}
