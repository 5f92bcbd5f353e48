/*
 * Turns JSON text into plain .NET values. LitJson parses the text, and the resulting JsonData tree
 * is walked recursively, each node becoming a list, dictionary or scalar.
 */
using System.Collections.Generic;
using LitJson;

namespace TJMiniJSON
{
    /// <summary>
    /// JSON text to plain values: arrays become List&lt;object&gt;, objects
    /// Dictionary&lt;string, object&gt;, numbers long or double, then string, bool and null.
    /// LitJson does the parsing.
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return Convert(JsonMapper.ToObject(json));
        }

        static object Convert(JsonData data)
        {
            // A null node gives null, so a null element stays null inside the list or dictionary
            // built around it.
            if (data == null)
            {
                return null;
            }
            if (data.IsArray)
            {
                List<object> list = new List<object>();
                // Elements are converted recursively, so nested arrays and objects become nested
                // lists and dictionaries.
                for (int i = 0; i < data.Count; i++)
                {
                    list.Add(Convert(data[i]));
                }
                return list;
            }
            if (data.IsObject)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                // Each key's value is converted recursively in the same way as array elements.
                foreach (string key in data.Keys)
                {
                    dict[key] = Convert(data[key]);
                }
                return dict;
            }
            if (data.IsString)
            {
                return (string)data;
            }
            if (data.IsBoolean)
            {
                return (bool)data;
            }
            // Doubles are checked before integers. An int is widened to long, so every integral
            // number comes back as long: 5 gives 5L, never an int.
            if (data.IsDouble)
            {
                return (double)data;
            }
            if (data.IsInt)
            {
                return (long)(int)data;
            }
            if (data.IsLong)
            {
                return (long)data;
            }
            // Any other kind of node gives null.
            return null;
        }
    }
}
