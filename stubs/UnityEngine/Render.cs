// Stand-in for the Unity engine: cameras, textures that hold pixels (with a real PNG encoder), renderers, assets, audio.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        internal int w, h;
        internal Color32[] pixels;
        public int width { get { return w; } }
        public int height { get { return h; } }

        internal void Allocate(int width, int height)
        {
            w = width; h = height;
            pixels = new Color32[Math.Max(0, width * height)];
        }
        internal void Fill(Color32 c) { for (int i = 0; i < pixels.Length; i++) pixels[i] = c; }
    }

    public class Texture2D : Texture
    {
        readonly TextureFormat format;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Allocate(width, height);
        }

        /// <summary>
        /// This does nothing here, because ReadPixels and EncodeToPNG use the pixel array directly
        /// and the mipmap argument is ignored, whereas Unity's Apply uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }

        // Copies a block of the active render texture (a black screen when none) to (destX, destY); y counts up from the bottom.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Texture src = RenderTexture.active;
            if (src == null)
            {
                src = new Texture();
                src.Allocate(Screen.width, Screen.height);
                src.Fill(new Color32(0, 0, 0, 255));
            }
            int sx = (int)source.x, sy = (int)source.y, sw = (int)source.width, sh = (int)source.height;
            for (int y = 0; y < sh; y++)
                for (int x = 0; x < sw; x++)
                {
                    int fx = sx + x, fy = sy + y, tx = destX + x, ty = destY + y;
                    if (fx < 0 || fy < 0 || fx >= src.w || fy >= src.h || tx < 0 || ty < 0 || tx >= w || ty >= h) continue;
                    pixels[ty * w + tx] = src.pixels[fy * src.w + fx];
                }
        }

        // A real PNG: 8-bit RGB (RGB24) or RGBA, rows from the top, zlib-compressed, with CRC32 per chunk.
        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int bpp = alpha ? 4 : 3;
            var raw = new byte[(w * bpp + 1) * h];
            int p = 0;
            for (int y = h - 1; y >= 0; y--)
            {
                raw[p++] = 0;
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    raw[p++] = c.r; raw[p++] = c.g; raw[p++] = c.b;
                    if (alpha) raw[p++] = c.a;
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            Put(ihdr, 0, (uint)w); Put(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static uint[] crcTable;
        static void Chunk(Stream s, string type, byte[] data)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            var head = new byte[8];
            Put(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8; i++) crc = crcTable[(crc ^ head[i]) & 0xFF] ^ (crc >> 8);
            foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            var tail = new byte[4];
            Put(tail, 0, crc ^ 0xFFFFFFFFu);
            s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(tail, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { Allocate(width, height); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;

        public static Camera main { get { return Engine.Live<Camera>().Find(c => c.enabled && c.tag == "MainCamera"); } }
        public static Camera[] allCameras { get { return Engine.Live<Camera>().FindAll(c => c.enabled).ToArray(); } }

        /// <summary>
        /// Only the target texture is filled with the background colour and no scene is drawn,
        /// whereas Unity renders everything the camera sees.
        /// </summary>
        public void Render() { if (targetTexture != null) targetTexture.Fill(backgroundColor); }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } }
    }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh; }

    public class Sprite : Object { }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Collision { }

    public static class Resources
    {
        /// <summary>
        /// The returned operation is already done and nothing is unloaded, whereas Unity frees
        /// unused assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        public bool isPlaying { get { return playing && enabled && gameObject.activeInHierarchy; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        /// <summary>
        /// Pause behaves the same as Stop here, whereas Unity keeps the playback position so that
        /// UnPause resumes from it.
        /// </summary>
        public void Pause() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
