/*
 * Runs one mission, from its trigger in free roam to success or failure. A player entering the
 * trigger opens the mission statement. StartMission then builds the environment, destination, AI
 * car and HUD, and either plays a cutscene (ended by StartMissionFromCS) or schedules BeginMission
 * after a delay. BeginMission sets DuringMission and starts repeating samplers for time, distance
 * and speed, while outside callers report damage, destroyed enemies and reached objectives. The
 * first rule met calls CompleteMission, which schedules the success or failure conclusion;
 * EndMission and RestartMission cancel pending calls and tear everything down.
 */
using System;
using CinemaDirector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Mission : MonoBehaviour {

    /// <summary>
    /// Gates every controller and sampler: they act only while this is DuringMission, so
    /// CompleteMission's switch to MissionWaitToEnd stops all further counting.
    /// </summary>
    public MissionState CurrentMissionState;

    [Header("GUI Displayed Stats")]
    public string MissionName;

    /// <summary>
    /// Passed to PlayerPrefsManager.ChangeCash only in ConcludeMissionSuccess, after the end delay.
    /// </summary>
    public int CashEarned;
    /// <summary>
    /// Overwritten in Awake by the object's sibling index, which then keys stored stars, completion
    /// and analytics.
    /// </summary>
    public int MissionIndex;
    /// <summary>
    /// Loaded in Awake and replaced by RewardStars; ResetAllValues leaves it alone.
    /// </summary>
    public int StarsEarned;
    [TextArea]
    public string ObjectiveText;
    [TextArea]
    public string FailureCriteriaText;


    [Header("Environment and Destinations")]
    public bool ActivateMissionEnvironment;
    public GameObject MissionEnvironment;
    public Transform MissionEnviInstTransform;
    public bool DeactivateFreeRoam;
    public GameObject FreeRoamEnvironment;
    /// <summary>
    /// Where BeginMission places the player, and what becomes the game's reset point.
    /// </summary>
    public Transform MissionStartingPosition;
    /// <summary>
    /// EndMission puts the player here with its rotation; the failure conclusion copies only its
    /// position.
    /// </summary>
    public Transform MissionEndPosition;
    public GameObject Player;
    /// <summary>
    /// Both this and RotatingTransform are reassigned from GameManager in SetFinalDestination, so
    /// values set on this component are replaced when a mission starts.
    /// </summary>
    public TakeRotationFrom ArrowGameObject;
    public RotateTowardsDestination RotatingTransform;


    [Header("Determines Failure")]
    public bool isFailureTime;

    public float failureTime;
    public bool isFailureDamage;
    public int failureDamage;
    public bool isFailureDistance;
    public float failureDistance;
    public bool isFailureDestruction;
    public int failureDestructionCount;
    public bool isFailureSpeed;
    public int failureSpeed;

    [Header("Determines Sucess")]
    public SuccessType CurrentMissionSuccessType;

    [Header("AI CARS")]
    public bool InstantiateAICars;

    public bool WillAIChasePlayer;
    public bool IsDestinationControlledAI;
    public bool IsDestinationStatic;
    public RCC_AIWaypointsContainer WaypointsContainer;
    public GameObject AiCarGameObject;
    public Transform AIcarInstPoint;
    /// <summary>
    /// Set in Awake from CurrentMissionSuccessType; ObjectiveReachedController completes the
    /// mission only when it is true.
    /// </summary>
    public bool isSuccessReachPoint;

    public GameObject DestinationGameObject;
    public Transform DestinationInstTransform;
    /// <summary>
    /// Copied into FinalDestination.stayTime for StayPoint and StayPointCheckpoint, and divides the
    /// FinalDestination timer for the StayPoint bar.
    /// </summary>
    public float successDestinationStayTime;
    public float successDistance;
    public float successTimeStayed;
    public int successDestructionCount;
    public int successSpeed;

    [Header("Stars Gained")]
    [Tooltip("Element 0, stands for No Stars, 1 for 1 star, 2 for 2 and 3. Can be incresed but I dont recommend it")]
    public int[] StarsAwardingNumbers = new int[3];
    [Tooltip("Distance & Damage are Descending, The rest Are Ascending Order")]
    public StarsBasedOn StarsAreEarnedBy;

    [Header("Cutscene")]
    public bool IsCutsceneAvailable;

    public Cutscene CutSceneObject;
    [TextArea]
    public string CutsceneTextString;

    #region private
    /// <summary>
    /// Never read.
    /// </summary>
    private int _oldSceneIndex;
    

    /// <summary>
    /// Either a spawned destination or the AI car itself; InstOrDestDestination destroys whichever
    /// it holds.
    /// </summary>
    private GameObject _destGameObject;
    private GameObject _missionEnvi;

    /// <summary>
    /// Per-attempt counters, zeroed by ResetAllValues and fed by the controllers and samplers.
    /// _distanceToObject and _highSpeed hold rounded whole units.
    /// </summary>
    private int _vehicleHitsCount;
    private int _distanceToObject;
    private int _highSpeed;
    private int _enemiesDestroyed;
    private float _timeSinceStart;
    private GameObject _aicarGameObject;
    /// <summary>
    /// Seconds before BeginMission runs. Invoke follows scaled time, so Time.timeScale stretches
    /// the wait. The two fields below are the delays before the success and failure conclusions.
    /// </summary>
    private float delayTimeStart = 7;
    private float delayTimeEndS = 6;
    private float delayTimeEndF = 6;
    /// <summary>
    /// Drives the repeating samplers. An invoke fires at most once a frame, so each call adds this
    /// interval or the frame's time, whichever is longer.
    /// </summary>
    private float _refreshSamplingTime = .01f;


    #endregion
    /// <summary>
    /// Shows this mission's minimap marker again after OnTriggerEnter hid it.
    /// </summary>
    public void RejectMission()
    {
        this.GetComponent<bl_MiniMapItem>().ShowItem();
    }

    /// <summary>
    /// Order matters here. Counters are cleared and the state is held at MissionWaitToStart before
    /// anything spawns, so no controller counts during setup. SetFinalDestination must run before
    /// BeginMission, because the distance sampler reads the destination it creates.
    /// </summary>
    public void StartMission()
    {
        ResetAllValues();
        CurrentMissionState = MissionState.MissionWaitToStart;
        ActivateEnvironment(true, DeactivateFreeRoam);
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionState);
        SetFinalDestination(true);
        InitiateBarsAndHUD(true);
        ChangeStartingMissionText();
        Player.GetComponent<VehicleSpecs>().ZeroVelocity();
        #region CUTSCENE
        if (IsCutsceneAvailable)
        {
            // The cutscene path does not schedule BeginMission; StartMissionFromCS does that once
            // the cutscene ends.
            PlayCutscene();
        }
        else
        {
            GameManager.instance.MissionStartSequenceCanvas.SetActive(true);
            Invoke("BeginMission", delayTimeStart);

        }


        #endregion
        #region Analytics
        Singleton<CustomAnalytics>.Instance.OnMissionStart(MissionIndex);
        #endregion

    }

    private void PlayCutscene()
    {
                Singleton<CameraManager>.Instance.ShowCutscene(MissionIndex);
        GameManager.instance.HUDCanvas.SetActive(false);
        GameManager.instance.missionCSName.text = MissionName;
        GameManager.instance.missionCSObjective.text = CutsceneTextString;
        GameManager.instance.CutsceneCanvas.SetActive(true);
    }


    /// <summary>
    /// Second half of the cutscene path: undoes PlayCutscene's canvas changes and schedules
    /// BeginMission with the same delay as the direct path.
    /// </summary>
    public void StartMissionFromCS()
    {
        Singleton<CameraManager>.Instance.EndCutscene();
        GameManager.instance.CutsceneCanvas.SetActive(false);
        GameManager.instance.HUDCanvas.SetActive(true);
        GameManager.instance.MissionStartSequenceCanvas.SetActive(true);
        Invoke("BeginMission", delayTimeStart);

    }
    /// <summary>
    /// Runs once after the start delay. Setting DuringMission here lets the controllers and
    /// samplers act, and StartAICarsMotion releases the AI car's frozen body.
    /// </summary>
    private void BeginMission()
    {
        ChangePlayerPosition(MissionStartingPosition);
        CurrentMissionState = MissionState.DuringMission;
        Player.GetComponent<VehicleSpecs>().ReadyCarForMotion();
        Debug.Log("Mission Just Started " + gameObject);
        GameManager.instance.MissionStartSequenceCanvas.SetActive(false);
        GameManager.instance.CurrentResetPoint = MissionStartingPosition;
        StartAICarsMotion();

        //for that hud values, time to extrapolate so it appears live.
        if (isFailureTime || CurrentMissionSuccessType == SuccessType.TimeStayed)
        {
            // Each sampler is started only when a rule needs it.
            InvokeRepeating("CalculateTime", 0f, _refreshSamplingTime);

        }
        if (isFailureDistance || CurrentMissionSuccessType == SuccessType.DistanceToObject)
        {
            InvokeRepeating("CalculateDistance", 0f, _refreshSamplingTime);

        }
        if (isFailureSpeed || CurrentMissionSuccessType == SuccessType.Speed)
        {
            InvokeRepeating("CalculateSpeed", 0f, _refreshSamplingTime);

        }
    }


    /// <summary>
    /// The state moves to MissionWaitToEnd first, so every controller and sampler ignores later
    /// events in the same frame or during the end delay. On success, stars are computed and handed
    /// to PlayerPrefsManager at once, while cash and completion wait for ConcludeMissionSuccess. If
    /// EndMission or RestartMission cancels that call, the stars remain but the cash is never
    /// passed on.
    /// </summary>
    public void CompleteMission(bool completed)
    {
        CurrentMissionState = MissionState.MissionWaitToEnd;
        GameManager.instance.PlayMissionCompleteAudio(completed);



        if (completed)
        {

            GameManager.instance.MissionEndSuccessSequenceCanvas.SetActive(true);
            RewardStars();
            GameManager.instance.MissionCompleteGUIManager(StarsEarned,true);
            Invoke("ConcludeMissionSuccess", delayTimeEndS);
        }
        else
        {
            GameManager.instance.MissionEndFailureSequenceCanvas.SetActive(true);
            Invoke("ConcludeMissionFailure", delayTimeEndF);


        }


        #region Analytics
        // On failure StarsEarned still holds its earlier value, since RewardStars runs only on
        // success.
        Singleton<CustomAnalytics>.Instance.OnMissionEnd(MissionIndex, completed, StarsEarned);
        
        #endregion
        // Refreshes the statement panel so it shows the stars just earned.
        UpdateMissionInfo();

    }

    /// <summary>
    /// Runs delayTimeEndS seconds after CompleteMission(true), unless a CancelInvoke in EndMission
    /// or RestartMission removes it first.
    /// </summary>
    void ConcludeMissionSuccess()
    {
        CurrentMissionState = MissionState.MissionSuccess;
        GameManager.instance.MissionEndSuccessSequenceCanvas.SetActive(false);
        PlayerPrefsManager.ChangeCash(CashEarned);
        PlayerPrefsManager.MissionComplete(MissionIndex);
        Debug.Log("Mission " + MissionIndex + PlayerPrefsManager.IsMissionCompleted(MissionIndex) + " IS COMPLETE");
        Debug.Log("Mission " + MissionIndex + " Is Completed, you earned " + CashEarned + "Total Cash is " + PlayerPrefsManager.GetCash());
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionCompleteState);
        GameManager.instance.MissionCompleteGUIManager(StarsEarned,false);

        CancelInvoke("ConcludeMissionSuccess");
    }

    void ConcludeMissionFailure()
    {
        CurrentMissionState = MissionState.MissionFailed;
        GameManager.instance.MissionEndFailureSequenceCanvas.SetActive(false);
        // Only the position is copied; the player keeps its current rotation.
        Player.transform.position = MissionEndPosition.position;
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionFailState);
        CancelInvoke("ConcludeMissionFailure");


    }

    /// <summary>
    /// Unlike RestartMission, this leaves the counters and state as they are; the next StartMission
    /// clears them.
    /// </summary>
    public void EndMission()
    {
        // As in RestartMission, the pending samplers and conclusion are cancelled, or an aborted
        // mission would still fail or succeed later in free roam.
        CancelInvoke();
        GameManager.instance.ChangeGameState(GameManager.GameState.FreeRoamState);
        ActivateEnvironment(false, DeactivateFreeRoam);
        SetFinalDestination(false);
        InitiateBarsAndHUD(false);
        ChangePlayerPosition(MissionEndPosition);
    }

    public void RestartMission()
    {
        // Deactivating this object does not stop its pending Invoke and InvokeRepeating calls, so
        // they are cancelled here. The mission is then torn down and rebuilt from scratch.
        CancelInvoke();
        gameObject.SetActive(false);
        GameManager.instance.ChangeGameState(GameManager.GameState.FreeRoamState);
        ActivateEnvironment(false, DeactivateFreeRoam);
        SetFinalDestination(false);
        InitiateBarsAndHUD(false);
        ResetAllValues();
        // Restores normal speed. OnTriggerEnter slows time to 0.2, and the delayed calls in
        // StartMission run on scaled time.
        Time.timeScale = 1;
        StartMission();
    }


    /// <summary>
    /// Each loop scans every threshold and keeps the last index that passes, so the highest
    /// passing index wins. For Time with thresholds {0,30,60,90} and 45 seconds left, the result is
    /// 2 stars. If no threshold passes, StarsEarned keeps its previous value.
    /// </summary>
    private void RewardStars()
    {
        switch (StarsAreEarnedBy)
        {
            //all lower time = less stars
            case StarsBasedOn.Time:
                // Strict greater-than: with 30 seconds left, a threshold of 30 does not earn its
                // index.
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (RemainingTime() > StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
            break;

            //so stars is based on how less distance it is.
            case StarsBasedOn.Distance:
                // Here the test is less-than, so thresholds in descending order give more stars to
                // a smaller distance. With {100,50,20} and 35 units, indices 0 and 1 pass and the
                // result is 1.
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (_distanceToObject < StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }

            break;
            case StarsBasedOn.EnemiesDestroyed:
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (_enemiesDestroyed > StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
            break;
            case StarsBasedOn.HighSpeed:
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (_highSpeed > StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
            break;
            case StarsBasedOn.DamageControl://so less damage you got, more stars you earn
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    // Same descending logic on hits: with {10,5,2} and 3 hits, indices 0 and 1
                    // pass and the result is 1.
                    if (_vehicleHitsCount < StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
            break;
            default:
                break;
        }
        // Called even when no threshold passed, in which case the loaded value is handed back
        // unchanged.
        PlayerPrefsManager.AwardStarsForLevel(MissionIndex, StarsEarned);

    }

    private void ChangePlayerPosition(Transform _transform)
    {
        Player.transform.position = _transform.position;
        Player.transform.rotation   = _transform.rotation;
    }

    /// <summary>
    /// freeRoamEnv receives DeactivateFreeRoam, so the free-roam world is hidden on start and shown
    /// on end only for missions that ask for it. The mission environment is spawned and destroyed
    /// under the same ActivateMissionEnvironment flag.
    /// </summary>
    private void ActivateEnvironment(bool on, bool freeRoamEnv)
    {
        if (on)
        {
            if(freeRoamEnv)
                FreeRoamEnvironment.SetActive(false);
            if (ActivateMissionEnvironment)
            
                _missionEnvi = Instantiate(MissionEnvironment, MissionEnviInstTransform.position,MissionEnviInstTransform.rotation);
            
        }
        else
        {
            if (freeRoamEnv)
            {                                                                                                                                                       
                Debug.Log("GOT HERE  Free roam activ");
                    FreeRoamEnvironment.SetActive(true);
            }
            if (ActivateMissionEnvironment)                                                                  
                Destroy(_missionEnvi);
        }

    }

    /// <summary>
    /// Clears only the per-attempt counters; StarsEarned, the state and spawned objects are handled
    /// elsewhere.
    /// </summary>
    private void ResetAllValues()
    {
        _vehicleHitsCount = 0;
        _enemiesDestroyed = 0;
        _distanceToObject = 0;
        _timeSinceStart = 0;
        _highSpeed = 0;
    }

    /// <summary>
    /// The car is left kinematic after setup, so it stays put until StartAICarsMotion in
    /// BeginMission. Waypoint following is checked first, so a mission with both flags gets
    /// FollowWaypoints. With neither flag, no AI type is set here.
    /// </summary>
    private void InstOrDestroyAICars(bool on)
    {
        if (on)
        {
            Debug.Log("Worked Here");
            _aicarGameObject = Instantiate(DestinationGameObject, AIcarInstPoint.position, AIcarInstPoint.rotation);
            

            if (IsDestinationControlledAI)
            {
                if (_aicarGameObject.GetComponent<RCC_AICarController>())
                {
                    _aicarGameObject.GetComponent<RCC_AICarController>()._AIType = RCC_AICarController.AIType.FollowWaypoints;
                    _aicarGameObject.GetComponent<RCC_AICarController>().waypointsContainer = WaypointsContainer;
                    _aicarGameObject.GetComponent<Rigidbody>().isKinematic = true;

                }
                else
                {
                    Debug.LogError("No AI controller attached,Wake UP .");
                }
            }
            else if (WillAIChasePlayer)
            {
                if (_aicarGameObject.GetComponent<RCC_AICarController>())
                {
                    _aicarGameObject.GetComponent<RCC_AICarController>()._AIType = RCC_AICarController.AIType.ChasePlayer;
                    _aicarGameObject.GetComponent<RCC_AICarController>().waypointsContainer = WaypointsContainer;
                    _aicarGameObject.GetComponent<RCC_AICarController>().targetChase = Player.transform;
                    _aicarGameObject.GetComponent<Rigidbody>().isKinematic = true;

                }
                else
                {
                    Debug.LogError("No AI controller attached,Wake UP .");
                }

            }

        }
        else
        {
            Destroy(_aicarGameObject);
        }

    }
    /// <summary>
    /// Releases the body frozen in InstOrDestroyAICars; does nothing when no AI car was spawned.
    /// </summary>
    private void StartAICarsMotion()
    {
        if (_aicarGameObject != null)
        {
            _aicarGameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    /// <summary>
    /// For non-static destinations nothing is spawned: the AI car becomes the destination, so
    /// SetFinalDestination must create it first. If no branch matches, _destGameObject keeps
    /// whatever it held before.
    /// </summary>
    private void InstOrDestDestination(bool on)
    {
        if (on)
        {
            if (IsDestinationStatic)
            {

                _destGameObject = Instantiate(DestinationGameObject, DestinationInstTransform.position, DestinationInstTransform.rotation);

            }
            else
            {
                if (WillAIChasePlayer && CurrentMissionSuccessType == SuccessType.DistanceToObject)
                {
                    _destGameObject = _aicarGameObject;
                }
                if (IsDestinationControlledAI)
                {
                    _destGameObject = _aicarGameObject;
                }
            }
        }
        else
        {
            // When the destination is the AI car, this and InstOrDestroyAICars destroy the same
            // object.
            Destroy(_destGameObject);
        }
    }

    /// <summary>
    /// Called with true from StartMission and with false from EndMission and RestartMission.
    /// </summary>
    private void SetFinalDestination(bool on)
    {
        if (on)
        {
			ArrowGameObject = GameManager.instance.ArrowLookAt;
			RotatingTransform =  GameManager.instance.DestinationLookAtObject;

			// The AI car is spawned before the switch because InstOrDestDestination may hand it
			// over as the destination.
			if (InstantiateAICars)
            {
                InstOrDestroyAICars(true);
            }
            switch (CurrentMissionSuccessType)
            {
                case SuccessType.ReachPoint:
                    InstOrDestDestination(true);
                    ArrowGameObject.gameObject.SetActive(true);
                    RotatingTransform.Target = _destGameObject.transform;
                    _destGameObject.GetComponent<bl_MiniMapItem>().ShowItem();
                    _destGameObject.GetComponent<FinalDestination>().justReach = true;
           
                    break;
                case SuccessType.StayPoint:
                    InstOrDestDestination(true);
                    ArrowGameObject.gameObject.SetActive(true);
                    RotatingTransform.Target = _destGameObject.transform;
                    _destGameObject.GetComponent<bl_MiniMapItem>().ShowItem();
                    _destGameObject.GetComponent<FinalDestination>().stayTime = successDestinationStayTime;
                    break;
                case SuccessType.DistanceToObject:
                    InstOrDestDestination(true);
                    if (InstantiateAICars)
                    {
                        

                    }
                    _destGameObject.GetComponent<bl_MiniMapItem>().ShowItem();
                    break;
                case SuccessType.TimeStayed:
                    break;
                case SuccessType.DestructionOfObjects:
                    break;
                case SuccessType.Speed:
                    break;
                case SuccessType.StayPointCheckpoint:
                    InstOrDestDestination(true);
                    ArrowGameObject.gameObject.SetActive(true);
                    // The arrow targets the first child, and the minimap item and FinalDestination
                    // are looked up among the children rather than on the root.
                    RotatingTransform.Target = _destGameObject.transform.GetChild(0);
                    _destGameObject.GetComponentInChildren<bl_MiniMapItem>().HideItem();
                    _destGameObject.GetComponentInChildren<FinalDestination>().stayTime = successDestinationStayTime;
                    break;
               
                default:
                    // Any success type not listed throws; Awake, HUDAndBars and InitiateBarsAndHUD
                    // do the same.
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            InstOrDestroyAICars(false);
            switch (CurrentMissionSuccessType)
            {
                case SuccessType.ReachPoint:
                    InstOrDestDestination(false);
                    break;
                case SuccessType.StayPoint:
                    InstOrDestDestination(false);
                    break;
                case SuccessType.DistanceToObject:
                    // The object may be the AI car, which InstOrDestroyAICars has just destroyed too.
                    InstOrDestDestination(false);
                    break;
                case SuccessType.TimeStayed:
                    break;
                case SuccessType.DestructionOfObjects:
                    break;
                case SuccessType.Speed:
                    break;
                case SuccessType.StayPointCheckpoint:
                    InstOrDestDestination(false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the object can still be reached to hide its
    /// minimap item.
    /// </summary>
    private void DisableFinalDestination()
    {
        InstOrDestDestination(false);
        _destGameObject.GetComponent<bl_MiniMapItem>().HideItem();

    }

    /// <summary>
    /// Pushes this mission's name, texts, cash and stars to the shared GameManager panel and marks
    /// it as the current mission.
    /// </summary>
    public void UpdateMissionInfo()
    {
        GameManager.instance.missionFailure.text = FailureCriteriaText;
        GameManager.instance.missionName.text = MissionName;
        GameManager.instance.missionObjective.text = ObjectiveText;
        GameManager.instance.currentMission = MissionIndex;
        GameManager.instance.missionCash.text = CashEarned.ToString();
        GameManager.instance.missionStars.UpdateStars(StarsEarned);
    }

    /// <summary>
    /// A TimeStayed goal takes precedence over a failure time limit; with neither, 10000 is
    /// returned. Example: successTimeStayed 60 with 15 seconds elapsed gives 45.
    /// </summary>
    private float RemainingTime()
    {
        if(CurrentMissionSuccessType == SuccessType.TimeStayed)
        return successTimeStayed - _timeSinceStart;
        if (isFailureTime) 
        return  failureTime - _timeSinceStart;
        return 10000;
    }





	/// <summary>
	/// Each call counts one hit, but only while damage is a failure rule and the mission is
	/// running. With failureDamage 3 the third hit fails, since the test is greater-or-equal.
	/// </summary>
	public void DamageController ()
	{
        Debug.Log("DAMAGECONTROLLER is Called on " + gameObject.name);

        if (isFailureDamage && CurrentMissionState == MissionState.DuringMission)
		{
			
			_vehicleHitsCount++;
		    HUDAndBars();
            Debug.Log("DAMAGECONTROLLER is Called on " + gameObject.name + "Is Failure Worked. Vehicle Hits are " + _vehicleHitsCount);
            if (_vehicleHitsCount >= failureDamage)
			{
				CompleteMission(false);
			}
		}
	}	


	/// <summary>
	/// Counts a destroyed enemy. A DestructionOfObjects goal is checked instead of the failure
	/// destruction limit, not as well as it.
	/// </summary>
	public void EnemyHitsController()
	{	
        if (CurrentMissionState == MissionState.DuringMission)
        {
            Debug.Log("VehicleHitsCONTROLLER is Called on " + gameObject.name);


            _enemiesDestroyed++;
            HUDAndBars();
            if (CurrentMissionSuccessType == SuccessType.DestructionOfObjects)
            {
                if (_enemiesDestroyed >= successDestructionCount)
                {

                    CompleteMission(true);

                }
            }
            else if (isFailureDestruction)
            {
                if (_enemiesDestroyed >= failureDestructionCount)
                    CompleteMission(false);
            }

        }
	}
	
	/// <summary>
	/// Reached points end the mission only for the ReachPoint, StayPoint and StayPointCheckpoint
	/// types chosen in Awake.
	/// </summary>
	public void ObjectiveReachedController()
	{
        if (CurrentMissionState == MissionState.DuringMission)
        {
            Debug.Log("ObjectiveReachedController is Called on " + gameObject.name);
            if (isSuccessReachPoint)
            {
                CompleteMission(true);
            }
        }
	}
	/// <summary>
	/// Failure is tested before success and returns, so if failureTime and successTimeStayed are
	/// both 60, the mission fails.
	/// </summary>
	public void CalculateTime() 
	{
        if (CurrentMissionState == MissionState.DuringMission)
        {
            _timeSinceStart += Mathf.Max(_refreshSamplingTime, Time.deltaTime);
            HUDAndBars();
            if (isFailureTime)
            {
                if (_timeSinceStart >= failureTime)
                {
                    CompleteMission(false);
                   
                   CancelInvoke("CalculateTime");
                   return;

                }
            }
            if (CurrentMissionSuccessType == SuccessType.TimeStayed)
            {
                if (_timeSinceStart >= successTimeStayed)
                {
                    CompleteMission(true);
                    CancelInvoke("CalculateTime");
                }
            }
        }
	}

	private void CalculateDistance ()
	{
        if (CurrentMissionState == MissionState.DuringMission)
        {
            // Skips ticks while the game is in any other state, without stopping the repeat.
            if (GameManager.instance.CurrentState != GameManager.GameState.MissionState)
            {
                return;
            }

            // Rounded to whole units, so 12.6 becomes 13 before any comparison.
            _distanceToObject = Mathf.RoundToInt(Vector3.Distance(_destGameObject.transform.position, Player.transform.position));
            HUDAndBars();
            Debug.Log("The distance to the object is" + _distanceToObject);

            if (isFailureDistance)
            {
                // Both checks use greater-than, so moving away from the object can fail one rule
                // and satisfy the other. When both are met in the same tick, failure wins.
                if (_distanceToObject > failureDistance)
                {
                    CompleteMission(false);
                    CancelInvoke("CalculateDistance");
                    return;

                }
            }
            if (CurrentMissionSuccessType == SuccessType.DistanceToObject)
            {
                if (_distanceToObject > successDistance)
                {
                    CompleteMission(true);
                    CancelInvoke("CalculateDistance");
                }
            }
        }
    }
	private void CalculateSpeed()
	{
	    // Checked before the mission state, the reverse of CalculateDistance; either way, both
	    // must hold.
	    if (GameManager.instance.CurrentState != GameManager.GameState.MissionState)
	    {
	        return;
	    }
        if (CurrentMissionState == MissionState.DuringMission)
        {

            // Keeps the peak rather than the current speed, so once a limit is crossed it stays
            // crossed.
            if (_highSpeed < Mathf.RoundToInt(Player.GetComponent<VehicleSpecs>().GetSpeed()))
            {
                _highSpeed =Mathf.RoundToInt(Player.GetComponent<VehicleSpecs>().GetSpeed());
                HUDAndBars();
            }

            if (isFailureSpeed)
            {
                if (_highSpeed > failureSpeed)
                {
                    CompleteMission(false);

                    CancelInvoke("CalculateSpeed");
                    return;

                    }
            }
            if (CurrentMissionSuccessType == SuccessType.Speed)
            {
                if (_highSpeed > successSpeed)
                {
                    CompleteMission(true);
                    CancelInvoke("CalculateSpeed");
                }

            }
        }
    }


    /// <summary>
    /// Success-type widgets are written first and enabled failure rules after. When both use the
    /// same widget, the failure rule's value shows: a Speed goal with isFailureSpeed displays
    /// failureSpeed as the total.
    /// </summary>
    void HUDAndBars()
    {
        switch (CurrentMissionSuccessType)
        {
            case SuccessType.ReachPoint:
                break;
            case SuccessType.StayPoint:
                GameManager.instance.DistanceBar.fillAmount = _destGameObject.GetComponent<FinalDestination>().timer /successDestinationStayTime;
                break;
            case SuccessType.DistanceToObject:
                GameManager.instance.DistanceBar.fillAmount = _distanceToObject / successDistance;
                break;
            case SuccessType.TimeStayed:
                GameManager.instance.DistanceBar.fillAmount = _timeSinceStart/successTimeStayed;
                GameManager.instance.TimeLimitText.text = FloatTime.FloatToTime(RemainingTime(),"#0:00.00");
                break;
            case SuccessType.DestructionOfObjects:
                GameManager.instance.ObjectsDestoyedText.text = _enemiesDestroyed.ToString();
                GameManager.instance.ObjectsTotalText.text = "  / "+successDestructionCount.ToString();
                break;
            case SuccessType.Speed:
                GameManager.instance.ObjectsDestoyedText.text = _highSpeed.ToString();
                GameManager.instance.ObjectsTotalText.text = successSpeed.ToString();
                break;
            case SuccessType.StayPointCheckpoint:
                break;
                default:
                throw new ArgumentOutOfRangeException();
        }
        if (isFailureDamage)
        {
            // Cast to float so the fill is fractional: 2 hits with failureDamage 4 give 0.5.
            GameManager.instance.DamageBar.fillAmount = (float)_vehicleHitsCount / failureDamage;

        }
        if (isFailureDestruction)
        {
            GameManager.instance.ObjectsDestoyedText.text = _enemiesDestroyed.ToString();
            GameManager.instance.ObjectsTotalText.text = failureDestructionCount.ToString();

        }
        if (isFailureDistance)
        {
            GameManager.instance.DistanceBar.fillAmount =_distanceToObject / failureDistance;
        }
        if (isFailureSpeed)
        {
            GameManager.instance.ObjectsDestoyedText.text = _highSpeed.ToString();
            GameManager.instance.ObjectsTotalText.text = failureSpeed.ToString();
        }
        if (isFailureTime)
        {
            GameManager.instance.TimeLimitText.text = FloatTime.FloatToTime(RemainingTime(), "#0:00.00");
        }
    }


    /// <summary>
    /// Shows or hides the widgets HUDAndBars fills, chosen by the same type and flags, so the two
    /// must change together when a widget is added.
    /// </summary>
    private void InitiateBarsAndHUD(bool on)
    {
        switch (CurrentMissionSuccessType)
        {

            case SuccessType.ReachPoint:
                GameManager.instance.ArrowLookAt.gameObject.SetActive(on);
                break;
            case SuccessType.StayPoint:
                GameManager.instance.ArrowLookAt.gameObject.SetActive(on);
                GameManager.instance.DistanceBarBase.SetActive(on);
                break;
            case SuccessType.DistanceToObject:
                GameManager.instance.DistanceBarBase.SetActive(on);
                break;
            case SuccessType.TimeStayed:
                GameManager.instance.DistanceBarBase.SetActive(on);
                GameManager.instance.TimeLimitTextBase.SetActive(on);
                break;
            case SuccessType.DestructionOfObjects:
                GameManager.instance.ObjectsDestoyedTextBase.SetActive(on);

                break;
            case SuccessType.Speed:      
                GameManager.instance.ObjectsDestoyedTextBase.SetActive(on);
                break;
            case SuccessType.StayPointCheckpoint:
                GameManager.instance.ArrowLookAt.gameObject.SetActive(on);
  
                break;
                default:
                throw new ArgumentOutOfRangeException();
        }

        if (isFailureDamage)
        {
            GameManager.instance.DamageBarBase.SetActive(on);
        }
        if (isFailureDestruction)
        {
            GameManager.instance.ObjectsDestoyedTextBase.SetActive(on);
        }
        if (isFailureDistance)
        {
            GameManager.instance.DistanceBarBase.SetActive(on);
             }
        if (isFailureSpeed)
        {
            GameManager.instance.ObjectsDestoyedTextBase.SetActive(on);
        }
        if (isFailureTime)
        {
            GameManager.instance.TimeLimitTextBase.SetActive(on);
        }
        // The pause texts are written on both show and hide.
        GameManager.instance.PauseHeaderText.text = ObjectiveText;
        GameManager.instance.PauseFooterText.text = FailureCriteriaText;
    }

    private void ChangeStartingMissionText()
    {
        GameManager.instance.ObjectiveTextStart.text = ObjectiveText;
        GameManager.instance.FailureTextEnd.text =FailureCriteriaText;
    }

    /// <summary>
    /// MissionIndex comes from the sibling order, so reordering missions in the hierarchy changes
    /// which stored stars, completion and analytics index each one uses.
    /// </summary>
    private void Awake()
    {
        MissionIndex = this.transform.GetSiblingIndex();
        StarsEarned = PlayerPrefsManager.GetStarsForLevel(MissionIndex);
       
        switch (CurrentMissionSuccessType)
        {
            case SuccessType.ReachPoint:    
  			case SuccessType.StayPoint:
			case SuccessType.StayPointCheckpoint:
                isSuccessReachPoint =  true;
                break;
            case SuccessType.DistanceToObject:
            case SuccessType.TimeStayed:
            case SuccessType.DestructionOfObjects:
            case SuccessType.Speed:
                isSuccessReachPoint =  false;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Only offered in free roam, so entering during a mission does nothing. Time is slowed to 0.2
    /// while the statement canvas is up.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
           
            if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
            {
                // The player reference comes from the vehicle that entered, overwriting any
                // inspector value.
                Player = other.GetComponentInParent<VehicleSpecs>().gameObject;
                UpdateMissionInfo();
                GameManager.instance.MissionStatementCanvas.SetActive(true);
                Debug.Log(other.transform.position);
                Time.timeScale = .2f;
                GetComponent<bl_MiniMapItem>().HideItem();
            }
        }
    }

    /// <summary>
    /// Only DuringMission lets controllers act; the two wait states cover the start and end delays.
    /// </summary>
    public enum MissionState
    {
        DuringMission,
        MissionFailed,
        MissionSuccess,
        MissionWaitToStart,
        MissionWaitToEnd,
    }

    public enum StarsBasedOn
    {
        Time,//all lower time = less stars
        Distance,//so stars is based on how less distance it is.
        EnemiesDestroyed,
        HighSpeed,
        DamageControl,//so less damage you got, more stars you earn
    }
    public enum SuccessType
    {
        ReachPoint,
        StayPoint,
        DistanceToObject,
        TimeStayed,
        DestructionOfObjects,
        Speed,
	    StayPointCheckpoint,
       
    }


}
