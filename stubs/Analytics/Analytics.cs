// Stand-in for Unity Analytics (UnityEngine.Analytics): CustomEvent records the event in memory and logs it.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        // Every event sent since the start or the last ResetForTest, oldest first (not Unity API).
        public static readonly List<(string name, Dictionary<string, object> data)> SentEvents = new List<(string name, Dictionary<string, object> data)>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            SentEvents.Add((customEventName, data));

            var text = new System.Text.StringBuilder("Analytics.CustomEvent: " + customEventName);
            foreach (var pair in data)
            {
                text.Append("; " + pair.Key + " = " + pair.Value);
            }
            Debug.Log(text.ToString());
        }

        // Not Unity API: forgets the recorded events.
        public static void ResetForTest()
        {
            SentEvents.Clear();
        }
    }
}
