// Stand-in for Unity's UnityEngine.Canvas and CanvasGroup: the root of a UI and a group's raycast flag;
// nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>The camera of a ScreenSpaceCamera or WorldSpace canvas; null for an overlay.</summary>
        public Camera worldCamera { get; set; }

        /// <summary>Layouts are not computed here: nothing to bring up to date.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }
}
