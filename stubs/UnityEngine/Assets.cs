// Engine stand-in (not Unity): assets and Resources. Resources.Load reads
// Application.dataPath + "/Resources" (.txt/.xml/.json as TextAsset, .wav as AudioClip, .png as
// Texture2D) and the prefabs that the host registers. Textures hold pixels and encode real PNG
// files (through BigGustave); rendering is not rebuilt, so a frame read back is blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BigGustave;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (EngineHost.prefabs.TryGetValue(path, out prefab)) return prefab;
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                Object asset = LoadFile(file);
                if (type.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Application.dataPath, "Resources", path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f)
                .Select(LoadFile).OfType<T>().ToArray();
        }

        // The same asset object for each load of one file, as in Unity.
        static Object LoadFile(string file)
        {
            Object asset;
            if (cache.TryGetValue(file, out asset)) return asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".txt":
                case ".xml":
                case ".json":
                    asset = new TextAsset(File.ReadAllText(file));
                    break;
                case ".wav":
                    asset = AudioClip.FromWav(File.ReadAllBytes(file));
                    break;
                case ".png":
                    asset = Texture2D.FromPng(File.ReadAllBytes(file));
                    break;
                // Any other extension, including .ogg and .mp3 audio, loads as nothing here,
                // whereas Unity imports those files as assets.
                default:
                    return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            cache[file] = asset;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }

        // The length comes from the header: data size over bytes per second.
        internal static AudioClip FromWav(byte[] wav)
        {
            int channels = 1, rate = 1, bits = 16, dataSize = 0;
            for (int i = 12; i + 8 <= wav.Length;)
            {
                string id = Encoding.ASCII.GetString(wav, i, 4);
                int size = BitConverter.ToInt32(wav, i + 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(wav, i + 10);
                    rate = BitConverter.ToInt32(wav, i + 12);
                    bits = BitConverter.ToInt16(wav, i + 22);
                }
                else if (id == "data") dataSize = size;
                i += 8 + size + (size & 1);
            }
            return new AudioClip { length = (float)dataSize / (rate * channels * bits / 8) };
        }
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture2D : Object
    {
        [NonSerialized] byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new byte[width * height * 4];
        }

        public int width { get; private set; }
        public int height { get; private set; }
        public TextureFormat format { get; private set; }

        internal static Texture2D FromPng(byte[] data)
        {
            Png png = Png.Open(data);
            Texture2D tex = new Texture2D(png.Width, png.Height);
            for (int y = 0; y < png.Height; y++)
                for (int x = 0; x < png.Width; x++)
                {
                    // PNG rows run top down, texture rows bottom up.
                    Pixel p = png.GetPixel(x, png.Height - 1 - y);
                    tex.Set(x, y, p.R, p.G, p.B, p.A);
                }
            return tex;
        }

        void Set(int x, int y, byte r, byte g, byte b, byte a)
        {
            int i = (y * width + x) * 4;
            pixels[i] = r;
            pixels[i + 1] = g;
            pixels[i + 2] = b;
            pixels[i + 3] = a;
        }

        // Reads from the finished frame, which the stand-in leaves black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                    Set(destX + x, destY + y, 0, 0, 0, 255);
        }

        /// <summary>
        /// Empty here, where Unity uploads the changed pixels to the GPU; with nothing drawn there
        /// is nothing to upload.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            PngBuilder builder = PngBuilder.Create(width, height, alpha);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = (y * width + x) * 4;
                    builder.SetPixel(new Pixel(pixels[i], pixels[i + 1], pixels[i + 2], alpha ? pixels[i + 3] : (byte)255, false), x, height - 1 - y);
                }
            return builder.Save();
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored, and the sprite keeps only the texture's name, not
            // the texture itself as a Unity sprite does.
            return new Sprite { name = texture.name };
        }
    }

    public class Font : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    // No shader runs, so its values go nowhere.
    public class Material : Object
    {
        public Material(Shader shader) { name = shader.name; }

        public void SetVector(string name, Vector4 value) { }
    }

    public enum RenderTextureFormat { ARGB32, Default }

    public class RenderTexture : Object
    {
        /// <summary>
        /// The depth is dropped, and the format stays ARGB32, the enum's first value, where Unity's
        /// three-argument constructor uses RenderTextureFormat.Default.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }
        public RenderTextureFormat format { get; private set; }

        /// <summary>
        /// Each call makes a new texture, where Unity hands back released ones from a pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depthBuffer) { format = format };
        }

        /// <summary>
        /// Does nothing, since nothing is pooled here.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    // No pixels are drawn.
    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest) { }
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }
}
