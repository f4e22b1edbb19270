// Stand-in for Unity's UnityEngine.UI.Text: a UI label (its string, font and size); nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
    }
}
