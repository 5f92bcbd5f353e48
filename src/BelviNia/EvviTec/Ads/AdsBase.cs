/*
 * A base class for ad provider adapters. Every virtual method except the two SetBannerPos
 * overloads only logs an error by default. The readiness checks also return a default: false, or
 * hasInit for IsSplashReady. It keeps shared protected state for overrides to use: a Java bridge
 * object, keys, init and splash flags, one Action<bool> slot per ad format, and banner placement.
 * AdsTypes and AdsStates hold the format names and callback event names as string constants.
 */
using System;
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    /// <summary>
    /// 广告基类
    /// </summary>
    public class AdsBase : TJLogger
    {
        /// <summary>
        /// Slots for holding the Action&lt;bool&gt; passed to the matching Show method so an
        /// override can call it later; nothing in this class assigns them.
        /// </summary>
        protected Action<bool> splashCallBack;
        protected Action<bool> bannerCallBack;
        protected Action<bool> insertCallBack;
        protected Action<bool> incentInsertCallBack;
        protected Action<bool> incentCallBack;
        protected Action<bool> videoCallBack;
        protected Action<bool> nativeCallBack;

        /// <summary>
        /// Nothing in this class creates this object, so it stays null unless an override sets it.
        /// </summary>
        protected AndroidJavaObject jo;
        /// <summary>
        /// Not assigned in this class; the base Init ignores its key arguments.
        /// </summary>
        protected string[] mKey;
        /// <summary>
        /// Returned by the default IsSplashReady; stays false unless a derived class sets it.
        /// </summary>
        protected bool hasInit;
        protected bool hasSplash;

        public enum BannerPos
        {
            down,
            up
        }

        public enum BannerWidth
        {
            wrap,
            fill
        }

        /// <summary>
        /// Default to down and wrap, the first members of each enum, until SetBannerPos is called.
        /// </summary>
        protected BannerPos bannerPos;
        protected BannerWidth bannerWidth;

        /// <summary>
        /// Format names as const strings, so they can serve as switch case labels.
        /// </summary>
        public class AdsTypes
        {
            //开屏
            public const string splash = "Splash";
            //横幅
            public const string banner = "Banner";
            //插屏
            public const string insert = "Insert";
            //互动插屏
            public const string incentInsert = "IncentInsert";
            //激励视频
            public const string incent = "Incent";
            //视频广告
            public const string video = "Video";
            //原生信息流
            public const string native = "Native";
            //唤醒
            public const string awake = "Awake";
            //锁屏
            public const string lockAd = "Lock";
            //退出
            public const string exit = "Exit";
        }

        /// <summary>
        /// Event names that an OnADCallBack override can compare with its ev argument; string
        /// comparison with == is exact and case-sensitive.
        /// </summary>
        public class AdsStates
        {
            /// <summary>
            /// 广告已加载成功
            /// </summary>
            public const string receive = "onADReceive";

            /// <summary>
            /// 广告请求后无广告返回该回调
            /// </summary>
            public const string noAD = "onNoAD";

            /// <summary>
            /// 广告打开后回调
            /// </summary>
            public const string open = "onADOpened";

            /// <summary>
            /// 广告曝光的时候回调
            /// </summary>
            public const string exposure = "onADExposure";

            /// <summary>
            /// 视频广告完整的播放结束
            /// </summary>
            public const string complete = "onADComplete";

            /// <summary>
            /// 视频广告未完整的播放结束
            /// </summary>
            public const string incomplete = "onADIncomplete";

            /// <summary>
            /// 广告被点击的时候回调
            /// </summary>
            public const string clicked = "onADClicked";

            /// <summary>
            /// 广告关闭后回调
            /// </summary>
            public const string closed = "onADClosed";

            /// <summary>
            /// 广告错误信息
            /// </summary>
            public const string error = "onADError";
        }

        /// <summary>
        /// With params, callers may pass any number of keys, including none; key is then an empty
        /// array.
        /// </summary>
        public virtual void Init(params string[] key)
        {
            TJLogError("请重载 Init 方法");
        }

        public virtual void InitSuccess()
        {
            TJLogError("请重载 InitSuccess 方法");
        }

        public virtual void InitFail()
        {
            TJLogError("请重载 InitFail 方法");
        }

        /// <summary>
        /// ac defaults to null, so an override that invokes it needs a null check.
        /// </summary>
        public virtual void ShowSplash(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowSplash 方法");
        }

        public virtual void ShowBanner(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowBanner 方法");
        }

        /// <summary>
        /// Only stores the position and does not move any banner already shown; bannerWidth keeps
        /// its earlier value.
        /// </summary>
        public virtual void SetBannerPos(BannerPos pos)
        {
            bannerPos = pos;
        }

        /// <summary>
        /// Sets both placement fields at once. Like the other overload, it changes nothing on
        /// screen in this class.
        /// </summary>
        public virtual void SetBannerPos(BannerPos pos, BannerWidth width)
        {
            bannerPos = pos;
            bannerWidth = width;
        }

        public virtual void CloseBanner()
        {
            TJLogError("请重载 CloseBanner 方法");
        }

        public virtual void ShowNative(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowNative 方法");
        }

        public virtual void CloseNative()
        {
            TJLogError("请重载 CloseNative 方法");
        }

        public virtual void ShowInsert(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowInsert 方法");
        }

        public virtual void ShowIncentInsert(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowIncentInsert 方法");
        }

        public virtual void ShowIncent(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowIncentVideo 方法");
        }

        public virtual void ShowInsertVideo(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowInsertVideo 方法");
        }

        public virtual void ShowAwake(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowAwake 方法");
        }

        public virtual void LoadInsert()
        {
            TJLogError("请重载 LoadInsert 方法");
        }

        public virtual void LoadIncentInsert()
        {
            TJLogError("请重载 LoadIncentInsert 方法");
        }

        public virtual void LoadIncent()
        {
            TJLogError("请重载 LoadIncentVideo 方法");
        }

        /// <summary>
        /// Readiness checks here log and return false unless overridden, so the format reads as not
        /// ready.
        /// </summary>
        public virtual bool IsBannerReady()
        {
            TJLogError("请重载 IsBannerReady 方法");
            return false;
        }

        public virtual bool IsInsertReady()
        {
            TJLogError("请重载 IsInsertReady 方法");
            return false;
        }

        public virtual bool IsIncentInsertReady()
        {
            TJLogError("请重载 IsIncentInsertReady 方法");
            return false;
        }

        public virtual bool IsIncentReady()
        {
            TJLogError("请重载 IsIncentReady 方法");
            return false;
        }

        /// <summary>
        /// Unlike the other checks, this one returns hasInit, so it can report true once a subclass
        /// sets the flag, while still logging the error.
        /// </summary>
        public virtual bool IsSplashReady()
        {
            TJLogError("请重载 IsSplashReady 方法");
            return hasInit;
        }

        /// <summary>
        /// Takes one event string; an override can match it against the AdsStates constants.
        /// </summary>
        public virtual void OnADCallBack(string ev)
        {
            TJLogError("请重载 OnADCallBack 方法");
        }

        /// <summary>
        /// By default it only logs; no ad state is changed.
        /// </summary>
        public virtual void RemoveAd()
        {
            TJLogError("请重载 RemoveAd 方法");
        }
    }
}
