// Stand-in for the Unity engine (part: UnityEngine.SceneManagement), written for this project from
// how src/ calls it. A scene is a builder the host registered at a build index (Engine.RegisterScene).
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        internal readonly int buildIndex;
        internal readonly List<GameObject> roots = new List<GameObject>();
        internal bool loaded;
        internal SceneData(int buildIndex) { this.buildIndex = buildIndex; }
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }

        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.loaded;
        public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : data.roots.ToArray();

    }

    public static class SceneManager
    {
        // Loaded scenes in load order; objects kept by DontDestroyOnLoad are not counted.
        public static int sceneCount => Engine.loadedScenes.Count;
        public static Scene GetSceneAt(int index) => new Scene(Engine.loadedScenes[index]);
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);

        // Done at once: Single unloads every loaded scene first; the builder runs, then Awake.
        public static void LoadScene(int buildIndex) => Engine.LoadScene(buildIndex, LoadSceneMode.Single);
        public static void LoadScene(int buildIndex, LoadSceneMode mode) => Engine.LoadScene(buildIndex, mode);

        // Progress rises by 0.3 a frame to exactly 0.9, holds there while allowSceneActivation is false,
        // then the load happens at the next frame's start. Operations run one after another.
        public static AsyncOperation LoadSceneAsync(int buildIndex) => LoadSceneAsync(buildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int buildIndex, LoadSceneMode mode)
        {
            if (!Engine.builders.ContainsKey(buildIndex))
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded: no builder registered");
                return null;
            }
            var op = new AsyncOperation { buildIndex = buildIndex, mode = mode };
            Engine.asyncOps.Add(op);
            return op;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform.parent != null) { Debug.LogError("MoveGameObjectToScene: only root objects can be moved"); return; }
            if (!scene.isLoaded) { Debug.LogError("MoveGameObjectToScene: the scene is not loaded"); return; }
            if (go.rootScene == scene.data) return;
            go.rootScene.roots.Remove(go);
            go.rootScene = scene.data;
            scene.data.roots.Add(go);
        }

        // Destroys that scene's objects at once.
        public static bool UnloadScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Engine.Unload(scene.data);
            return true;
        }
    }
}
