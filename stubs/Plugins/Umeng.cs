// Stand-in for the Umeng analytics plugin's GA class (level and bonus events). Each call is
// printed and recorded; nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Umeng
{
    public static class GA
    {
        public enum BonusSource
        {
            Source2, Source3, Source4, Source5, Source6, Source7
        }

        // Stand-in only: every call, as "GA.<Method>(<args>)".
        public static List<string> Calls = new List<string>();

        public static void FinishLevel(string level) { Record("FinishLevel", level); }

        public static void FailLevel(string level) { Record("FailLevel", level); }

        public static void Bonus(string item, double amount, double price, BonusSource source)
        {
            Record("Bonus", item, amount.ToString(CultureInfo.InvariantCulture), price.ToString(CultureInfo.InvariantCulture), source.ToString());
        }

        private static void Record(string method, params string[] args)
        {
            string text = "GA." + method + "(" + string.Join(", ", args) + ")";
            Console.WriteLine("Umeng: " + text);
            Calls.Add(text);
        }
    }
}
