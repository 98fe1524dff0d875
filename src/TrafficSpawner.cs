/*
 * Treats this object's children as traffic spawn points. It asks TrafficManager to fill them at
 * Start when SpawnAtStart is set, or when the player enters this trigger during free roam, and to
 * empty them when the player leaves during free roam. _hasBeenSpawned tracks whether the points
 * are currently filled.
 */
using UnityEngine;

public class TrafficSpawner : MonoBehaviour
{

    private Transform[] SpawnPoints;
    private Collider thisCollider;
    private Vector3 ClossestPoint;
    private Transform distantTrans;
    public TextAsset BehvTree;
    public bool SpawnAtStart;
    private bool _hasBeenSpawned;
  

	void Start()
	{

		thisCollider = GetComponent<Collider>();
        SpawnPoints = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            SpawnPoints[i] = transform.GetChild(i);
            // Every child is retagged as traffic at startup.
            SpawnPoints[i].tag = "traffic";
        }
        if(SpawnAtStart && !_hasBeenSpawned)
        {
            Debug.Log("GOT HERE at Traffic Spawner");
        SpawnTraffic(true);

        }
    }
    /// <summary>
    /// _hasBeenSpawned blocks a second fill while vehicles are out, since TrafficManager records
    /// only one pool per point.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {   if(other.CompareTag("Player") && !_hasBeenSpawned)
        {
            if(GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
            {
        		SpawnTraffic(true);

            }
      
        }
    }

	void OnTriggerExit(Collider other)
    {   if(other.CompareTag("Player"))
        {
            // Exit despawns even if nothing was spawned, because DeSpawnTraffic skips points that
            // have no child.
            if(GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
            {
        		SpawnTraffic(false);
            }
        }

    }
    void SpawnTraffic(bool Spawn)
    {
        if(Spawn)
        {
			
			foreach (var item in SpawnPoints)
			{
				
				TrafficManager.Instance.SpawnTraffic(item, BehvTree);
			}
            _hasBeenSpawned = true;
        }
		else
		{
			foreach (var item in SpawnPoints)
			{
				TrafficManager.Instance.DeSpawnTraffic(item);
            }
			_hasBeenSpawned= false;
		}
    }
}
