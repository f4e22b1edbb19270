// Stand-in for Unity's art assets: Texture, Texture2D (pixels kept as raw bytes), TextureFormat, Sprite
// (a region of a texture), Material (colour and texture offset/scale per property), AudioClip and Font.
// Resources gives blank placeholders of them made with the parameterless constructors.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] data;

        public Texture2D() { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        public void LoadRawTextureData(byte[] data) { this.data = (byte[])data.Clone(); }
        public byte[] GetRawTextureData() => data == null ? new byte[0] : (byte[])data.Clone();
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>The pivot in pixels from the rect's corner, as in Unity.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot * rect.size, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
            foreach (var kv in source.scales) scales[kv.Key] = kv.Value;
        }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
        public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out var v) ? v : Vector2.one;
    }

    public class AudioClip : Object { }

    public class Font : Object { }
}
