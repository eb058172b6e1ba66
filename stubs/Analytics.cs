// Stand-in for the two analytics SDKs the game reports to (YouDie, Store_Main): each call writes
// the line it would send through Debug.Log and keeps it in Sent for tests to read.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string Name;
        internal readonly long Value;

        /// <summary>
        /// Takes only a long value; Firebase's Parameter also has string and double constructors.
        /// </summary>
        public Parameter(string _name, long _value)
        {
            Name = _name;
            Value = _value;
        }
    }

    public static class FirebaseAnalytics
    {
        public static List<string> Sent = new List<string>();

        public static void SetUserProperty(string _name, string _value)
        {
            Send("SetUserProperty " + _name + "=" + _value);
        }

        public static void LogEvent(string _name, params Parameter[] _params)
        {
            string line = "LogEvent " + _name;
            foreach (Parameter p in _params)
                line += " " + p.Name + "=" + p.Value;
            Send(line);
        }

        static void Send(string _line)
        {
            _line = "FirebaseAnalytics." + _line;
            Debug.Log(_line);
            Sent.Add(_line);
        }
    }
}

namespace UnityEngine.Analytics.Experimental
{
    public static class AnalyticsEvent
    {
        public static List<string> Sent = new List<string>();

        public static void IAPTransaction(string _context, float _price, string _itemId, string _itemType, string _level)
        {
            string line = "AnalyticsEvent.IAPTransaction " + _context + " " + _price.ToString(CultureInfo.InvariantCulture)
                + " " + _itemId + " " + _itemType + " " + _level;
            Debug.Log(line);
            Sent.Add(line);
        }
    }
}
