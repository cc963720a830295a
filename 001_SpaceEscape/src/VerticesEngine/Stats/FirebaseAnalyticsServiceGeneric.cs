/*
 * Implements the analytics interface with empty methods, so every event and user id is discarded;
 * vxAnalytics uses it on non-Android builds.
 */
using System.Collections.Generic;
namespace VerticesEngine.Stats
{
	public class FirebaseAnalyticsServiceGeneric : IFirebaseAnalyticsService
    {
		public void LogEvent(string eventId)
        {

        }

        public void LogEvent(string eventId, string paramName, string value)
        {
        }

        public void SetUserId(string userId)
        {
            
        }

        public void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
        }
    }
}
