// Stand-in for the Unity engine (part: Transform), written for this project from how src/ calls it.
// Position and rotation are kept local to the parent, so children move with it. No scale.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentTr == null ? localPos : parentTr.position + parentTr.rotation * localPos;
            set => localPos = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * (value - parentTr.position);
        }

        public Quaternion rotation
        {
            get => parentTr == null ? localRot : parentTr.rotation * localRot;
            set => localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
        public int childCount => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException in this stub, while
        /// Unity throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        // Index among the parent's children, or among its scene's root objects.
        public int GetSiblingIndex() =>
            parentTr != null ? parentTr.children.IndexOf(this) : gameObject.rootScene.roots.IndexOf(gameObject);

        public Transform parent { get => parentTr; set => SetParent(value); }
        public void SetParent(Transform p) => SetParent(p, true);

        // A root object keeps the scene it had when it leaves its parent.
        void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTr)) return;
            for (Transform t = p; t != null; t = t.parentTr)
                if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: " + name + " can't be its own ancestor"); return; }
            Vector3 wp = position; Quaternion wr = rotation;
            SceneData scene = root.gameObject.rootScene;
            if (parentTr != null) parentTr.children.Remove(this);
            else scene.roots.Remove(gameObject);
            parentTr = p;
            if (p != null) { p.children.Add(this); gameObject.rootScene = null; }
            else { gameObject.rootScene = scene; scene.roots.Add(gameObject); }
            if (worldPositionStays) { position = wp; rotation = wr; }
            Engine.SyncTree(gameObject);
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
        }
    }
}
