// Engine stand-in: the analytics service. Nothing is sent; each custom event is recorded with its data.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        internal static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
        }
    }
}
