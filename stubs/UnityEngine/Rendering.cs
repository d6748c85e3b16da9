// Stand-in for Unity: rendering, audio, animation and download types as plain holders of the members
// the scripts use; nothing is drawn or played. Own code, not Unity's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Cubemap : Texture { public int renderCount; }
    public class Sprite : Object { }
    public class Font : Object { public Font(string name) { this.name = name; } }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool vlastni;
        /// <summary>Reading it gives the renderer its own copy, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (!vlastni && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); vlastni = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; vlastni = false; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Color backgroundColor = Color.black;
        public static Camera main
        {
            get { return EngineHost.AktivniKomponenty().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
        public bool RenderToCubemap(Cubemap cubemap)
        {
            cubemap.renderCount++;
            Debug.Log("Camera.RenderToCubemap: " + cubemap.name);
            return true;
        }
    }

    public class Light : Behaviour { public float intensity = 1f; }

    public static class RenderSettings { public static Color fogColor = Color.gray; }

    public static class QualitySettings
    {
        public static int antiAliasing;
        static int uroven;
        public static int GetQualityLevel() { return uroven; }
        /// <summary>
        /// Only the index is stored, with no range check, and antiAliasing keeps its value. Unity
        /// applies the chosen level's settings, antiAliasing included.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { uroven = index; }
        internal static void Reset() { antiAliasing = 0; uroven = 0; }
    }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public int oneShotCount;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        /// <summary>
        /// The delay is ignored and playback counts as started at once, where Unity waits the given
        /// number of samples.
        /// </summary>
        public void Play(ulong delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShotCount++; }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, float> floaty = new Dictionary<string, float>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetFloat(string name, float value) { floaty[name] = value; }
        public float GetFloat(string name) { float v; return floaty.TryGetValue(name, out v) ? v : 0f; }
    }

    /// <summary>Reads file: addresses from disk (a relative one beside the program) and http: ones through HttpClient.</summary>
    public class WWW
    {
        static readonly HttpClient klient = new HttpClient();
        readonly Task<byte[]> uloha;
        byte[] data;
        string chyba;

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) data = File.ReadAllBytes(new Uri(url).LocalPath);
                else if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) data = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, url.Substring(5)));
                else uloha = klient.GetByteArrayAsync(url);
            }
            catch (Exception ex) { chyba = ex.Message; data = new byte[0]; }
        }

        public bool isDone { get { return uloha == null || uloha.IsCompleted; } }
        public byte[] bytes
        {
            get
            {
                if (data == null && uloha != null && uloha.IsCompleted)
                {
                    if (uloha.IsCompletedSuccessfully) data = uloha.Result;
                    else { chyba = uloha.Exception?.GetBaseException().Message ?? "canceled"; data = new byte[0]; }
                }
                return data ?? new byte[0];
            }
        }
        public string error { get { byte[] b = bytes; return chyba; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// The size is a fixed 8 by 8 whenever any bytes arrived and 0 by 0 otherwise, without
        /// decoding them. Unity decodes the image and takes the size from it.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(bytes.Length > 0 ? 8 : 0, bytes.Length > 0 ? 8 : 0); } }
    }
}
