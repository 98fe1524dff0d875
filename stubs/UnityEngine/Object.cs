// Stand-in for the Unity engine (part: Object, Instantiate, Destroy, Find), written for this project
// from how src/ calls it. A destroyed object compares equal to null and is false as a bool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, destroyPending;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }
        /// <summary>
        /// ToString gives only the name in this stub, while Unity's gives the name followed by the
        /// type in parentheses.
        /// </summary>
        public override string ToString() => name;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, position, rotation);

        // Takes effect at the end of the current frame (or of the next one, when called between frames).
        public static void Destroy(Object obj)
        {
            if (Dead(obj) || obj.destroyPending) return;
            obj.destroyPending = true;
            Engine.pendingDestroy.Add(obj);
        }

        // Keeps the object's root through single scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (Dead(go)) return;
            GameObject root = go.transform.root.gameObject;
            if (root.rootScene == null || root.rootScene == Engine.prefabScene) return;
            root.rootScene.roots.Remove(root);
            root.rootScene = Engine.ddolScene;
            Engine.ddolScene.roots.Add(root);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T t in Engine.FindLive<T>()) return t;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => new List<T>(Engine.FindLive<T>()).ToArray();
    }

    // Instantiate: copies a GameObject with its children and components, then wakes the active copy.
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // This stub copies only GameObjects and components and throws for anything else, while
            // Unity's Instantiate also copies other objects such as ScriptableObjects and
            // materials.
            if ((object)src == null) throw new NotSupportedException("Instantiate copies GameObjects and components only");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component>();
            GameObject copy;
            Engine.cloning++;
            try
            {
                copy = CopyTree(src, null, map, pairs);
                copy.name = src.name + "(Clone)";
                for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
                copy.transform.position = position ?? src.transform.position;
                copy.transform.rotation = rotation ?? src.transform.rotation;
            }
            finally { Engine.cloning--; }
            Engine.SyncTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            var go = new GameObject(src.name, parent);
            go.activeFlag = src.activeSelf;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(cc);
                map[c] = cc;
                pairs.Add(c); pairs.Add(cc);
            }
            foreach (Transform child in src.transform.children.ToArray())
                CopyTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool EngineType(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

        // Engine-defined components copy all their state; scripts copy what the engine would serialize
        // (public or [SerializeField] fields of serializable types).
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && (EngineType(t) || Serialized(f)))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            if (src is Behaviour b) ((Behaviour)dst).enabledFlag = b.enabledFlag;
        }

        static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && SerializableType(f.FieldType);

        static bool SerializableType(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return SerializableClass(t);
        }

        static bool SerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
            && !(t.Namespace ?? "").StartsWith("System");

        // References into the copied hierarchy become the copy's counterparts; arrays, lists and
        // serializable classes are copied; everything else is shared.
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a && t.GetArrayRank() == 1)
            {
                Array c = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var c = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) c.Add(CopyValue(e, map, depth));
                return c;
            }
            if (SerializableClass(t) && depth < 10)
            {
                object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
                    foreach (FieldInfo f in k.GetFields(Fields))
                        if (Serialized(f)) f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
                return c;
            }
            return v;
        }
    }
}
