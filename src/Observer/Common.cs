/*
 * Static helpers wrap Unity's logging and assertions in methods marked Conditional, so each call,
 * arguments included, is compiled away unless the caller's build defines DEBUG (logging) or ASSERT
 * (assertions).
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace Observer
{
    public class Common
    {
        [Conditional("DEBUG")]
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        [Conditional("DEBUG")]
        public static void Log(string format, params object[] args)
        {
            Debug.LogFormat(format, args);
        }

        [Conditional("DEBUG")]
        public static void LogWarning(object message, Object context)
        {
            Debug.LogWarning(message, context);
        }

        [Conditional("DEBUG")]
        public static void LogWarning(Object context, string format, params object[] args)
        {
            Debug.LogWarningFormat(context, format, args);
        }

        /// <summary>
        /// Logs only when the condition is false, so the condition states what is expected:
        /// Warning(count &gt; 0, msg) stays silent while count is 3 and logs when count is 0.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Warning(bool condition, object message)
        {
            if (condition) return;
            Debug.LogWarning(message);
        }

        [Conditional("DEBUG")]
        public static void Warning(bool condition, object message, Object context)
        {
            if (condition) return;
            LogWarning(message, context);
        }

        [Conditional("DEBUG")]
        public static void Warning(bool condition, Object context, string format, params object[] args)
        {
            if (condition) return;
            LogWarning(context, format, args);
        }

        /// <summary>
        /// Assertions use their own ASSERT symbol, so they can be switched on or off apart from the
        /// DEBUG logging.
        /// </summary>
        [Conditional("ASSERT")]
        public static void Assert(bool condition)
        {
            Debug.Assert(condition);
        }

        [Conditional("ASSERT")]
        public static void Assert(bool condition, string message)
        {
            Debug.Assert(condition, message);
        }

        [Conditional("ASSERT")]
        public static void Assert(bool condition, string format, params object[] args)
        {
            // The message is formatted on every call, even when the condition holds, so a format
            // with more placeholders than args throws FormatException.
            Debug.Assert(condition, string.Format(format, args));
        }
    }
}
