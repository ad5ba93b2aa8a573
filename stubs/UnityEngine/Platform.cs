// Stand-in for Unity's platform services: Application, Debug (standard output), Screen (from the
// player arguments -screen-width and -screen-height), PlayerPrefs (a JSON file beside the build),
// Resources (src/Resources copied beside the build; ScriptableObjects as JSON), WWW, XRSettings
// and PlayableDirector. Not Unity's code; only the members that the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Always true here, while Unity reports false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying => true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width { get; private set; } = Argument("-screen-width", 1920);
        public static int height { get; private set; } = Argument("-screen-height", 1080);
        public static ScreenOrientation orientation { get; set; } = width > height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        /// <summary>
        /// The fullscreen argument is ignored and the new size applies at once, while Unity applies
        /// a resolution change only after the current frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        private static int Argument(string name, int fallback)
        {
            string[] args = Environment.GetCommandLineArgs();
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length && int.TryParse(args[i + 1], out int value) ? value : fallback;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static Dictionary<string, int> prefs;

        private static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file))
            : new Dictionary<string, int>();

        /// <summary>
        /// Each SetInt and DeleteKey writes the file at once, while Unity keeps changes in memory
        /// until Save is called or the player quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Prefs));
    }

    public static class Resources
    {
        private static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue((path, systemTypeInstance), out Object asset))
            {
                return asset;
            }
            string file = Path.Combine(root, path) + (systemTypeInstance == typeof(Sprite) ? ".png" : systemTypeInstance == typeof(AudioClip) ? ".wav" : ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            if (systemTypeInstance == typeof(Sprite))
            {
                Texture2D texture = new Texture2D(0, 0, TextureFormat.DXT1, false);
                texture.ReadPng(File.ReadAllBytes(file));
                asset = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            else if (systemTypeInstance == typeof(AudioClip))
            {
                asset = new AudioClip();
            }
            else
            {
                asset = ScriptableObject.CreateInstance(systemTypeInstance);
                using JsonDocument json = JsonDocument.Parse(File.ReadAllText(file));
                foreach (JsonProperty property in json.RootElement.EnumerateObject())
                {
                    FieldInfo field = systemTypeInstance.GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    Type type = field.FieldType;
                    field.SetValue(asset, type.IsEnum ? Enum.Parse(type, property.Value.GetString())
                        : typeof(Object).IsAssignableFrom(type) ? Load(property.Value.GetString(), type)
                        : property.Value.Deserialize(type));
                }
            }
            asset.name = Path.GetFileName(path);
            return loaded[(path, systemTypeInstance)] = asset;
        }

        /// <summary>Every asset of the type in the folder at path, in name order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(root, path);
            return !Directory.Exists(folder) ? new T[0] : Directory.GetFiles(folder)
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(path + "/" + Path.GetFileNameWithoutExtension(f), typeof(T)))
                .OfType<T>()
                .ToArray();
        }
    }

    /// <summary>Reads a file: URL, or an http: one on this machine, at once.</summary>
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient http = new HttpClient();
        private readonly byte[] bytes;

        /// <summary>
        /// The whole download happens in the constructor and blocks, and keepWaiting is always
        /// false, whereas Unity's WWW loads in the background over later frames.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                bytes = url.StartsWith("file:") ? File.ReadAllBytes(new Uri(url).LocalPath) : http.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public override bool keepWaiting => false;
        public string error { get; }

        public Texture2D texture
        {
            get
            {
                Texture2D texture = new Texture2D(0, 0, TextureFormat.DXT1, false);
                LoadImageIntoTexture(texture);
                return texture;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture) => texture.ReadPng(bytes);

        /// <summary>
        /// Empty here, while Unity's Dispose aborts a download that is still running.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static string loadedDeviceName => string.Empty;
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    /// <summary>Its time runs while it plays; there is no timeline to evaluate.</summary>
    public sealed class PlayableDirector : Behaviour
    {
        public double time { get; set; }
        public PlayState state { get; private set; }

        public void Play() => state = PlayState.Playing;

        public void Stop()
        {
            state = PlayState.Paused;
            time = 0;
        }

        public void Evaluate() { }

        private void Update()
        {
            if (state == PlayState.Playing)
            {
                time += Time.deltaTime;
            }
        }
    }
}
