// Stand-in for Unity's UnityEngine.UI.Graphic, MaskableGraphic and CanvasUpdate: the base of what a UI draws
// (Image, Text, TextMeshPro's texts): a tint colour; nothing is drawn. CanvasUpdate is only named (by
// TMPro.ITextElement).
namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
    }

    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
