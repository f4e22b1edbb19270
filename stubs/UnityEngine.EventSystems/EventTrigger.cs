// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger: a list of entries, each the event type that
// it answers to. The scripts only look at the entries; the host calls the buttons' methods itself.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerClick = 4,
    }

    public class EventTrigger : MonoBehaviour
    {
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();
    }
}
