// Stand-in for the Unity engine's AndroidJavaObject, the bridge to the game's Java plugins (ads,
// analytics, share, billing, device tools), which are not here. Each call is printed and recorded;
// Call<T> answers what the host set. Only billing answers back by itself (see Call).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // Stand-in only: every constructor and call, as "<class>.<method>(<args>)".
        public static List<string> Calls = new List<string>();

        // Stand-in only: when true, billing reports "success" instead of "fail" (tests only).
        public static bool BillingPays;

        // Stand-in only: classes whose construction throws, as when a plugin is missing.
        public static HashSet<string> Unavailable = new HashSet<string>();

        private static readonly Dictionary<string, string> answers = new Dictionary<string, string>();

        private readonly string className;
        private string callbackObject, callbackMethod;

        public AndroidJavaObject(string className, params object[] args)
        {
            if (Unavailable.Contains(className))
                throw new Exception("AndroidJavaObject: class not found: " + className);
            this.className = className;
            Record("new " + className, args);
        }

        // Stand-in only: what Call<T> returns for that class and method.
        public static void SetAnswer(string className, string method, string value)
        {
            answers[className + "." + method] = value;
        }

        public void Call(string method, params object[] args)
        {
            Record(className + "." + method, args);
            Handle(method, args);
        }

        public T Call<T>(string method, params object[] args)
        {
            Record(className + "." + method, args);
            Handle(method, args);
            string value;
            if (!answers.TryGetValue(className + "." + method, out value)) return default(T);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void CallStatic(string method, params object[] args)
        {
            Record(className + "." + method, args);
            Handle(method, args);
        }

        // setCallBack(objectName, methodName) is remembered; a billing "pay" answers at once
        // through it, as Unity's UnitySendMessage would deliver it.
        private void Handle(string method, object[] args)
        {
            if (method == "setCallBack" && args != null && args.Length >= 2)
            {
                callbackObject = Convert.ToString(args[0]);
                callbackMethod = Convert.ToString(args[1]);
            }
            else if (method == "pay" && callbackObject != null)
            {
                GameObject target = GameObject.Find(callbackObject);
                if (target != null) target.SendMessage(callbackMethod, BillingPays ? "success" : "fail");
            }
        }

        private static void Record(string what, object[] args)
        {
            string text = what + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
            Console.WriteLine("Android: " + text);
            Calls.Add(text);
        }

        internal static void ClearState()
        {
            Calls.Clear();
            answers.Clear();
            BillingPays = false;
            Unavailable.Clear();
        }
    }
}
