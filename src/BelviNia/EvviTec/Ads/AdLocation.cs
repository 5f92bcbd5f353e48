/*
 * Takes ad switch and rate settings from an Android Java class and stores them for the game. Init
 * creates the Java object once and registers this class's callback name with it. OnADLocCallBack
 * then takes each result string. "on", "off" and "error" set adLocState. A "value:" message sets
 * the static miniAdsValue. An "extra:" message fills both the static per-format ADTypeValue
 * fields, through SetValue, and the per-instance extraDic. GetAdLocState reports UnInit until the
 * first switch reply arrives.
 */
using System.Collections.Generic;
using System.Globalization;
using BelviNia.Tools;
using BelviNia.EvviTec.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    /// <summary>
    /// The rate fields are static, so a message received through any instance replaces the values
    /// that every instance reads.
    /// </summary>
    public class AdLocation : TJLogger
    {
        /// <summary>
        /// Created lazily in Init; once it is non-null, later Init calls do nothing, even if they
        /// pass a different key.
        /// </summary>
        private AndroidJavaObject jo;

        //广告位配置
        /// <summary>
        /// 轮播比例
        /// </summary>
        public static float miniAdsValue = -1;

        /// <summary>
        /// 横幅
        /// </summary>
        public static ADTypeValue banner;

        /// <summary>
        /// 插屏
        /// </summary>
        public static ADTypeValue inters;

        /// <summary>
        /// 开屏
        /// </summary>
        public static ADTypeValue splash;

        /// <summary>
        /// 视频
        /// </summary>
        public static ADTypeValue video;

        /// <summary>
        /// 激励视频
        /// </summary>
        public static ADTypeValue rewardVideo;

        /// <summary>
        /// Keys of extraDic. Enum.Parse below is case-sensitive, so an adType text must match one
        /// of these names exactly. Entries for video or rewardVideo are left out of extraDic,
        /// though SetValue still records them.
        /// </summary>
        public enum AdType
        {
            banner,
            inters,
            splash,
            aliRed,
        }

        /// <summary>
        /// 多方聚合额外配置
        /// </summary>
        Dictionary<AdType, object> extraDic = new Dictionary<AdType, object>();

        /// <summary>
        /// Starts at UnInit. Callbacks move it to Open on "on" and to Close on "off" or "error".
        /// </summary>
        public enum AdLocState
        {
            UnUse,
            UnInit,
            Open,
            Close
        }

        AdLocState adLocState = AdLocState.UnInit;

        /// <summary>
        /// setCallBack is called before init, so the Java side already holds the receiver and
        /// method names when init starts.
        /// </summary>
        public void Init(string key)
        {
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.location.Main");
                // The second string must match the name of OnADLocCallBack; if that method is
                // renamed, the Java side no longer reaches it.
                jo.CallStatic("setCallBack", "TJSDK", "OnADLocCallBack");
                jo.CallStatic("init", key);
            }
        }

        /// <summary>
        /// Plain switch words change adLocState. Any other string is split on ':' and handled by
        /// its first part, and unknown prefixes are only logged. Example: "value:0.3" sets
        /// miniAdsValue to 0.3 and leaves adLocState unchanged.
        /// </summary>
        public void OnADLocCallBack(string result)
        {
            TJLog("广告开关回调：" + result);
            switch (result)
            {
                case "on":
                    adLocState = AdLocState.Open;
                    break;
                case "off":
                    adLocState = AdLocState.Close;
                    break;
                // An error reply is treated like "off", so the state closes.
                case "error":
                    adLocState = AdLocState.Close;
                    break;
                default:
                    // The split only reads the prefix. The body may hold more colons, so the full
                    // string is kept and the prefix is removed with Replace.
                    string[] results = result.Split(':');
                    if (results[0].Equals("value"))
                    {
                        TJLog("===== 互推比例 =====\n" + result);
                        // Replace removes every "value:" in the string, not only the leading one.
                        result = result.Replace("value:", string.Empty);
                        // Uses the invariant culture, so "0.3" reads the same on every locale; a
                        // malformed value throws out of this callback.
                        miniAdsValue = float.Parse(result, CultureInfo.InvariantCulture);
                    }
                    else if (results[0].Equals("extra"))
                    {
                        TJLog("===== 额外配置 =====\n" + result);
                        // Clearing first makes extraDic reflect only this message. SetValue parses
                        // the same string separately to fill the static fields.
                        extraDic.Clear();
                        // Gets the string with its prefix still on; SetValue strips the prefix
                        // itself.
                        SetValue(result);
                        result = result.Replace("extra:", string.Empty);
                        try
                        {
                            // Expects a JSON array of objects such as
                            // [{"adType":"banner","adRate":0.5}]. If the body is not an array,
                            // objList is null and the outer catch ends the parse quietly. The same
                            // happens if an element is not an object; entries added before that
                            // point stay in extraDic.
                            List<object> objList = TJMiniJSON.Json.Deserialize(result) as List<object>;
                            for (int i = 0; i < objList.Count; i++)
                            {
                                Dictionary<string, object> objDic = objList[i] as Dictionary<string, object>;
                                // Entries missing either key are skipped. adRate is stored as the
                                // deserialized object and is not converted to a float.
                                if (objDic.ContainsKey("adType") && objDic.ContainsKey("adRate"))
                                {
                                    try
                                    {
                                        // Add throws on a repeated adType or on a name outside
                                        // AdType. The inner catch drops only that entry, so the
                                        // loop goes on and the first value for a repeated type is
                                        // kept.
                                        extraDic.Add((AdType)System.Enum.Parse(typeof(AdType), objDic["adType"].ToString()), objDic["adRate"]);
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                            }

                            if (extraDic.ContainsKey(AdType.aliRed))
                            {
                                // The stored adRate for aliRed is passed as text to
                                // TJTools.CopyString.
                                TJTools.Instance.CopyString(extraDic[AdType.aliRed].ToString());
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    break;
            }
            // Logs the state after every callback, including value and extra messages, which do
            // not change it.
            TJLog("广告开关回调：" + adLocState.ToString());
        }

        /// <summary>
        /// Returns UnInit until the first on, off or error reply.
        /// </summary>
        public AdLocState GetAdLocState()
        {
            return adLocState;
        }
        /// <summary>
        /// strList is cleared at each call, so only the newest message's entries are applied; the
        /// last value for a format in it wins.
        /// </summary>
        List<string> strList = new List<string>();
        /// <summary>
        /// Remembers the most recent adType of the message so the next adRate goes to that format;
        /// an adRate before any known adType, or after an unknown one such as aliRed, is ignored.
        /// </summary>
        string flag = string.Empty;

        /// <summary>
        /// Parses the extra message without a JSON parser. It strips brackets, braces and quotes,
        /// splits on commas, then walks the key:value pairs in order. Example:
        /// extra:[{"adType":"banner","adRate":0.5}] becomes "adType:banner" and "adRate:0.5". That
        /// creates banner and sets its Value to 0.5.
        /// </summary>
        public void SetValue(string str)
        {
            string st = str.Replace("extra:", string.Empty);
            // A bare "extra:" leaves all static fields as they were.
            if (st != string.Empty)
            {
                try
                {
                    strList.Clear();
                    flag = string.Empty;
                    // A comma inside a value splits it in two. For a value containing ':', strs[1]
                    // below keeps only the text between the first and second colons.
                    string[] ss = st.Replace("[", string.Empty).Replace("]", string.Empty).Split(',');
                    for (int i = 0; i < ss.Length; i++)
                    {
                        strList.Add(ss[i].Replace("{", string.Empty).Replace("}", string.Empty).Replace("\"", string.Empty));
                    }
                    foreach (var item in strList)
                    {
                        string[] strs = item.Split(':');
                        if (strs[0] == "adType")
                        {
                            switch (strs[1])
                            {
                                case "banner":
                                    // Each adType entry replaces the field with a new object whose
                                    // Value is 0 until an adRate follows. Formats not named in the
                                    // message keep their earlier objects.
                                    banner = new ADTypeValue();
                                    banner.AdType = ADTypeA.Banner;
                                    flag = "b";
                                    break;
                                case "inters":
                                    inters = new ADTypeValue();
                                    inters.AdType = ADTypeA.Inters;
                                    flag = "i";
                                    break;
                                case "splash":
                                    splash = new ADTypeValue();
                                    splash.AdType = ADTypeA.Splash;
                                    flag = "s";
                                    break;
                                case "video":
                                    video = new ADTypeValue();
                                    video.AdType = ADTypeA.Video;
                                    flag = "v";
                                    break;
                                case "rewardVideo":
                                    rewardVideo = new ADTypeValue();
                                    rewardVideo.AdType = ADTypeA.RewardVideo;
                                    flag = "r";
                                    break;
                                default:
                                    // An unknown type clears flag, so a following adRate is not
                                    // applied to the previous format.
                                    flag = string.Empty;
                                    break;
                            }
                        }
                        else if (strs[0] == "adRate")
                        {
                            // An adRate that comes before any adType finds flag empty and is
                            // ignored.
                            switch (flag)
                            {
                                case "b":
                                    // A malformed number throws to the catch, which stops the
                                    // loop. Pairs after it are not applied, while those before it
                                    // keep their new values.
                                    banner.Value = float.Parse(strs[1], CultureInfo.InvariantCulture);
                                    break;
                                case "i":
                                    inters.Value = float.Parse(strs[1], CultureInfo.InvariantCulture);
                                    break;
                                case "s":
                                    splash.Value = float.Parse(strs[1], CultureInfo.InvariantCulture);
                                    break;
                                case "v":
                                    video.Value = float.Parse(strs[1], CultureInfo.InvariantCulture);
                                    break;
                                case "r":
                                    rewardVideo.Value = float.Parse(strs[1], CultureInfo.InvariantCulture);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    Debug.Log("广告比例解析成功");
                }
                catch (System.Exception ex)
                {
                    // Failures are only logged; fields already replaced in this call stay
                    // replaced.
                    Debug.Log("广告比例解析错误:" + ex.Message);
                }
            }
            else
            {
                Debug.Log("未使用广告动态比例");
            }
        }
    }
}
