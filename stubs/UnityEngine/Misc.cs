// Stand-in for the rest of the Unity engine the game calls (not Unity itself): sprites and
// renderers as blank placeholders, Animator events, audio, camera, PlayerPrefs, Resources, WWW,
// Application, Debug and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A blank placeholder picture: a name and a size in world units.</summary>
    public class Sprite : Object
    {
        internal Vector2 size;
        public Sprite(string name, float width = 1, float height = 1) { this.name = name; size = new Vector2(width, height); }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Bounds bounds => new Bounds { size = new Vector3(sprite.size.x * transform.localScale.x, sprite.size.y * transform.localScale.y) };
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Plays no picture; each time it is enabled on an active object it sends each event's message after the event's time, as a clip would.</summary>
    public class Animator : Behaviour
    {
        public List<(float time, string message)> events = new List<(float, string)>();
        int run;
        internal override void On()
        {
            int mine = ++run;
            foreach (var e in events)
                Engine.Later(this, e.time, 0, () => { if (run == mine && on && go.activeInHierarchy) Engine.Send(go, e.message); });
        }
        internal override void Off() => run++;
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    /// <summary>Screen units are world units here, so ScreenToWorldPoint is the identity.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
    }

    /// <summary>Kept in memory and saved to playerprefs.json beside the program.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
        static Dictionary<string, JsonElement> data = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
            : new Dictionary<string, JsonElement>();

        static void Set(string key, object value) { data[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value);
        public static string GetString(string key, string defaultValue = "") =>
            data.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) =>
            data.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteAll() { data.Clear(); Save(); }
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(data));
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.json (or .txt) beside the program; null when there is none.</summary>
        public static Object Load(string path)
        {
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    /// <summary>HTTP GET through HttpClient; the http_proxy setting, read at each request, routes it.</summary>
    public class WWW : CustomYieldInstruction
    {
        readonly Task<string> task;
        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) };
            task = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) }.GetStringAsync(url);
        }
        public bool isDone => task.IsCompleted;
        public string text => task.IsCompletedSuccessfully ? task.Result : "";
        public string error => task.IsFaulted ? task.Exception.InnerException.Message : null;
        /// <summary>Waits up to the request's timeout once, so the frame after the request sees the answer.</summary>
        public override bool keepWaiting
        {
            get { ((Task)task).ContinueWith(_ => { }).Wait(); return !isDone; }
        }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
        public static void Quit() => Engine.Quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
}
