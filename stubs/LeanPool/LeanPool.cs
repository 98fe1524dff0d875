// Stand-in for the Lean pooling package (namespace Lean), written for this project from how src/ calls it.
// A small real pool of inactive copies of one prefab, kept under the pool's object.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanPool : MonoBehaviour
    {
        static readonly List<LeanPool> pools = new List<LeanPool>();
        // The live pools (those destroyed are dropped), in the order they woke.
        public static List<LeanPool> AllPools { get { pools.RemoveAll(p => p == null); return pools; } }

        public GameObject Prefab;
        public int Preload;
        readonly List<GameObject> cache = new List<GameObject>();
        readonly List<GameObject> spawned = new List<GameObject>();

        public int Cached { get { return cache.Count; } }

        void Awake()
        {
            pools.Add(this);
            for (int i = 0; Prefab != null && i < Preload; i++)
                FastDespawn(Instantiate(Prefab));
        }

        // Takes a ready copy (or makes one when none is ready), places it, activates and returns it.
        public GameObject FastSpawn(Vector3 position, Quaternion rotation)
        {
            GameObject copy;
            if (cache.Count > 0)
            {
                copy = cache[cache.Count - 1];
                cache.RemoveAt(cache.Count - 1);
                copy.transform.SetParent(null);
            }
            else copy = Instantiate(Prefab);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            spawned.Add(copy);
            return copy;
        }

        public void FastDespawn(GameObject copy)
        {
            spawned.Remove(copy);
            copy.SetActive(false);
            copy.transform.SetParent(transform);
            if (!cache.Contains(copy)) cache.Add(copy);
        }

        // Uses the first live pool whose Prefab is this prefab, or makes one on a new object.
        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            LeanPool pool = AllPools.Find(p => p.Prefab == prefab);
            if (pool == null)
            {
                pool = new GameObject(prefab.name + " Pool").AddComponent<LeanPool>();
                pool.Prefab = prefab;
            }
            return pool.FastSpawn(position, rotation);
        }

        // Gives a spawned copy back to the pool it came from.
        public static void Despawn(GameObject copy)
        {
            LeanPool pool = AllPools.Find(p => p.spawned.Contains(copy));
            if (pool != null) pool.FastDespawn(copy);
            else Debug.Log("LeanPool: " + copy.name + " was not spawned by a pool");
        }
    }
}
