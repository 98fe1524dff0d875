// Stand-in for the Unity engine (part: the player's host API, the life cycle and the frame loop),
// written for this project. The host registers scene builders, makes prefabs and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- the world: everything in creation order ----
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
        internal static readonly SceneData ddolScene = new SceneData(-1);
        internal static readonly SceneData prefabScene = new SceneData(-1);
        internal static SceneData activeScene, buildingScene;
        internal static int cloning, frameCount;
        internal static double time, unscaledTime;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        static bool inFrame, dirty;

        // New objects join the scene being built, else the active scene (an untitled one if none is loaded).
        internal static SceneData TargetScene
        {
            get
            {
                if (buildingScene != null) return buildingScene;
                if (activeScene == null) { activeScene = new SceneData(-1) { loaded = true }; loadedScenes.Add(activeScene); }
                return activeScene;
            }
        }

        // ================= host API =================

        public static void RegisterScene(int buildIndex, Action build) { builders[buildIndex] = build; }

        // A GameObject outside every scene: no callbacks, not found by Find. Objects parented under it
        // are prefab parts too (parent them before adding components, or inside a scene builder).
        public static GameObject Prefab(string name) => new GameObject(name, null, prefabScene);

        public static void HoldKey(KeyCode key) { nextKeys.Add(key); }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds * 60.0 - 1e-4);
            for (int i = 0; i < n; i++) Frame(1f / 60f);
        }

        public static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("Engine.Frame called inside a frame");
            inFrame = true;
            frameCount++;
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
            // A script exception leaves the frame at once and reaches the host, so the phases
            // after it, DestroyPhase included, are skipped for that frame; Unity instead logs such
            // an exception and goes on with the other scripts.
            try
            {
                Time.unscaledDeltaTime = dt;
                // dt is taken uncapped; Unity limits Time.deltaTime to Time.maximumDeltaTime, so
                // one long Frame call here moves timers, invokes and WaitForSeconds further in one
                // step than Unity would.
                Time.deltaTime = dt * Time.timeScale;
                time += Time.deltaTime;
                unscaledTime += dt;
                AsyncPhase();
                StartPhase();
                UpdatePhase(false);
                InvokePhase();
                CoroutinePhase();
                UpdatePhase(true);
                DestroyPhase();
            }
            finally { inFrame = false; keys.Clear(); }
        }

        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Object o in pendingDestroy) o.destroyed = true;
            objects.Clear(); components.Clear(); pendingDestroy.Clear();
            invokes.Clear(); coroutines.Clear(); asyncOps.Clear();
            loadedScenes.Clear(); ddolScene.roots.Clear(); prefabScene.roots.Clear();
            activeScene = buildingScene = null;
            cloning = 0; inFrame = false; frameCount = 0;
            time = unscaledTime = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0; Time.timeScale = 1f;
            QualitySettings.level = 3; RenderSettings.fog = false; AudioListener.volume = 1f;
            keys.Clear(); nextKeys.Clear();
        }

        public static void LoadPrefs(string path) => PlayerPrefs.Load(path);
        public static void SavePrefs(string path) => PlayerPrefs.SaveTo(path);

        // ================= scenes =================

        internal static void LoadScene(int index, LoadSceneMode mode)
        {
            if (!builders.TryGetValue(index, out Action build))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: no builder registered");
                return;
            }
            if (mode == LoadSceneMode.Single)
                foreach (SceneData s in loadedScenes.ToArray()) Unload(s);
            var scene = new SceneData(index) { loaded = true };
            loadedScenes.Add(scene);
            if (mode == LoadSceneMode.Single || activeScene == null) activeScene = scene;
            SceneData outer = buildingScene;
            buildingScene = scene;
            try { build(); }
            finally { buildingScene = outer; }
            // Deferred Awake / OnEnable, in creation order.
            if (buildingScene == null) foreach (Component c in components.ToArray()) Sync(c);
        }

        internal static void Unload(SceneData scene)
        {
            loadedScenes.Remove(scene);
            scene.loaded = false;
            foreach (GameObject g in scene.roots.ToArray()) DestroyNow(g);
            if (activeScene == scene) activeScene = loadedScenes.Count > 0 ? loadedScenes[0] : null;
            Compact();
        }

        // ================= life cycle =================

        internal sealed class Callbacks { internal MethodInfo Awake, Start, Update, LateUpdate, OnEnable, OnDisable, OnDestroy; }
        static readonly Dictionary<Type, Callbacks> callbackCache = new Dictionary<Type, Callbacks>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A method by name and parameter count, any visibility, instance or static, up the script's base types.
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            if (methodCache.TryGetValue((type, name, paramCount), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyMethod))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount) { found = m; break; }
            return methodCache[(type, name, paramCount)] = found;
        }

        static Callbacks CallbacksOf(Type t)
        {
            if (callbackCache.TryGetValue(t, out Callbacks cb)) return cb;
            cb = new Callbacks();
            if (typeof(MonoBehaviour).IsAssignableFrom(t))
            {
                cb.Awake = FindMethod(t, "Awake", 0); cb.Start = FindMethod(t, "Start", 0);
                cb.Update = FindMethod(t, "Update", 0); cb.LateUpdate = FindMethod(t, "LateUpdate", 0);
                cb.OnEnable = FindMethod(t, "OnEnable", 0); cb.OnDisable = FindMethod(t, "OnDisable", 0);
                cb.OnDestroy = FindMethod(t, "OnDestroy", 0);
            }
            return callbackCache[t] = cb;
        }

        // Exceptions thrown by scripts propagate unwrapped.
        internal static object Call(MethodInfo m, object target, object[] args) =>
            m.Invoke(m.IsStatic ? null : target, BindingFlags.DoNotWrapExceptions, null, args, null);

        static void Callback(Component c, MethodInfo m)
        {
            if (m == null) return;
            object r = Call(m, c, null);
            if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
        }

        // Brings one component's Awake / OnEnable / OnDisable in line with its object's state.
        internal static void Sync(Component c)
        {
            if (c.destroyed) return;
            bool live = c.go.IsLive;
            Callbacks cb = CallbacksOf(c.GetType());
            if (live && !c.awoken)
            {
                if (buildingScene != null || cloning > 0) return; // deferred
                c.awoken = true;
                Callback(c, cb.Awake);
                if (c.destroyed) return;
                live = c.go.IsLive;
            }
            if (c is Behaviour b)
            {
                bool want = live && c.awoken && b.enabledFlag;
                if (want && !b.enableCalled) { b.enableCalled = true; Callback(c, cb.OnEnable); }
                else if (!want && b.enableCalled) { b.enableCalled = false; Callback(c, cb.OnDisable); }
            }
            if (!c.go.IsLive && c is MonoBehaviour mono) mono.StopAllCoroutines();
        }

        internal static void SyncTree(GameObject root)
        {
            foreach (Component c in SubtreeComponents(root)) Sync(c);
        }

        static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.children) list.Add(t.gameObject);
            return list;
        }

        static List<Component> SubtreeComponents(GameObject root)
        {
            var list = new List<Component>();
            foreach (GameObject g in Subtree(root)) list.AddRange(g.components);
            return list;
        }

        internal static IEnumerable<T> FindLive<T>() where T : class
        {
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
            {
                foreach (GameObject g in objects.ToArray()) if (g.IsLive) yield return g as T;
                yield break;
            }
            foreach (Component c in components.ToArray()) if (c is T t && !c.destroyed && c.go.IsLive) yield return t;
        }

        // ================= destroying =================

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            dirty = true;
            if (o is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                List<Component> comps = SubtreeComponents(go);
                foreach (Component c in comps)
                    if (c is Behaviour b && b.enableCalled) { b.enableCalled = false; Callback(c, CallbacksOf(c.GetType()).OnDisable); }
                foreach (Component c in comps)
                    if (c.awoken && !c.destroyed) Callback(c, CallbacksOf(c.GetType()).OnDestroy);
                Transform t = go.transform;
                if (t.parentTr != null) t.parentTr.children.Remove(t);
                else go.rootScene?.roots.Remove(go);
                foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) Kill(c); }
            }
            else if (o is Transform) Debug.LogError("Can't destroy the Transform component of '" + o.name + "'");
            else if (o is Component c)
            {
                if (c is Behaviour b && b.enableCalled) { b.enableCalled = false; Callback(c, CallbacksOf(c.GetType()).OnDisable); }
                if (c.awoken) Callback(c, CallbacksOf(c.GetType()).OnDestroy);
                c.go.components.Remove(c);
                Kill(c);
            }
            else o.destroyed = true;
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { CancelInvokes(mb, null); mb.StopAllCoroutines(); }
        }

        static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        // ================= frame phases =================

        static void AsyncPhase()
        {
            if (asyncOps.Count == 0) return;
            AsyncOperation op = asyncOps[0];
            // Loading takes a fixed count of frames here, unlike Unity, where it depends on the
            // scene. The first three frames of the head operation set progress to 0.3, 0.6 and
            // 0.9. The next frame that finds allowSceneActivation true loads the scene and sets
            // progress to 1. Operations queued behind it wait untouched until then.
            if (op.steps < 3) { op.steps++; op.progress = op.steps >= 3 ? 0.9f : op.steps * 0.3f; }
            else if (op.allowSceneActivation)
            {
                asyncOps.RemoveAt(0);
                LoadScene(op.buildIndex, op.mode);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabledFlag && b.go.IsLive;

        // Repeats over new snapshots, so behaviours that appear during Start start too.
        static void StartPhase()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour b && !b.started && b.awoken && Runs(b))
                    {
                        any = true;
                        b.started = true;
                        Callback(b, CallbacksOf(b.GetType()).Start);
                    }
            }
        }

        static void UpdatePhase(bool late)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour b) || !b.started) continue;
                MethodInfo m = late ? CallbacksOf(b.GetType()).LateUpdate : CallbacksOf(b.GetType()).Update;
                if (m != null && Runs(b)) Callback(b, m);
            }
        }

        static void DestroyPhase()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Compact();
        }

        // ---- Invoke / InvokeRepeating ----

        internal sealed class InvokeEntry
        {
            internal MonoBehaviour owner; internal string name; internal MethodInfo method;
            internal double due, rate; internal bool cancelled;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            MethodInfo m = FindMethod(owner.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { owner = owner, name = name, method = m, due = time + delay, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in invokes)
                if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.cancelled = true;
            invokes.RemoveAll(e => e.cancelled);
        }

        // Scaled time: nothing fires in a frame where time stands still. At most one call per entry a frame.
        static void InvokePhase()
        {
            if (Time.deltaTime <= 0f) return;
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.owner.destroyed) e.cancelled = true;
                if (e.cancelled || time + 1e-6 < e.due) continue;
                if (e.rate > 0) e.due += e.rate; else e.cancelled = true;
                Call(e.method, e.owner, null);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---- coroutines ----

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch { StopCoroutine(c); throw; }
            if (c.done) return;
            if (!more) { StopCoroutine(c); return; }
            object y = c.routine.Current;
            if (y is IEnumerator nested) y = c.owner.StartCoroutine(nested);
            c.waitFor = y;
            c.yieldFrame = frameCount;
            if (y is WaitForSeconds w) c.resumeAt = time + w.seconds;
            else if (y is WaitForSecondsRealtime r) c.resumeAt = unscaledTime + r.seconds;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            if (frameCount <= c.yieldFrame) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return time + 1e-6 >= c.resumeAt;
                case WaitForSecondsRealtime _: return unscaledTime + 1e-6 >= c.resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void CoroutinePhase()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.IsLive) { StopCoroutine(c); continue; }
                if (Ready(c)) Step(c);
            }
        }
    }
}
