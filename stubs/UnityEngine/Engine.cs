// The part of the Unity engine's player that runs the game here: the registry of live objects, the life cycle
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, deferred
// Destroy, scenes loaded through builders that the console player registers, prefabs built the same way, and
// simulated time (a frame is a fixed step of game time, so runs repeat).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame.</summary>
        public const float FrameTime = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> behaviours = new List<Component>();
        static readonly List<Component> deferred = new List<Component>();
        static int deferDepth;
        static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static string pendingScene;
        static AsyncOperation pendingLoad;
        internal static bool buildingAsset;
        /// <summary>Runs before each frame's Update (Loom waits there for its worker threads).</summary>
        internal static Action beforeUpdate;

        /// <summary>Errors the game logged since the last <see cref="Reset"/>.</summary>
        public static readonly List<string> errors = new List<string>();
        /// <summary>URLs the game asked the device to open.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static string dataPath { get; private set; } = Path.Combine(Path.GetTempPath(), "game-data");
        public static string loadedLevelName { get; private set; } = "";
        public static bool quitRequested { get; private set; }

        /// <summary>Destroys every object, forgets scenes, prefabs and queues, and points the game's data at dataPath.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) destroyNow(go);
            objects.Clear(); behaviours.Clear(); deferred.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            scenes.Clear(); prefabBuilders.Clear(); prefabs.Clear(); errors.Clear(); openedUrls.Clear();
            deferDepth = 0; pendingScene = null; pendingLoad = null; buildingAsset = false;
            time = 0; frameCount = 0; loadedLevelName = ""; quitRequested = false;
            dataPath = persistentDataPath;
            Directory.CreateDirectory(dataPath);
            Input.reset();
            // A fixed seed makes every run draw the same numbers, unlike Unity, which seeds its
            // generator differently on each start.
            Random.InitState(1);
            PlayerPrefs.load();
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Registers a prefab that Resources.Load finds by path; it is built on first use.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

        /// <summary>Builds a prefab template: kept out of the scene, it only lives in its copies.</summary>
        public static GameObject Asset(Func<GameObject> build)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return build(); }
            finally { buildingAsset = was; }
        }

        internal static GameObject prefab(string path)
        {
            GameObject go;
            if (prefabs.TryGetValue(path, out go) && go != null) return go;
            Func<GameObject> build;
            if (!prefabBuilders.TryGetValue(path, out build)) return null;
            return prefabs[path] = Asset(build);
        }

        /// <summary>Loads a scene at once: the roots not kept by DontDestroyOnLoad go, the builder makes the new ones.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // The old roots go and the builder runs before this call returns, so code after it
            // already sees the new scene's objects; Unity finishes a scene loaded this way only on
            // the following frame.
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset && !go.destroyed) destroyNow(go);
            loadedLevelName = name;
            deferDepth++;
            try { build(); }
            finally { endDefer(); }
        }

        internal static AsyncOperation loadAsync(string name)
        {
            // The requested scene loads in endOfFrame of the same frame, all at once, while
            // Unity's asynchronous loads can spread their work over several frames.
            pendingScene = name;
            pendingLoad = new AsyncOperation();
            return pendingLoad;
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            frameCount++;
            time += FrameTime;
            runStarts();
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
            // times per rendered frame as its fixed timestep falls due.
            each("FixedUpdate");
            Physics.Simulate();
            if (beforeUpdate != null) beforeUpdate();
            each("Update");
            resumeCoroutines();
            runInvokes();
            each("LateUpdate");
            endOfFrame();
            Input.endFrame();
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames && !quitRequested; i++) Step();
        }

        /// <summary>Sends a message to every live behaviour, as the engine does for application events.</summary>
        public static void Broadcast(string message, object value = null)
        {
            foreach (Component c in behaviours.ToArray())
                if (c.awoken && !c.destroyed) send(c, message, value);
        }

        internal static void quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            quitRequested = true;
        }

        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(g => !g.destroyed && !g.isAsset && g.transform.parent == null).ToList(); }
        }

        internal static IEnumerable<GameObject> liveObjects() { return objects.Where(g => !g.destroyed && g.inScene).ToList(); }

        /// <summary>
        /// Gives each unset serialized GameObject or Component field of the components under root a blank child
        /// object of that type, as a scene holds them; arrays, values and prefab references stay for the builder.
        /// </summary>
        public static void FillBlanks(GameObject root)
        {
            foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                // The stand-ins' own optional references (a tween's eventReceiver…) stay unset, as in a scene.
                if (c.GetType().Assembly == typeof(Engine).Assembly) continue;
                foreach (FieldInfo f in serializedFields(c.GetType()))
                {
                    Type t = f.FieldType;
                    if (f.GetValue(c) as Object != null || t.IsAbstract) continue;
                    if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) continue;
                    var child = new GameObject(f.Name);
                    child.transform.parent = c.transform;
                    child.transform.localPosition = Vector3.zero;
                    object value = t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t);
                    f.SetValue(c, value);
                }
            }
        }

        // ---- registry and life cycle ----

        internal static void register(GameObject go) { objects.Add(go); }

        internal static void componentAdded(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            behaviours.Add(c);
            if (deferDepth > 0) { deferred.Add(c); return; }
            if (c.go.inScene && c.go.activeInHierarchy) wake(c);
        }

        static void endDefer()
        {
            if (--deferDepth > 0) return;
            Component[] list = deferred.ToArray();
            deferred.Clear();
            foreach (Component c in list)
                if (!c.destroyed && c.go.inScene && c.go.activeInHierarchy) wake(c);
        }

        static void wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                send(c, "Awake", null);
            }
            if (!c.destroyed && ((Behaviour)c).enabled && !c.enabledSent && c.go.activeInHierarchy)
            {
                c.enabledSent = true;
                send(c, "OnEnable", null);
            }
        }

        static void sleep(Component c)
        {
            if (!c.enabledSent) return;
            c.enabledSent = false;
            send(c, "OnDisable", null);
        }

        internal static void activeChanged(GameObject go, bool nowActive)
        {
            if (!go.inScene || deferDepth > 0) return;
            foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (c.destroyed) continue;
                if (nowActive && c.go.activeInHierarchy) wake(c);
                else if (!nowActive) sleep(c);
            }
        }

        internal static void enabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour) || b.go == null || !b.go.inScene || !b.awoken || !b.go.activeInHierarchy) return;
            if (b.enabled) wake(b); else sleep(b);
        }

        static void runStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = behaviours.Where(c => !c.started && c.awoken && !c.destroyed && ((Behaviour)c).enabled && c.go.activeInHierarchy).ToList();
                if (pending.Count == 0) return;
                foreach (Component c in pending)
                {
                    if (c.started || c.destroyed) continue;
                    c.started = true;
                    object result = call(c, "Start", null);
                    if (result is IEnumerator) startCoroutine((MonoBehaviour)c, (IEnumerator)result);
                }
            }
        }

        static void each(string message)
        {
            foreach (Component c in behaviours.ToArray())
                if (c.started && !c.destroyed && ((Behaviour)c).enabled && c.go.activeInHierarchy) send(c, message, null);
        }

        // ---- messages by name ----

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        static MethodInfo method(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (byName.TryGetValue(name, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return byName[name] = m;
        }

        /// <summary>Calls a method by name, as the engine does for its messages; false when there is none.</summary>
        internal static bool send(Component c, string name, object value)
        {
            if (method(c.GetType(), name) == null) return false;
            object result = call(c, name, value);
            if (result is IEnumerator && c is MonoBehaviour && name != "Start") startCoroutine((MonoBehaviour)c, (IEnumerator)result);
            return true;
        }

        internal static object call(Component c, string name, object value)
        {
            MethodInfo m = method(c.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static Type findType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        // ---- coroutines ----

        internal class CoroutineState
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Func<bool> ready;
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var handle = new Coroutine();
            var state = new CoroutineState { owner = owner, handle = handle };
            state.stack.Push(routine);
            step(state);
            if (!handle.done) coroutines.Add(state);
            return handle;
        }

        static void step(CoroutineState s)
        {
            while (true)
            {
                IEnumerator top = s.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    s.handle.done = true;
                    return;
                }
                if (!moved)
                {
                    s.stack.Pop();
                    if (s.stack.Count == 0) { s.handle.done = true; return; }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator) { s.stack.Push((IEnumerator)yielded); continue; }
                s.ready = until(yielded);
                return;
            }
        }

        static Func<bool> until(object yielded)
        {
            int frame = frameCount;
            if (yielded is WaitForSeconds)
            {
                float at = time + ((WaitForSeconds)yielded).seconds - 1e-4f;
                return () => time >= at;
            }
            if (yielded is Coroutine) return () => ((Coroutine)yielded).done;
            if (yielded is AsyncOperation) return () => ((AsyncOperation)yielded).isDone;
            if (yielded is WWW) return () => ((WWW)yielded).isDone;
            // Any other yielded value, null included, resumes after Update on the next frame; in
            // Unity WaitForEndOfFrame resumes in the same frame after rendering, and
            // WaitForFixedUpdate resumes after the next physics step.
            return () => frameCount > frame;
        }

        static void resumeCoroutines()
        {
            foreach (CoroutineState s in coroutines.ToArray())
            {
                if (s.handle.done) continue;
                if (s.owner == null || !s.owner.go.activeInHierarchy) { s.handle.done = true; continue; }
                if (s.ready()) step(s);
            }
            coroutines.RemoveAll(s => s.handle.done);
        }

        // ---- Invoke ----

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public float at, repeat;
            public bool cancelled;
        }

        internal static void invoke(MonoBehaviour owner, string name, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, name = name, at = time + delay - 1e-4f, repeat = repeat });
        }

        internal static void cancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in invokes)
                if (e.owner == (object)owner && (name == null || e.name == name)) e.cancelled = true;
        }

        static void runInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || time < e.at) continue;
                if (e.owner == null) { e.cancelled = true; continue; }
                if (e.repeat > 0) e.at += e.repeat; else e.cancelled = true;
                call(e.owner, e.name, null);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---- destruction ----

        internal static void destroyLater(Object obj, float delay)
        {
            toDestroy.Add(new KeyValuePair<Object, float>(obj, time + delay));
        }

        static void endOfFrame()
        {
            foreach (var pair in toDestroy.ToArray())
            {
                if (pair.Value > time + 1e-4f) continue;
                toDestroy.Remove(pair);
                if (pair.Key != null) destroyNow(pair.Key);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingLoad;
                pendingScene = null;
                LoadScene(name);
                op.isDone = true;
            }
        }

        internal static void destroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                if (c.go.inScene) { sleep(c); if (c.awoken) send(c, "OnDestroy", null); }
                c.destroyed = true;
                c.go.components.Remove(c);
                behaviours.Remove(c);
                return;
            }
            MonoBehaviour[] all = go.GetComponentsInChildren<MonoBehaviour>(true);
            if (go.inScene)
            {
                foreach (MonoBehaviour c in all) sleep(c);
                foreach (MonoBehaviour c in all) if (c.awoken && !c.destroyed) send(c, "OnDestroy", null);
            }
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.go.destroyed = true;
                foreach (Component c in t.go.components) c.destroyed = true;
                objects.Remove(t.go);
            }
            foreach (MonoBehaviour c in all) behaviours.Remove(c);
            go.transform.detach();
        }

        // ---- Instantiate ----

        internal static GameObject copy(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            deferDepth++;
            try
            {
                GameObject root = copyTree(source, null, map);
                root.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                {
                    var from = pair.Key as Component;
                    if (from == null || from is Transform) continue;
                    var to = (Component)pair.Value;
                    foreach (FieldInfo f in serializedFields(from.GetType())) f.SetValue(to, remap(f.GetValue(from), map));
                    componentAdded(to);
                }
                return root;
            }
            finally { endDefer(); }
        }

        static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.activeFlag = source.activeFlag;
            go.layer = source.layer;
            go.tag = source.tag;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.go = go;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToArray()) copyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Values that are neither Objects, arrays nor generic lists come back unchanged, so an
        /// instance of a plain serializable class in a field is shared by the source and its copy,
        /// while Unity's Instantiate gives the copy its own instance.
        /// </summary>
        static object remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            if (value is Array)
            {
                var a = (Array)((Array)value).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(remap(a.GetValue(i), map), i);
                return a;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(remap(item, map));
                return list;
            }
            return value;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>The fields the engine would serialize: public or [SerializeField], not static, not delegates.</summary>
        internal static List<FieldInfo> serializedFields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // The field's type is not checked, so a public field of a type Unity does not
                    // serialize, such as a dictionary, is still carried into copies, while in
                    // Unity such a field keeps the value its initialiser gives.
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            return fieldCache[type] = list;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress here only jumps from 0 to 1, unlike Unity, where it reports intermediate values
        /// while the load runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }
}
