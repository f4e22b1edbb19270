// Stand-in for Unity's UnityEngine.UI.Image: a UI picture (sprite, tint, fill amount); nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3,
        }

        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public Type type { get; set; } = Type.Simple;
        public bool preserveAspect { get; set; }

        /// <summary>How much of a Filled image shows, kept between 0 and 1.</summary>
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }
}
