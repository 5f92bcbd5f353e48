using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace BelviNia.EvviTec.Analyze
{
    /// <summary>
    /// Analytics over com.tjanalyze.Main, which forwards to the services whose keys it gets.
    /// </summary>
    public class TJAnalyze : AnalyzeBase
    {
        /// <summary>
        /// keys: channel, umeng, talkingData, reyun; a missing key is null in its place.
        /// </summary>
        public void Init(string[] keys)
        {
            jo = new AndroidJavaObject("com.tjanalyze.Main");
            jo.Call("init", new object[] { keys[0], keys[1], keys[2], keys[3] });
        }

        /// <summary>
        /// The parameters go to Java as a JSON object, or null.
        /// </summary>
        public void Events(string eventName, Dictionary<string, string> dict)
        {
            jo.Call("events", new object[] { eventName, dict == null ? null : JsonMapper.ToJson(dict) });
        }

        public void EventsBegin(string eventName)
        {
            jo.Call("eventsBegin", new object[] { eventName });
        }

        public void EventsEnd(string eventName)
        {
            jo.Call("eventsEnd", new object[] { eventName });
        }

        public void Pay(string price, string productDes, string productAmount)
        {
            jo.Call("payEvent", new object[] { price, productDes, productAmount });
        }

        public void Economy(string itemName, string itemAmount, string itemTotalPrice)
        {
            jo.Call("economy", new object[] { itemName, itemAmount, itemTotalPrice });
        }

        public void Quest(string questId, string questStatus, string questType)
        {
            jo.Call("quest", new object[] { questId, questStatus, questType });
        }

        public void QuitGame()
        {
            jo.Call("quitGame");
        }
    }
}
