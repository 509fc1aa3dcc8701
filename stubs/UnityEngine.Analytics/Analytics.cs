// Stand-in for UnityEngine.Analytics (not the real Unity Analytics): custom events are recorded in Host.AnalyticsEvents, nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok }

	public static class Analytics {
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Host.AnalyticsEvents.Add((customEventName, eventData));
			return AnalyticsResult.Ok;
		}
	}
}
