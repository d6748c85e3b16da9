// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics), with no network: a custom
// event is written to the log and kept in `events`.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        InvalidData
    }

    /// <summary>
    /// One custom event as it was sent.
    /// </summary>
    public class CustomEventRecord
    {
        public string name;
        public Dictionary<string, object> data;
    }

    public static class Analytics
    {
        public static readonly List<CustomEventRecord> events = new List<CustomEventRecord>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName))
            {
                return AnalyticsResult.InvalidData;
            }
            CustomEventRecord record = new CustomEventRecord();
            record.name = customEventName;
            record.data = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
            events.Add(record);

            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> pair in record.data)
            {
                parts.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("Analytics: " + customEventName + " {" + string.Join(", ", parts) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
