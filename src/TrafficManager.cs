/*
 * Spawns pooled traffic vehicles at spawn-point transforms and returns them to their pools.
 * _PoolData records which pool filled each point, and CurrentTraffic lists every live vehicle.
 * SpawnTraffic picks a random pool, parents the vehicle under the point and gives its RAIN mind
 * the supplied behavior tree. DeSpawnTraffic uses the pool recorded for a point to despawn that
 * point's first child. During free roam, a repeating check started in Start shows only vehicles
 * within DistanceToShow of the player's car, and ShowHideAllTraffic switches them all at once.
 */
using System.Collections.Generic;
using Lean;

using UnityEngine;
using RAIN.Minds;
using RAIN.Navigation.Graph;

public class TrafficManager : Singleton<TrafficManager>
{

    public LeanPool[] TrafficVehicles;
    private GameObject _trafficVeh;
    private int _randomNumber;

    public float DistanceToShow;
    public float TimeForCheckingTD;

    private List<GameObject> CurrentTraffic = new List<GameObject>();
    private List<LeanPool> AllStoredPools = new List<LeanPool>();

    private LeanPool pooler;

	# region traffic pooling solution
    // Dictionary for tracking behaviors, e.g. "Low" => CoolMovementBT
    // This will be used later, as you can see in the SetBehavior call.
    [SerializeField]
    Dictionary<string, TextAsset> _behaviorAssets = new Dictionary<string, TextAsset>();

    // Dictionary for keeping track of what GameObjects belong
    // in what pools.
    Dictionary<Transform, LeanPool> _PoolData = new Dictionary<Transform, LeanPool>();

    public void SpawnTraffic(Transform _transform, TextAsset _BT)
    {
       _randomNumber = Random.Range(0, TrafficVehicles.Length);
       pooler = TrafficVehicles[_randomNumber];
       // Spawns only when the chosen pool reports cached instances. Otherwise the point stays
       // empty, and DeSpawnTraffic's childCount check later skips it.
       if (pooler.Cached > 0)
        {
            
            _trafficVeh = pooler.FastSpawn(_transform.position, _transform.rotation);
		    _trafficVeh.transform.parent = _transform;
            CurrentTraffic.Add(_trafficVeh);
            // Holds one entry per spawn point, so Add throws if a point is filled twice without a
            // despawn in between; the spawner's _hasBeenSpawned flag guards against that.
            _PoolData.Add(_transform, pooler);
            
            ((BasicMind)_trafficVeh.GetComponentInChildren<RAIN.Core.AIRig>().AI.Mind).SetBehavior(_BT, _behaviorAssets);
			((BasicMind)_trafficVeh.GetComponentInChildren<RAIN.Core.AIRig>().AI.Mind).ReloadTreeBinding("tree");
        }
        else
        {
            Debug.Log("Not Pooled ");
		}
	}

    public void DeSpawnTraffic( Transform _transform)
    {
        if(_transform.childCount != 0)
        {
            CurrentTraffic.Remove(_transform.GetChild(0).gameObject);

        _PoolData.TryGetValue(_transform, out pooler);
        pooler.FastDespawn(_transform.GetChild(0).gameObject);
        _PoolData.Remove(_transform);
        }
    }
	#endregion

    public void ShowHideAllTraffic( bool on){
        foreach (var item in CurrentTraffic)
        {
            item.SetActive(on);
        }
    }

	private void Start()
	{   
		AllStoredPools = LeanPool.AllPools;
        // The check runs at once and then every TimeForCheckingTD seconds.
        InvokeRepeating("CheckTrafficProximity",0f,TimeForCheckingTD);
        
	}

  
    void CheckTrafficProximity()
    {
        if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
        {
		    Player = GameManager.instance.VehicleSpecsInstance.gameObject;
			foreach (var item in CurrentTraffic)
			{
				if (Vector3.Distance(item.transform.position, Player.transform.position) > DistanceToShow)
				{
					item.SetActive(false);
				}
				else
				{
					item.SetActive(true);
				}
			}
        }
    }

	GameObject Player;
}
