// Stand-in for Unity's UnityEngine.UI.Selectable: the base of the controls that the player sets (slider,
// toggle, dropdown, input field).
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
    }
}
