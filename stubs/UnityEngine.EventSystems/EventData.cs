// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData and PointerEventData: what a handler is
// told about a pointer event (where it was pressed).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 pressPosition { get; set; }
    }
}
