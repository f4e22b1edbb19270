// Stand-in for Unity's UnityEngine.UI.Image: a UI picture (its sprite); nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }
}
