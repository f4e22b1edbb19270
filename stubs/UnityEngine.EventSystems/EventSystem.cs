// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current event system and the selected
// object. There is no UI raycasting in the console host, so no pointer is ever over a UI object.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        public bool IsPointerOverGameObject() => false;

        protected virtual void OnEnable() { current = this; }

        protected virtual void OnDisable()
        {
            if (current == this) current = null;
        }
    }
}
