using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves a loaded scene's root objects into this object's scene, then unloads that scene.
/// </summary>
public class NeededObjectsLoad : MonoBehaviour
{
    public int LevelToLoad;
    private UnityEngine.SceneManagement.Scene NecessaryScene;
    private GameObject[] SceneObjects;

    void Awake()
    {
        Debug.Log(SceneManager.sceneCount);

        // LevelToLoad indexes the currently loaded scenes, not the build list, so it must be below
        // sceneCount.
        NecessaryScene = SceneManager.GetSceneAt(LevelToLoad);

        SceneObjects = NecessaryScene.GetRootGameObjects();

        foreach (GameObject g in SceneObjects)
        {
            SceneManager.MoveGameObjectToScene(g, gameObject.scene);
        }

        SceneManager.UnloadScene(NecessaryScene);
    }
}
