namespace BelviNia.Data
{
    /// <summary>
    /// All members are const, so their values are compiled into every caller; after changing one,
    /// rebuild every assembly that reads it.
    /// </summary>
    public static class SDKData
    {
        public const string TjAppKey = "YOUR_APP_KEY";//后台根据包名生成
        public const string UMENG_APPKEY = "YOUR_UMENG_APPKEY";//友盟账号
        public const string TalkingDataKey = "YOUR_TALKINGDATA_APP_ID";//talking data 的key application ID
        public const string ReyunKey = "YOUR_REYUN_KEY";//锐云 的key

        public const string WeixinKey = "YOUR_WEIXIN_APP_ID";//微信 的key
        public const string WeixinSecret = "YOUR_WEIXIN_SECRET";//微信 的secret

        public const string QqKey = "YOUR_QQ_APP_ID";//QQ 的key
        public const string QqSecret = "YOUR_QQ_SECRET";//QQ 的secret

        public const string SinaKey = "YOUR_SINA_APP_KEY";//新浪 的key
        public const string SinaSecret = "YOUR_SINA_SECRET";//新浪 的secret

        /// <summary>
        /// Absolute link, since people who receive the share open it outside the app.
        /// </summary>
        public const string SharePath= "https://www.taptap.com/app/42905";//分享时候的下载链接


        public const string GdtAppId = "YOUR_GDT_APP_ID"; //用户申请的应用appId gdt
        public const string GdtBannerKey = "YOUR_GDT_BANNER_ID";//banner   gdt
        public const string GdtInsertKey = "YOUR_GDT_INSERT_ID";//插屏   gdt
        public const string GdtIncentInsertKey = "YOUR_GDT_INSERT_ID";//激励视频 gdt
        public const string GdtSplashKey = "YOUR_GDT_SPLASH_ID";//开屏  gdt
        public const string GdtIncentSplashKey = "YOUR_GDT_SPLASH_ID";//开屏  gdt

        /// <summary>
        /// 几秒未使用则移除banner
        /// </summary>
        public const string AwakeTime = "10";//gdt

        /// <summary>
        /// Payment keys are kept apart from the Xiaomi ad app id below so either can change alone.
        /// </summary>
        public const string XiaomiPayAppId = "YOUR_XIAOMI_APP_ID";
        public const string XiaomiPayAppKey = "YOUR_XIAOMI_PAY_APP_KEY";

        #region 小米广告
        public const string XiaomiAppId = "YOUR_XIAOMI_APP_ID";

        // 插屏广告ID：
        public const string XiaomiInsertKey = "YOUR_XIAOMI_INSERT_ID";

        // 开屏广告ID：
        public const string XiaomiSplashKey = "YOUR_XIAOMI_SPLASH_ID";

        public const string DtseaSlotId = "YOUR_DTSEA_SLOT_ID";

        // banner广告ID：
        public const string XiaomiBannerKey = "YOUR_XIAOMI_BANNER_ID";

        #endregion

        public const string BuglyAppID = "YOUR_BUGLY_APP_ID";//bugly appid

        #region 渠道Id
        /// <summary>
        /// One fixed channel per build; switching channels means editing this constant and
        /// rebuilding.
        /// </summary>
        public const string ChannelId = "xiaomi";
        #endregion

    }
}
