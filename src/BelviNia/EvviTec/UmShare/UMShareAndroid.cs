using System;
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.UmShare
{
    /// <summary>
    /// Share over com.umeng.share.Main. The result of the pending share comes back through
    /// TJSDK.OnShareResult as "success", "fail" or "cancel"; only "success" counts as shared.
    /// </summary>
    public class UMShareAndroid : TJLogger
    {
        private AndroidJavaObject jo;
        private Action<bool> shareCallBack;

        /// <summary>
        /// keys: umeng, weixin key, weixin secret, qq key, qq secret, sina key, sina secret.
        /// </summary>
        public void Init(string[] keys)
        {
            jo = new AndroidJavaObject("com.umeng.share.Main");
            jo.Call("setCallBack", new object[] { "TJSDK", "OnShareResult" });
            jo.Call("init", new object[] { keys[0], keys[1], keys[2], keys[3], keys[4], keys[5], keys[6] });
        }

        //分享面板
        public void Share(string title, string content, string imagePath, string url, Action<bool> act)
        {
            TJLog("分享：" + title);
            shareCallBack = act;
            jo.Call("share", new object[] { title, content, imagePath, url });
        }

        //分享面板，isSame 为 false 时各平台用 SetShare 设置的内容
        public void Share(string title, string content, string imagePath, string url, bool isSame, Action<bool> act)
        {
            TJLog("分享：" + title);
            shareCallBack = act;
            jo.Call("shareSame", new object[] { title, content, imagePath, url, isSame });
        }

        //指定平台分享
        public void Share(Platform platform, string title, string content, string imagePath, string url, Action<bool> act)
        {
            TJLog("分享到" + platform + "：" + title);
            shareCallBack = act;
            jo.Call("shareTo", new object[] { platform.ToString(), title, content, imagePath, url });
        }

        //设置面板上平台的分享内容
        public void SetShare(Platform platform, string title, string content, string imagePath, string url)
        {
            jo.Call("setShare", new object[] { platform.ToString(), title, content, imagePath, url });
        }

        public void OnShareResult(string result)
        {
            TJLog("分享回调：" + result);
            if (shareCallBack != null)
            {
                Action<bool> act = shareCallBack;
                shareCallBack = null;
                act(result == "success");
            }
        }
    }
}
