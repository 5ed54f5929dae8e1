// Stand-in for Prime31's Flurry analytics plug-in (FlurryAnalytics): records every event logged, with a
// copy of its parameters, and every timed event ended.
using System.Collections.Generic;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static readonly List<(string name, Dictionary<string, string> parameters, bool timed)> events = new List<(string, Dictionary<string, string>, bool)>();
		public static readonly List<string> endedTimedEvents = new List<string>();

		public static void Reset() { events.Clear(); endedTimedEvents.Clear(); }

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed = false) =>
			events.Add((eventName, parameters == null ? null : new Dictionary<string, string>(parameters), isTimed));
		public static void endTimedEvent(string eventName) => endedTimedEvents.Add(eventName);
	}
}
