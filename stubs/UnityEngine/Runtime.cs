// Stand-in for the Unity engine (not Unity's code): time, logging, application, PlayerPrefs, Resources,
// screen and input (no touches or keys), attributes, yield instructions and blank art assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0f; frameCount = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        public static bool Quiet;
        static void Write(string kind, object message) { if (!Quiet) Console.Error.WriteLine(kind + message); }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static string version { get; set; } = "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool IsQuitting { get; private set; }
        public static string persistentDataPath { get { return Path.GetTempPath(); } }
        public static void Quit() { IsQuitting = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        public static int loadedLevel { get { return Engine.ActiveSceneIndex; } }
        public static string loadedLevelName { get { return Engine.ActiveScene; } }
    }

    /// <summary>Kept in the JSON file the setting SMOKEHEAD_PLAYERPREFS names (written at each change); in memory when it is empty.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> values = new Dictionary<string, JToken>();
        static string file;
        /// <summary>The file the prefs are kept in; null when they are in memory.</summary>
        public static string File { get { return file; } }

        static PlayerPrefs() { Open(Environment.GetEnvironmentVariable("SMOKEHEAD_PLAYERPREFS")); }

        /// <summary>Reads the prefs from a file (null or empty: in memory, empty).</summary>
        public static void Open(string path)
        {
            file = string.IsNullOrEmpty(path) ? null : path;
            values = file != null && System.IO.File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(System.IO.File.ReadAllText(file)) ?? new Dictionary<string, JToken>()
                : new Dictionary<string, JToken>();
        }

        static void Set(string key, JToken value) { values[key] = value; Save(); }
        public static void Save()
        {
            if (file == null) return;
            var dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            System.IO.File.WriteAllText(file, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v.Type == JTokenType.Integer ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out var v) && (v.Type == JTokenType.Float || v.Type == JTokenType.Integer) ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v.Type == JTokenType.String ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>A registered prefab; an asset type's JSON; else a blank art placeholder named after the path.</summary>
        public static Object Load(string path, Type type)
        {
            var prefab = Engine.Prefab(path);
            if (prefab != null && type.IsAssignableFrom(typeof(GameObject))) return prefab;
            if (prefab != null && typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) return Engine.Asset(type);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            return Engine.Placeholder(type, path);
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var item = Load<T>(path);
            return item == null ? new T[0] : new[] { item };
        }
        public static void UnloadUnusedAssets() { }
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, AutoRotation = 5 }
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>The chosen graphics level; nothing is drawn.</summary>
    public static class QualitySettings
    {
        public static string[] names { get; } = { "Low", "Medium", "High" };
        static int level = 1;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13, R = 114, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>No device here: no touches, keys or axes.</summary>
    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index), "no touches"); }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>An axis the host moved for this frame ("Mouse X", "Mouse Y": a drag on the touch screen), else 0.</summary>
        public static float GetAxis(string axis) { return axes.TryGetValue(axis, out var value) ? value : 0f; }
        /// <summary>The host's touch screen: a drag moves the "Mouse X" and "Mouse Y" axes for the next frame.</summary>
        public static void Drag(float x, float y) { axes["Mouse X"] = x; axes["Mouse Y"] = y; }
        internal static void EndFrame() { axes.Clear(); }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool multiTouchEnabled { get; set; }
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    // ---- yield instructions ----
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float seconds;
        readonly float until;
        public WaitForSecondsRealtime(float time) { seconds = time; until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    // ---- blank art ----
    public class Texture : Object { public int width { get; set; } public int height { get; set; } }
    public class Texture2D : Texture { public Texture2D() { } public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Sprite : Object { public Texture2D texture { get; set; } = new Texture2D(); }
    public class Material : Object { public Color color { get; set; } = Color.white; public Texture mainTexture { get; set; } }
    public class AudioClip : Object { public float length { get; set; } }
    public class Mesh : Object { }

    /// <summary>How the inspector's values (Assets/&lt;Type&gt;.json) are read: as Unity serializes, the serialized fields by name,
    /// of engine objects and of [Serializable] classes.</summary>
    internal static class Serialization
    {
        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                bool unityRule = typeof(Object).IsAssignableFrom(objectType) || objectType.IsSerializable && !objectType.FullName.StartsWith("System.");
                if (!unityRule) return base.GetSerializableMembers(objectType);
                return Engine.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var properties = base.CreateProperties(type, memberSerialization);
                if (typeof(Object).IsAssignableFrom(type))
                {
                    // An asset's name is kept as Unity keeps it, in m_Name.
                    var name = base.CreateProperty(typeof(Object).GetProperty("name"), memberSerialization);
                    name.PropertyName = "m_Name";
                    properties.Add(name);
                }
                return properties;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };
        internal static void Populate(string json, object target) { JsonConvert.PopulateObject(json, target, settings); }
    }
}
