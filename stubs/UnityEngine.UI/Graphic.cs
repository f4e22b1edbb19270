// Stand-in for Unity's UnityEngine.UI.Graphic, MaskableGraphic, ICanvasElement and CanvasUpdate: the base
// of what a UI draws (Image, Text, TextMeshPro's texts): a tint colour and a material; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
        Prelayout = 0,
        Layout = 1,
        PostLayout = 2,
        PreRender = 3,
        LatePreRender = 4,
        MaxUpdateValue = 5,
    }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
    }

    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        Color m_Color = Color.white;
        Material m_Material;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get => m_Material; set => m_Material = value; }
        public virtual bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();

        public virtual void Rebuild(CanvasUpdate update) { }
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }
}
