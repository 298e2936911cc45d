// Stand-in for the Unity engine (UnityEngine.dll): cameras, renderers, materials and textures. Nothing is
// drawn: textures hold real pixels (row 0 at the bottom), PNG is encoded and decoded for real through
// StbImageWriteSharp and StbImageSharp, and ReadPixels reads a blank (black) screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>
        /// Read-only here, and always the screen's width over height; in Unity, Camera.aspect can
        /// also be set, and the set ratio overrides the screen's until ResetAspect is called.
        /// </summary>
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // The camera-space point (x right, y up, z along forward) seen at a screen point, z units away.
        Vector3 ScreenToLocal(Vector3 p, float z)
        {
            float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
            if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
            return new Vector3(nx * TanHalf * aspect * z, ny * TanHalf * z, z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Quaternion r = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + r * ScreenToLocal(position, 0), r * Vector3.forward);
            return new Ray(transform.position, r * ScreenToLocal(position, 1));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ScreenToLocal(position, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = orthographic ? orthographicSize : TanHalf * local.z;
            return new Vector3((local.x / (w * aspect) + 1f) * 0.5f * Screen.width, (local.y / w + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    // Named textures, colours, texture scales and offsets.
    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            foreach (var p in source.textures) textures[p.Key] = p.Value;
            foreach (var p in source.colors) colors[p.Key] = p.Value;
            foreach (var p in source.offsets) offsets[p.Key] = p.Value;
            foreach (var p in source.scales) scales[p.Key] = p.Value;
        }

        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 v;
            return scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
    }

    // `material` is the renderer's own copy of `sharedMaterial`, made on first use, as in Unity.
    public class Renderer : Component
    {
        public bool enabled = true;
        Material _shared, _own;

        public Material sharedMaterial
        {
            get { return _shared; }
            set { _shared = value; _own = null; }
        }
        public Material material
        {
            get
            {
                if (_own == null)
                {
                    _own = _shared == null ? new Material() : new Material(_shared) { name = _shared.name + " (Instance)" };
                    _shared = _own;
                }
                return _own;
            }
        }

        internal override void OnCloned(Component original)
        {
            _own = null;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        /// <summary>
        /// Grows the array to fit any index, so an index past the end is accepted and any skipped
        /// positions stay at the origin. Unity's LineRenderer instead keeps positionCount (2 by
        /// default) and reports an out-of-range index as an error.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
        internal override void OnCloned(Component original)
        {
            base.OnCloned(original);
            positions = (Vector3[])positions.Clone();
        }
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Font font;
        public Material material = new Material();

        internal override void OnCloned(Component original) { material = new Material(material); }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        int w, h;
        Color32[] pixels;
        public TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = width;
            h = height;
            this.format = format;
            pixels = new Color32[width * height];
        }

        public override int width { get { return w; } }
        public override int height { get { return h; } }

        internal Texture2D Copy()
        {
            Texture2D t = new Texture2D(w, h, format, false) { name = name + "(Clone)" };
            t.pixels = (Color32[])pixels.Clone();
            return t;
        }

        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != pixels.Length) throw new UnityException("SetPixels32 called with invalid number of pixels in the array");
            Array.Copy(colors, pixels, pixels.Length);
        }
        public Color[] GetPixels() { return pixels.Select(p => (Color)p).ToArray(); }
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new UnityException("SetPixels called with invalid number of pixels in the array");
            for (int i = 0; i < pixels.Length; i++) pixels[i] = colors[i];
        }

        public bool Resize(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color32[width * height];
            return true;
        }

        /// <summary>
        /// These do nothing in this stub because the pixel array is itself the texture. In Unity,
        /// Apply uploads the changed pixels to the GPU and, by default, rebuilds the mipmaps.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        // The stand-in screen is blank: the pixels read are opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < w && destY + y < h) pixels[(destY + y) * w + destX + x] = new Color32(0, 0, 0, 255);
        }

        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[(h - 1 - y) * w + x];
                    int i = (y * w + x) * 4;
                    data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
                }
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        // Takes the image's own size, as Unity does.
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            w = image.Width;
            h = image.Height;
            pixels = new Color32[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int i = (y * w + x) * 4;
                    pixels[(h - 1 - y) * w + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }
}
