// Stand-in for Unity's UnityEngine.Canvas, RenderMode and CanvasGroup: the root of a UI and a group's
// alpha and input flags; nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        /// <summary>The camera of a ScreenSpaceCamera or WorldSpace canvas; null for an overlay.</summary>
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }

        /// <summary>Layouts are not computed here: nothing to bring up to date.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
