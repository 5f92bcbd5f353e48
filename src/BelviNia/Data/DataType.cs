/*
 * Maps SDK configuration field names to readable Chinese labels; a name without a label comes back
 * unchanged.
 */
using System.Collections.Generic;

namespace BelviNia.Data
{
    /// <summary>
    /// Readable names of the SDKData fields, taken from the comments beside them.
    /// </summary>
    public static class DataType
    {
        /// <summary>
        /// Keys must match the field names exactly, since the dictionary uses the default
        /// case-sensitive string comparison; each label names the service and what the value is
        /// for.
        /// </summary>
        static Dictionary<string, string> names = new Dictionary<string, string>()
        {
            {"TjAppKey", "TJ AppKey(后台根据包名生成)"},
            {"UMENG_APPKEY", "友盟账号"},
            {"TalkingDataKey", "TalkingData 的key"},
            {"ReyunKey", "锐云 的key"},
            {"WeixinKey", "微信 的key"},
            {"WeixinSecret", "微信 的secret"},
            {"QqKey", "QQ 的key"},
            {"QqSecret", "QQ 的secret"},
            {"SinaKey", "新浪 的key"},
            {"SinaSecret", "新浪 的secret"},
            {"SharePath", "分享时候的下载链接"},
            {"GdtAppId", "广点通 appId"},
            {"GdtBannerKey", "广点通 banner"},
            {"GdtInsertKey", "广点通 插屏"},
            {"GdtIncentInsertKey", "广点通 激励视频"},
            {"GdtSplashKey", "广点通 开屏"},
            {"GdtIncentSplashKey", "广点通 激励开屏"},
            {"AwakeTime", "唤醒时间(几秒未使用则移除banner)"},
            {"XiaomiPayAppId", "小米支付 appId"},
            {"XiaomiPayAppKey", "小米支付 appKey"},
            {"XiaomiAppId", "小米广告 appId"},
            {"XiaomiInsertKey", "小米 插屏广告ID"},
            {"XiaomiSplashKey", "小米 开屏广告ID"},
            {"XiaomiBannerKey", "小米 banner广告ID"},
            {"BuglyAppID", "bugly appid"},
            {"ChannelId", "渠道Id"}
        };

        /// <summary>
        /// Looks the name up with one TryGetValue: "ChannelId" gives its label, while an unknown
        /// "Foo" returns "Foo" itself. A null fieldName makes TryGetValue throw.
        /// </summary>
        public static string GetDataTypeName(string fieldName)
        {
            string name;
            if (names.TryGetValue(fieldName, out name))
            {
                return name;
            }
            return fieldName;
        }
    }
}
