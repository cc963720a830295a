/*
 * Contract for logging Firebase analytics events, with an event ID alone, with one named string
 * parameter or with several, plus setting the user ID.
 */
using System.Collections.Generic;

namespace VerticesEngine.Stats
{
    public interface IFirebaseAnalyticsService
    {
        void LogEvent(string eventId);

        void LogEvent(string eventId, string paramName, string value);

        void LogEvent(string eventId, IDictionary<string, string> parameters);

        void SetUserId(string userId);
    }
}
