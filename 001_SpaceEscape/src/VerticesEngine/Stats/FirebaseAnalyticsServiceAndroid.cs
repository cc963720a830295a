/*
 * Forwards analytics calls to Firebase Analytics on Android, getting the instance from
 * Game.Activity's base context on every call. Both shorter LogEvent overloads route through the
 * dictionary overload. That overload copies each pair into a Bundle as strings, or sends no bundle
 * when the dictionary is null.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using Android.OS;
using Microsoft.Xna.Framework;
using static Microsoft.Xna.Framework.Game;

namespace VerticesEngine.Stats
{
    public class FirebaseAnalyticsServiceAndroid : IFirebaseAnalyticsService
    {

        public void LogEvent(string eventId)
        {
            LogEvent(eventId, null);
        }

        /// <summary>
        /// A null paramName makes the dictionary initializer throw ArgumentNullException before
        /// anything is logged.
        /// </summary>
        public void LogEvent(string eventId, string paramName, string value)
        {
            LogEvent(eventId, new Dictionary<string, string>()
            {
                { paramName, value}
            });
        }

        public void SetUserId(string userId)
        {
            FirebaseAnalytics.GetInstance(Game.Activity.BaseContext).SetUserId(userId);
        }

        public void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            FirebaseAnalytics instance = FirebaseAnalytics.GetInstance(Game.Activity.BaseContext);

            // With no parameters the event is sent with a null bundle rather than an empty one.
            if (parameters == null)
            {
                instance.LogEvent(eventId, null);
                return;
            }

            Bundle bundle = new Bundle();
            foreach (KeyValuePair<string, string> param in parameters)
            {
                bundle.PutString(param.Key, param.Value);
            }
            instance.LogEvent(eventId, bundle);
        }
    }
}
