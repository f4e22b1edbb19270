// Stand-in for Unity's UnityEngine.Renderer and SpriteRenderer: what is drawn and how (sprite, tint);
// nothing is drawn. Reading `material` gives the renderer its own copy, as in Unity.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material instanceMaterial;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        public Material material
        {
            get
            {
                if (instanceMaterial == null || instanceMaterial != sharedMaterial)
                {
                    instanceMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    instanceMaterial.name = (sharedMaterial != null ? sharedMaterial.name : "Default") + " (Instance)";
                    sharedMaterial = instanceMaterial;
                }
                return instanceMaterial;
            }
            set { sharedMaterial = value; instanceMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
