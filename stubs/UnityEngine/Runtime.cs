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
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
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
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v.Type == JTokenType.Integer ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v.Type == JTokenType.String ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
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
    }
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    /// <summary>The chosen graphics level; nothing is drawn.</summary>
    public static class QualitySettings
    {
        static int level = 1;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13, R = 114, Mouse0 = 323 }

    /// <summary>No device here: no touches, keys or axes.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return false; }
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>An axis the host moved for this frame ("Mouse X", "Mouse Y": a drag on the touch screen), else 0.</summary>
        public static float GetAxis(string axis) { return axes.TryGetValue(axis, out var value) ? value : 0f; }
        /// <summary>The host's touch screen: a drag moves the "Mouse X" and "Mouse Y" axes for the next frame.</summary>
        public static void Drag(float x, float y) { axes["Mouse X"] = x; axes["Mouse Y"] = y; }
        internal static void EndFrame() { axes.Clear(); }
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    // ---- yield instructions ----
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // ---- blank art ----
    public class Texture : Object { public int width { get; set; } public int height { get; set; } }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Material : Object { public Texture mainTexture { get; set; } }
    public class AudioClip : Object { }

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
