/*
 * Places collectible treasure under two sets of spawn points, regular and special. Any index whose
 * hit flag is saved in PlayerPrefsManager is skipped, so collected treasure stays gone on later
 * runs. Start spawns special treasure first, then regular, saving each total, and starts a
 * periodic check that hides regular treasure farther than DistanceToShow from the player's car
 * during free roam. GotHit and GotSPHit save a collected item's spawn-point flag, stop tracking
 * it, play its sound and can return it to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Lean;

public class TreasureManager : Singleton<TreasureManager> {

public GameObject[] Treasure;
List<GameObject> CurrentTreasure = new List<GameObject>();
List<GameObject> CurrentSPTreasure = new List<GameObject>();
Transform player;
public float DistanceToShow;
public float RepeatFrequencyinSeconds;
public Transform spawnPoints;

public GameObject[] SpecialTreasure;
public Transform SPSpawnPoints;
Transform[] SpawnPoints;

Transform[] SpecialTresurePositions;

	// Use this for initialization
	void Start ()
	{
        SpecialTresurePositions = new Transform[SPSpawnPoints.childCount];
        for (int i = 0; i < SPSpawnPoints.childCount; i++)
        {
            SpecialTresurePositions[i] = SPSpawnPoints.GetChild(i);
        }
        // The total counts every child point, whether or not it gets filled.
        PlayerPrefsManager.SetTotalSPTreasure(SpecialTresurePositions.Length); 
        SpawnSpecialObjects();

        SpawnPoints = new Transform[spawnPoints.childCount];
        for (int i = 0; i < spawnPoints.childCount; i++)
        {
            
            SpawnPoints[i] = spawnPoints.GetChild(i);
        }
        PlayerPrefsManager.SetTotalTreasure(SpawnPoints.Length); 
        SpawnObjects();
        // The first check runs two seconds after Start and then every RepeatFrequencyinSeconds. It
        // covers only regular treasure, so special treasure changes visibility only through
        // HideShowAllTreasure.
        InvokeRepeating("CheckPlayerProximity", 2, RepeatFrequencyinSeconds);
    }
    public void HideShowAllTreasure(bool on){
        // During free roam, the next proximity check sets regular treasure by distance again.
        foreach (var item in CurrentTreasure)
        {
            item.SetActive(on);
        }
        foreach (var item in CurrentSPTreasure)
        {
            item.SetActive(on);
        }
    }
    void SpawnObjects()
    {
        // The loop index i is the saved key, so reordering the children of spawnPoints changes
        // which saved flags match which point.
        for (int i = 0; i < SpawnPoints.Length; i++)
        {
            if (!PlayerPrefsManager.GetTreasureBeenHit(i))
            {
                // The integer Range excludes its upper bound, so any prefab in Treasure can be
                // picked; Treasure needs at least one entry.
                int randomNumb = Random.Range(0, Treasure.Length);
                GameObject treasure = LeanPool.Spawn(Treasure[randomNumb], SpawnPoints[i].position, SpawnPoints[i].rotation);

                CurrentTreasure.Add(treasure);
                treasure.transform.SetParent(SpawnPoints[i]);
            }
        }
    }
    void SpawnSpecialObjects()
    {
        for (int i = 0; i < SpecialTresurePositions.Length; i++)
        {
            if (!PlayerPrefsManager.GetSpecialTreasureBeenHit(i))
            {
                // Every special point gets the first SpecialTreasure prefab.
                GameObject treasure = LeanPool.Spawn(SpecialTreasure[0], SpecialTresurePositions[i].position, SpecialTresurePositions[i].rotation);
                CurrentSPTreasure.Add(treasure);
                treasure.transform.SetParent(SpecialTresurePositions[i]);
            }
        }
    }

    /// <summary>
    /// If _GO's parent is not in SpawnPoints, IndexOf returns -1 and that value is saved.
    /// </summary>
    public void GotHit(GameObject _GO, bool despawn)
    {
        // The flag is keyed by the spawn point the treasure hangs under, as SpawnObjects reads it.
        PlayerPrefsManager.SetTreasureBeenHit(System.Array.IndexOf(SpawnPoints, _GO.transform.parent));
        CurrentTreasure.Remove(_GO);
        SoundManager.instance.PlaySingle(SoundManager.instance.TreasureSound);

        // When despawn is false, the caller handles the object itself; the flag is saved and the
        // list entry removed either way.
        if (despawn)
        {
            LeanPool.Despawn(_GO);
        }
    }
    public void GotSPHit(GameObject _GO, bool despawn)
    {
        // Keyed by spawn point as for regular treasure, read before a despawn reparents it.
        int index = System.Array.IndexOf(SpecialTresurePositions, _GO.transform.parent);
        PlayerPrefsManager.SetSpecialTreasureBeenHit(index);
        Debug.Log(index + "Is the Index" );
        CurrentSPTreasure.Remove(_GO);
        SoundManager.instance.PlaySingle(SoundManager.instance.SPTreasureSound);
        if (despawn)
            LeanPool.Despawn(_GO);
    }

    void CheckPlayerProximity(){
        if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
        {
            player = GameManager.instance.VehicleSpecsInstance.transform;
            foreach (var item in CurrentTreasure)
            {
                if (Vector3.Distance(item.transform.position, player.transform.position) > DistanceToShow)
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
    }
