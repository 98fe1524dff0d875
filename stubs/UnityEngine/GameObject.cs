// Stand-in for the Unity engine (part: GameObject), written for this project from how src/ calls it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData rootScene;   // set on roots only: the scene whose root list holds it
        internal bool activeFlag = true;
        readonly Transform tr;

        public GameObject(string name) : this(name, null) { }

        // Made at the root of the scene being built, or else of the active scene; or under parent.
        internal GameObject(string name, Transform parent, SceneData scene = null)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            Engine.objects.Add(this);
            if (parent != null) { tr.parentTr = parent; parent.children.Add(tr); }
            else
            {
                rootScene = scene ?? Engine.TargetScene;
                rootScene.roots.Add(this);
            }
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string can be set and compared here. Unity throws when a tag not defined in the
        /// project is assigned, and reports an error when CompareTag names such a tag. This stub
        /// only compares the strings.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public Scene scene => new Scene(tr.root.gameObject.rootScene);
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (tr.parentTr == null || tr.parentTr.gameObject.activeInHierarchy);

        internal bool IsPrefab => tr.root.gameObject.rootScene == Engine.prefabScene;
        // Gets callbacks: active in hierarchy, in a scene (not a prefab), not destroyed.
        internal bool IsLive => !destroyed && activeInHierarchy && !IsPrefab;

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Engine.SyncTree(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            Engine.Sync(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        // Self, then descendants (depth first); only objects active in hierarchy.
        public T GetComponentInChildren<T>()
        {
            var stack = new Stack<Transform>();
            stack.Push(tr);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop().gameObject;
                if (!g.activeInHierarchy) continue;
                T c = g.GetComponent<T>();
                if (c != null) return c;
                for (int i = g.tr.children.Count - 1; i >= 0; i--) stack.Push(g.tr.children[i]);
            }
            return default;
        }

        // Self, then ancestors.
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentTr)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string methodName) => Send(methodName, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true, options);

        // Calls the method, of any visibility, on each MonoBehaviour of this (active) object.
        void Send(string method, object value, bool hasValue, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), method, hasValue ? 1 : 0)
                               ?? Engine.FindMethod(c.GetType(), method, hasValue ? 0 : 1);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
                Engine.Call(m, c, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver! (" + name + ")");
        }

        static object Convert(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (t.IsEnum) return v is string s ? Enum.Parse(t, s) : Enum.ToObject(t, System.Convert.ToInt64(v));
            return System.Convert.ChangeType(v, Nullable.GetUnderlyingType(t) ?? t, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Over active objects of loaded scenes (and those kept by DontDestroyOnLoad), in creation order.
        public static GameObject Find(string name)
        {
            // Matches the whole name only. Unity's Find also treats a name containing slashes as a
            // path down the hierarchy, but this stub matches such a name only if an object's own
            // name holds the same slashes.
            foreach (GameObject g in Engine.FindLive<GameObject>()) if (g.name == name) return g;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in Engine.FindLive<GameObject>()) if (g.tag == tag) return g;
            return null;
        }
    }
}
