using System.Collections.Generic;

namespace VerticesEngine.Stats
{
    public static class vxAnalytics
    {
        private static IFirebaseAnalyticsService service;

        /// <summary>
        /// Init must run before any other member, since every call goes through service and throws
        /// while it is null.
        /// </summary>
        public static void Init()
        {
#if ANDROID
            service = new FirebaseAnalyticsServiceAndroid();
#else
            service = new FirebaseAnalyticsServiceGeneric();
#endif
        }

        public static void LogEvent(string eventId)
        {
            service.LogEvent(eventId);
        }

        public static void LogEvent(string eventId, string paramName, string value)
        {
            service.LogEvent(eventId, paramName, value);
            // Only this overload also writes the event to the console.
            vxConsole.WriteLine("[VX_ANALYTICS] Logging Event: " + eventId + "::" + paramName + ":" + value);
        }

        public static void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            service.LogEvent(eventId, parameters);
        }

        public static void SetUserId(string userId)
        {
            service.SetUserId(userId);
        }
    }
}
