// Stand-in for the Unity engine (part: UnityEngine.Analytics), written for this project from how src/
// calls it: the analytics service is the console.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        // Writes e.g. "Analytics: MissionStart {Mission Number =0, Completed=True}".
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            System.Console.Out.WriteLine("Analytics: " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}
