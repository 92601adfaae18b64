// Stand-in for Firebase Analytics: events go to the console and to LoggedEvents.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        private Parameter(string name, object value) { Name = name; Value = value; }
        public Parameter(string name, string value) : this(name, (object)value) { }
        public Parameter(string name, long value) : this(name, (object)value) { }
        public Parameter(string name, double value) : this(name, (object)value) { }

        public string Name { get; }
        public object Value { get; }
    }

    public static class FirebaseAnalytics
    {
        public static List<(string Name, Parameter[] Parameters)> LoggedEvents { get; } = new();

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            // Unlike the real LogEvent, nothing reaches Firebase; each event is only kept in
            // LoggedEvents and printed.
            LoggedEvents.Add((name, parameters));
            Debug.Log("Analytics event " + name + ": " + string.Join(", ", parameters.Select(p => p.Name + "=" + p.Value)));
        }
    }
}
