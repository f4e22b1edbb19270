// Stand-in for Unity's art assets: Texture, Texture2D, TextureFormat, Sprite (cut from a texture) and
// Material. Nothing is drawn, so no pixels are kept. Resources gives blank placeholders of them
// made with the parameterless constructors.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4,
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
        }

        public void LoadRawTextureData(byte[] data) { }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
        }

        public void SetTextureOffset(string name, Vector2 value) { }
        public void SetTextureScale(string name, Vector2 value) { }
    }
}
