// Stand-in for the Unity engine's textures, sounds, animation, particles, cameras and immediate-mode GUI. Nothing
// is drawn or heard: textures keep their pixels (PNG in and out for the avatars), audio sources keep their state
// over game time, cameras map screen to world for an orthographic view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
        /// <summary>
        /// The format and mipmap arguments are ignored: pixels are always kept as one Color per
        /// pixel with no mipmaps, whereas Unity stores the texture in the format asked for.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            resize(width, height);
        }

        void resize(int w, int h)
        {
            base.width = w;
            base.height = h;
            pixels = new Color[w * h];
        }

        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge here, whereas Unity clamps or
        /// repeats them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of texture");
            colors.CopyTo(pixels, 0);
        }
        /// <summary>
        /// Apply does nothing here, because there is no GPU copy to upload to, unlike in Unity.
        /// </summary>
        public void Apply(bool updateMipmaps = true) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>Reads a PNG (8-bit RGB or RGBA, not interlaced); false if the data is not one.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                int w, h;
                Color[] read = Png.decode(data, out w, out h);
                resize(w, h);
                pixels = read;
                return true;
            }
            catch (Exception) { return false; }
        }

        public byte[] EncodeToPNG() { return Png.encode(pixels, width, height); }
    }

    /// <summary>The PNG subset that Texture2D reads and writes (zlib through System.IO.Compression).</summary>
    static class Png
    {
        static readonly byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        internal static byte[] encode(Color[] pixels, int w, int h)
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(signature, 0, 8);
            var ihdr = new byte[13];
            writeBigEndian(ihdr, 0, w); writeBigEndian(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6;
            chunk(png, "IHDR", ihdr);
            chunk(png, "IDAT", z.ToArray());
            chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        internal static Color[] decode(byte[] data, out int w, out int h)
        {
            if (data == null || data.Length < 8 || !data.Take(8).SequenceEqual(signature)) throw new FormatException("not a PNG");
            int pos = 8, colorType = 0;
            w = h = 0;
            var idat = new MemoryStream();
            while (pos + 8 <= data.Length)
            {
                int len = readBigEndian(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IHDR") { w = readBigEndian(data, pos + 8); h = readBigEndian(data, pos + 12); colorType = data[pos + 17]; }
                else if (type == "IDAT") idat.Write(data, pos + 8, len);
                else if (type == "IEND") break;
                pos += 12 + len;
            }
            int bpp = colorType == 6 ? 4 : colorType == 2 ? 3 : throw new FormatException("unsupported PNG");
            idat.Position = 0;
            var raw = new MemoryStream();
            using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
            byte[] b = raw.ToArray();
            int stride = w * bpp;
            var prev = new byte[stride];
            var pixels = new Color[w * h];
            for (int row = 0; row < h; row++)
            {
                int filter = b[row * (stride + 1)];
                var cur = new byte[stride];
                Array.Copy(b, row * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? cur[i - bpp] : 0, up = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int p = a + up - c, pa = Math.Abs(p - a), pb = Math.Abs(p - up), pc = Math.Abs(p - c);
                    int add = filter == 1 ? a : filter == 2 ? up : filter == 3 ? (a + up) / 2 : filter == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? up : c) : 0;
                    cur[i] = (byte)(cur[i] + add);
                }
                for (int x = 0; x < w; x++)
                    pixels[(h - 1 - row) * w + x] = new Color32(cur[x * bpp], cur[x * bpp + 1], cur[x * bpp + 2], bpp == 4 ? cur[x * bpp + 3] : (byte)255);
                prev = cur;
            }
            return pixels;
        }

        static void chunk(Stream s, string type, byte[] body)
        {
            var head = new byte[4];
            writeBigEndian(head, 0, body.Length);
            s.Write(head, 0, 4);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(body, 0, body.Length);
            uint crc = crc32(t.Concat(body));
            writeBigEndian(head, 0, (int)crc);
            s.Write(head, 0, 4);
        }

        static uint crc32(IEnumerable<byte> bytes)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte x in bytes)
            {
                c ^= x;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }

        static void writeBigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static int readBigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    }

    /// <summary>A sound: a blank placeholder of fixed length, as the game's art is not here.</summary>
    public class AudioClip : Object
    {
        /// <summary>
        /// Length is settable and defaults to 0.5 seconds, whereas Unity's AudioClip.length is
        /// read-only and comes from the sound data.
        /// </summary>
        public float length { get; set; } = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        float endsAt = -1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public bool isPlaying { get { return endsAt >= 0 && (loop || Engine.time < endsAt); } }
        public void Play() { endsAt = Engine.time + (clip != null ? clip.length : 0f); }
        public void Stop() { endsAt = -1f; }
    }

    /// <summary>A legacy animation: plays for a fixed time, as its clips are art that is not here.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        float endsAt = -1f;
        public bool isPlaying { get { return Engine.time < endsAt; } }
        /// <summary>
        /// The animation always plays for 0.5 seconds and returns true, whereas Unity returns false
        /// when there is no default clip to play.
        /// </summary>
        public bool Play() { endsAt = Engine.time + 0.5f; return true; }
        public void Stop() { endsAt = -1f; }
        /// <summary>
        /// Enumerating always yields nothing, whereas Unity yields the component's AnimationState
        /// objects.
        /// </summary>
        public IEnumerator GetEnumerator() { return Enumerable.Empty<object>().GetEnumerator(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only this system starts, whereas Unity's Play() defaults to withChildren true and also
        /// starts child systems.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) p.isPlaying = true;
        }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera is orthographic with size 1 by default, whereas a new Unity camera is
        /// perspective with an orthographic size of 5.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float depth { get; set; }
        public float aspect { get { return (Screen.width * rect.width) / (Screen.height * rect.height); } }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
            }
        }

        /// <summary>
        /// The orthographic mapping is always used, even when orthographic is false, whereas Unity
        /// uses a perspective projection in that case.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            return transform.TransformPoint(Vector3.Scale(local, inverse(transform.lossyScale)));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Vector3.Scale(transform.InverseTransformPoint(position), transform.lossyScale);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z));
        }

        static Vector3 inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; set; } = new GUIStyle();
    }

    public sealed class GUILayoutOption { }

    /// <summary>Immediate-mode GUI: nothing is drawn, so no button is ever pressed.</summary>
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        /// <summary>
        /// The height is ignored and a blank option is returned.
        /// </summary>
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}
