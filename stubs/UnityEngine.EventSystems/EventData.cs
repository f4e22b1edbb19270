// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData and PointerEventData: what a handler is
// told about a pointer event (where it is, where it was pressed, which button).
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }

        public EventSystem eventSystem { get; }
        public bool used { get; private set; }
        public void Use() { used = true; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2,
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
    }
}
