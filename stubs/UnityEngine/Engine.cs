// Stand-in for the Unity engine (not Unity's code): the frame loop, messages, coroutines, invokes,
// scenes with their builders, prefabs, the fill rule for serialized references, and the user-call guard.
// The host and the tests drive it; game code never calls Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.CrashLog;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Length of one frame in seconds (fixed, so runs are repeatable).</summary>
        public static float FrameLength = 1f / 30f;
        internal static bool buildingAsset, building;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Scheduled> scheduled = new List<Scheduled>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<Type, ScriptableObject> assets = new Dictionary<Type, ScriptableObject>();
        static string pendingScene;

        class Scheduled
        {
            public float due, repeat = -1f;
            public MonoBehaviour owner;
            public string method;
            public Action action;
        }

        // ---- objects ----------------------------------------------------------------------------
        internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }
        internal static IEnumerable<GameObject> Roots() { return roots.Where(g => !g.destroyed).ToList(); }
        internal static IEnumerable<GameObject> SceneObjects() { return Roots().SelectMany(r => r.Subtree()).Where(g => !g.destroyed); }

        /// <summary>Runs an action at the start of the next frame (a plug-in's callbacks, one frame after their cause).</summary>
        public static void NextFrame(Action action)
        {
            // A call between frames (a user's input) belongs to the coming frame, so its answer comes in the one after.
            nextFrame.Add(new KeyValuePair<int, Action>(Time.frameCount + (inStep ? 1 : 2), action));
        }
        static readonly List<KeyValuePair<int, Action>> nextFrame = new List<KeyValuePair<int, Action>>();
        static bool inStep;

        /// <summary>Calls the method of that name on every MonoBehaviour of the active objects, as a plug-in's
        /// SendMessage to all does (a receiver may take the arguments or none); what a receiver throws is logged.</summary>
        public static void SendToAll(string methodName, params object[] args)
        {
            foreach (var mb in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                var m = FindMethod(mb.GetType(), methodName);
                if (m == null) continue;
                var count = m.GetParameters().Length;
                if (count != 0 && count != args.Length) continue;
                try { m.Invoke(mb, count == 0 ? new object[0] : args); }
                catch (TargetInvocationException e) { Report(e.InnerException); }
            }
        }

        /// <summary>Calls a script's method by name with the given arguments (private ones too), if it has one.</summary>
        public static void CallMethod(MonoBehaviour target, string methodName, params object[] args)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>A builder's AddComponent with the inspector's values: <paramref name="set"/> runs before the fill rule and Awake.</summary>
        public static T AddComponent<T>(GameObject go, Action<T> set) where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObjectRef = go;
            go.components.Add(c);
            set(c);
            Added(c);
            return c;
        }

        internal static void Added(Component c)
        {
            var go = c.gameObject;
            if (go.isAsset)
            {
                if (building || buildingAsset) Fill(c);
                return;
            }
            if (building) Fill(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (go.activeInHierarchy) Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null);
            }
            if (mb.isActiveAndEnabled && !mb.destroyed) CallMessage(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                if (nowActive) Wake(mb);
                else
                {
                    if (mb.enabled && mb.awoken) CallMessage(mb, "OnDisable", null);
                    StopCoroutines(mb, c => true);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool nowEnabled)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (nowEnabled) Wake(mb);
            else if (mb.awoken) CallMessage(mb, "OnDisable", null);
        }

        internal static void MarkDestroy(Object o) { if (!o.destroyPending) { o.destroyPending = true; pendingDestroy.Add(o); } }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                // As in Unity, every script of the object hears OnDisable and OnDestroy while all its parts are still there.
                Notify(g.components.OfType<MonoBehaviour>().Where(mb => !mb.destroyed).ToList(), g.activeInHierarchy);
                foreach (var c in g.components.ToList()) DestroyComponent(c);
                g.transform.parent?.children.Remove(g.transform);
                roots.Remove(g);
                g.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && !mb.destroyed) Notify(new[] { mb }, c.gameObject.activeInHierarchy);
                DestroyComponent(c);
            }
            else o.destroyed = true;
        }

        static void Notify(IList<MonoBehaviour> scripts, bool wasActive)
        {
            foreach (var mb in scripts.Where(mb => wasActive && mb.enabled && mb.awoken)) CallMessage(mb, "OnDisable", null);
            foreach (var mb in scripts.Where(mb => mb.awoken)) CallMessage(mb, "OnDestroy", null);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                CancelInvokes(mb, null);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        // ---- messages -----------------------------------------------------------------------------
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 2).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methodCache[(type, name)] = m;
        }

        /// <summary>Calls a Unity message by name (private ones too); what it throws is logged, as Unity does.</summary>
        internal static object CallMessage(MonoBehaviour target, string name, object arg, bool rethrow = false)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            var args = m.GetParameters().Length == 0 ? new object[0] : new[] { arg };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) when (!rethrow)
            {
                Report(e.InnerException);
                return null;
            }
        }

        /// <summary>Runs a call made on a user's behalf (a button press, a typed command): what escapes it is
        /// logged and handed to the crash reporter, and the program goes on.</summary>
        public static void UserCall(Action call)
        {
            try { call(); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            Debug.LogException(e);
            CrashReporting.Report(e);
        }

        // ---- coroutines and invokes ---------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); Finish(c); return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                if (y is WaitForSeconds ws) c.until = Time.time + ws.seconds;
                c.waitFrame = Time.frameCount;
                return;
            }
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            var y = c.wait;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (y == null) return c.waitFrame < Time.frameCount;
            if (y is WaitForSeconds) return Time.time >= c.until;
            if (y is Coroutine other) return other.done;
            if (y is WWW www) return www.Finish();
            return c.waitFrame < Time.frameCount;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
                if (!c.done && !c.owner.destroyed && Ready(c, endOfFrame)) Advance(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            scheduled.Add(new Scheduled { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void Schedule(float due, Action action) { scheduled.Add(new Scheduled { due = due, action = action }); }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            scheduled.RemoveAll(s => s.owner == owner && (method == null || s.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return scheduled.Any(s => s.owner == owner && s.method == method); }

        static void RunInvokes()
        {
            foreach (var s in scheduled.Where(s => s.due <= Time.time).OrderBy(s => s.due).ToList())
            {
                if (!scheduled.Contains(s)) continue;
                if (s.repeat > 0f) s.due += s.repeat; else scheduled.Remove(s);
                if (s.action != null) s.action();
                else if (!s.owner.destroyed) CallMessage(s.owner, s.method, null);
            }
        }

        // ---- the frame loop ---------------------------------------------------------------------------
        /// <summary>Runs one frame: Start, Update, invokes, coroutines, LateUpdate, end of frame, destroys, scene load.</summary>
        public static void Step()
        {
            // Unlike Unity, where a frame's delta time is measured, each frame here advances time
            // by the fixed FrameLength, so a run gives the same times every time.
            Time.Advance(FrameLength);
            inStep = true;
            try { StepFrame(); }
            finally { inStep = false; }
        }

        /// <summary>
        /// Unlike Unity's player loop, this frame has no FixedUpdate, physics or rendering step:
        /// only Start, Update and LateUpdate reach scripts, with callbacks, invokes and coroutines
        /// run between them.
        /// </summary>
        static void StepFrame()
        {
            foreach (var mb in behaviours.ToList())
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) { mb.started = true; CallMessage(mb, "Start", null); }
            // What arrives for the frame (network messages, a server's answer) is handled as a script's Update does: after the Starts.
            var due = nextFrame.Where(a => a.Key <= Time.frameCount).ToList();
            nextFrame.RemoveAll(a => a.Key <= Time.frameCount);
            foreach (var action in due) UserCall(action.Value);
            foreach (var mb in behaviours.ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) CallMessage(mb, "Update", null);
            RunInvokes();
            RunCoroutines(false);
            foreach (var mb in behaviours.ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) CallMessage(mb, "LateUpdate", null);
            RunCoroutines(true);
            foreach (var o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.EndFrame();
            if (pendingScene != null) LoadSceneNow();
        }

        // ---- scenes, prefabs, assets ------------------------------------------------------------------
        public static string AssetsPath = Environment.GetEnvironmentVariable("SMOKEHEAD_ASSETS") ?? FindAssets();
        public static string ActiveScene { get; private set; } = "";
        public static int ActiveSceneIndex { get { return scenes.FindIndex(s => s.Key == ActiveScene); } }

        static string FindAssets()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var p = Path.Combine(dir.FullName, "001_Mirinia", "Assets");
                if (Directory.Exists(p)) return p;
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "001_Mirinia", "Assets");
        }

        /// <summary>Registers a scene's builder; the build index is the order of registration.</summary>
        public static void RegisterScene(string name, Action builder) { scenes.Add(new KeyValuePair<string, Action>(name, builder)); }
        public static string SceneName(int index) { return scenes[index].Key; }
        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Loads a scene at once (the host's start): the non-kept objects go, the builder runs.</summary>
        public static void LoadSceneNow(string name) { pendingScene = name; LoadSceneNow(); }
        static void LoadSceneNow()
        {
            var name = pendingScene;
            pendingScene = null;
            var scene = scenes.FirstOrDefault(s => s.Key == name);
            if (scene.Key == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (var g in roots.Where(g => !g.persistent).ToList()) DestroyNow(g);
            ActiveScene = name;
            Time.LevelLoaded();
            building = true;
            try { scene.Value(); }
            finally { building = false; }
            SceneManagement.SceneManager.RaiseLoaded(name);
        }

        /// <summary>Builds a prefab (an object kept out of the scene, as an asset) and registers it under its Resources path.</summary>
        public static GameObject RegisterPrefab(string path, Action<GameObject> build)
        {
            buildingAsset = true;
            try
            {
                var go = new GameObject(Path.GetFileName(path));
                build(go);
                prefabs[path] = go;
                return go;
            }
            finally { buildingAsset = false; }
        }
        /// <summary>The prefab registered under a Resources path, or null.</summary>
        public static GameObject Prefab(string path) { prefabs.TryGetValue(path, out var p); return p; }

        /// <summary>The project's one asset of a ScriptableObject type: Assets/&lt;Type&gt;.json where it exists, else blank.</summary>
        public static ScriptableObject Asset(Type type)
        {
            if (assets.TryGetValue(type, out var a)) return a;
            a = ScriptableObject.CreateInstance(type);
            assets[type] = a;
            ApplyJson(a, type.Name);
            // An asset's own slots for another project asset (one with a JSON file) point at that one asset.
            foreach (var f in SerializedFields(type))
                if (f.GetValue(a) == null && typeof(ScriptableObject).IsAssignableFrom(f.FieldType) && File.Exists(Path.Combine(AssetsPath, f.FieldType.Name + ".json")))
                    f.SetValue(a, Asset(f.FieldType));
            return a;
        }

        /// <summary>A fresh object holding the inspector's values of its type (Assets/&lt;Type&gt;.json), outside any scene.</summary>
        public static T Read<T>() where T : class
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            ApplyJson(o, typeof(T).Name);
            return o;
        }

        internal static bool ApplyJson(object target, string typeName)
        {
            var file = Path.Combine(AssetsPath, typeName + ".json");
            if (!File.Exists(file)) return false;
            Serialization.Populate(File.ReadAllText(file), target);
            return true;
        }

        /// <summary>Forgets every object, scene, prefab, asset, coroutine and setting of the run (tests start clean).</summary>
        public static void Reset()
        {
            foreach (var g in roots.ToList()) DestroyNow(g);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); scheduled.Clear(); pendingDestroy.Clear(); nextFrame.Clear();
            scenes.Clear(); prefabs.Clear(); assets.Clear(); pendingScene = null; ActiveScene = "";
            Time.Reset();
            PlayerPrefs.Open(Environment.GetEnvironmentVariable("SMOKEHEAD_PLAYERPREFS"));
            CrashReporting.Clear();
        }

        // ---- the fill rule: what a scene file would give a component's serialized fields ---------------------
        /// <summary>The fields the inspector shows (and a scene file holds) of a script or asset type, its base classes' included.</summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsDefined(typeof(HideInInspector)) && !f.IsInitOnly)
                        yield return f;
        }

        /// <summary>
        /// Unity leaves a serialized reference that the inspector did not assign as null; this rule
        /// gives every empty slot a value instead (see FillValue), and then the type's JSON file,
        /// if one exists, sets the inspector's values.
        /// </summary>
        static void Fill(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                var value = f.GetValue(c);
                // A destroyed Unity object counts as empty here too, through the Object truth
                // test, so such a slot is filled again.
                if (value != null && !(value is Object uo && !uo)) continue;
                var filled = FillValue(c, f.FieldType, f.Name);
                if (filled != null) f.SetValue(c, filled);
            }
            ApplyJson(c, c.GetType().Name);
        }

        /// <summary>
        /// A missing GameObject gets a new inactive child named after the field; a missing
        /// component is looked up in the prefab's own tree or in the scene, and a new child
        /// carrying one is made if none is found. Unity would leave any of these slots null.
        /// </summary>
        static object FillValue(Component owner, Type type, string fieldName)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) return Asset(type);
            if (type == typeof(GameObject))
            {
                var go = new GameObject(fieldName);
                go.transform.SetParent(owner.transform);
                go.SetActive(false);
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type == typeof(Transform) || type == typeof(RectTransform)) return null;
                var found = owner.gameObject.isAsset ? owner.transform.root.GetComponentsInChildren<Component>(true).FirstOrDefault(type.IsInstanceOfType)
                    : Object.FindObjectOfType(type) ?? SceneObjects().SelectMany(g => g.components).FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
                if (found != null || type.IsAbstract) return found;
                var child = new GameObject(fieldName);
                child.transform.SetParent(owner.transform);
                return child.AddComponent(type);
            }
            // Other Unity assets such as sprites, clips and materials get a blank object named
            // after the slot, where Unity would give null.
            if (typeof(Object).IsAssignableFrom(type)) return type.IsAbstract ? null : Placeholder(type, fieldName);
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsClass && !type.IsAbstract && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
            return null;
        }

        /// <summary>A blank art asset (sprite, texture, clip, material) named after its slot or path.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // ---- Instantiate: a copy of the object tree with its components' fields ------------------------
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                foreach (var f in AllFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var wasAsset = buildingAsset;
            buildingAsset = true;
            GameObject clone;
            try { clone = CopyTree(srcGo, map); }
            finally { buildingAsset = wasAsset; }
            clone.name = srcGo.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var f in AllFields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            if (position.HasValue) clone.transform.localPosition = position.Value;
            if (rotation.HasValue) clone.transform.localRotation = rotation.Value;
            if (parent != null) clone.transform.SetParent(parent, false);
            foreach (var g in clone.Subtree()) g.isAsset = wasAsset;
            if (!wasAsset)
            {
                if (parent == null) AddRoot(clone);
                foreach (var g in clone.Subtree().ToList())
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        behaviours.Add(mb);
                        if (g.activeInHierarchy) Wake(mb);
                    }
            }
            return original is GameObject ? (Object)clone : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.selfActive = src.selfActive;
            var t = go.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            map[src] = go; map[src.transform] = t;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }

        /// <summary>A copied field's value as Unity's copy gives it: references into the copied tree point at the copies;
        /// arrays, lists, structs and [Serializable] classes are copied with their contents remapped the same way.</summary>
        static object Remap(object value, Dictionary<Object, Object> map, int depth = 0)
        {
            if (value == null || depth > 7) return value;
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = value.GetType();
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Remap(item, map, depth + 1));
                return copy;
            }
            bool composite = type.IsValueType ? !type.IsPrimitive && !type.IsEnum && type.Namespace != "System" : type.IsSerializable && type != typeof(string) && !type.FullName.StartsWith("System.");
            if (!composite) return value;
            var clone = type.IsValueType ? value : Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(clone, Remap(f.GetValue(value), map, depth + 1));
            return clone;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int waitFrame;
        internal bool done;
    }
}
