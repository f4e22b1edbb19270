// Stand-in for Unity's UnityEngine.UI.Text: a UI label (its string); nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
