// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: only the type that a pointer event is made
// with. The console host has no UI raycasting and sends its pointer events itself, with no event system.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
