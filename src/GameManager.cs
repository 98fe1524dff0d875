using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public static GameManager instance = null;
    public ChangeLanguage languageChanger;

    public void restoreRemoveAds()
    {
        SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.RestorePurchases();
    }



    public enum StoreStateButtons
    {
        Back,
        UnlockEverything,
        RewardVideoCoins,
        _UnlockVehicles,
        _RemoveDamage,
        _RemoveFuelConsumption,
        _5000Coins,
        _10000Coins,
        _15000Coins
    }


    public enum GamePlayStateButtons
    {
        Pause,
        RefuelDone,
        FillTankRefuel, //Watch Ad
        DamageRepairDone,
        DamageRepairFull,   //Watch Ad
        TestDriveVehicleDamagePenaltyOK,    //This would only appear you when you damag a car in test drive, we would deduct money from player and restart..
        AcceptMission,
        RejectMission,
        TestDriveTimeOverMenu,
        TestDriveMoreTime,         //Watch Ad
        MissionRestartCompleted,
        MissionExitCompleted,
        MissionRestartFailed,
        MissionExitFailed,
        MissionPlayFromCS,
        DoubleRewardMission,     //Watch Ad
        ResetCarPosition,     //This is the Refresh button next to the little map player can click to Reset his position if car got stuck..
    }
    public enum BeginStateButtons
    {
        Play,
        Garage,
        Store,
        Settings,
        Share,
        Facebook,
    }
    public enum GarageStateButtons
    {
        Play,
        TestDrive, TestDrive_OK, TestDrive_Back,
        Back,
        NextVehicle,
        PreviousVehicle,
        Store,
        BuyVehicle,
        Modify,UnlockEverything,
        Paint, Spoilers, Wheels, Engine,
        ModifyBack, BuyModification
    }

    public enum PauseStateButtons
    {
        Resume,
        Restart,
        Abort,
        Menu,
        LanguageChanger,
        ControlTypeChanger,
        GraphicsQualityChanger,
        SoundToggle,
        MusicToggle,
        SettingsMenu,
        Respawn

    }
    public enum SettingsStateButtons
    {
        Back,
        Controls,
        Metrics,
        Graphics,
        Sensitivity,
        Language,
        Sounds,
        Music
    }

    public enum GameState
    {
        BeginState,
        GarageState,
        StoreState,
        SettingsState,
        FreeRoamState,
        PauseFreeRoamState,
        RefuelState,
        DamageState,
        TestDriveState,
        PauseTestDriveState,
        MissionState, 
        PauseMissionState,
        MissionCompleteState,
        MissionFailState
    }

    public GameState CurrentState = GameState.BeginState;
    GameState _previousState;
    GameState _pauseBeforeGamestate;

    [Header("GUI Stats to Display")]


    [Header("Begin State")]
    public string shareURL;
    public string facebookURL;
    public Text[] distanceTravelledText;
    public Text[] starsEarnedText;
    public Text[] cashEarnedText;

    [Space(10)]
    [Header("Garage State")]
    public Text carNameText;
    public Text GSPriceText;

    [Space(5)]
    public Image accelerationStatsBar;
    public Image handlingStatsBar;
    public Image topSpeedStatsBar;
    public Image brakesStatsBar;
    public Image mileageStatsBar;
    public Image toughnessStatsBar;
    [Space(5)]
    [Header("Garage Mode")]
    public GameObject selectedVehiclePanel;
    public GameObject newVehiclePanel;
    public GameObject testDrivePanel;
    private int vehicleIndexNumber;
    public int penaltyTestDrive = 300;

    [Header("Game Play State")]

    public bl_MiniMap miniMapController;
    public GameObject miniMapInstanceCanvas;

    public Image fuelAmountNeedle;
    public GameObject refuelCanvas;
    public GameObject refuelDoneButton;
    public GameObject damageDoneButton;
    public GameObject damagedCarDuringTestDriveCanvas;
    public GameObject testDriveTimesUpPanel;

    [Header("In-App Buttons")]
    public GameObject UnlockVehicles;
    public GameObject Premium;
    public GameObject InfiniteFuel;
    public GameObject Coins_5000;
    public GameObject Coins_10000;
    public GameObject Coins_15000;



    [Header("Mission Objects")]

    public Text missionName;
    public Text missionObjective;
    public Text missionCash;
    public Text missionFailure;
    [HideInInspector]
    public Transform CurrentResetPoint;


   
    public MissionStatementStars missionStars;


    public GameObject missionFailureCanvas;
    public GameObject missionCompleteCanvas;
    public GameObject missionInitializeCanvas;

    public GameObject MissionStartSequenceCanvas;
    public Text ObjectiveTextStart;
    public Text FailureTextEnd;
    public GameObject MissionEndSuccessSequenceCanvas;
    public GameObject MissionEndFailureSequenceCanvas;
    public GameObject _3StarsCanvas;
    public GameObject _2StarsCanvas;
    public GameObject _1StarsCanvas;
    public GameObject MissionDoubleRewardButton;




    [Header("Mission Cutscene Objects")]
    public GameObject CutsceneCanvas;
    public Text missionCSName;
    public Text missionCSObjective;


    [Header("In Mission Bars and Text")]
    public GameObject DamageBarBase;
    public Image DamageBar;
    public GameObject TimeLimitTextBase;
    public Text TimeLimitText;


    public GameObject DistanceBarBase;
    public Image DistanceBar;


    public GameObject ObjectsDestoyedTextBase;
    public Text ObjectsDestoyedText;
    public Text ObjectsTotalText;

    public GameObject SpeedBarBase;
    public Image SpeedBar;

    [Header("Pause State")]
    public GameObject abortButton;
    public GameObject restartButton;
    public GameObject respawnButton;
    public GameObject menuButton;
    public Text PauseHeaderText;
    public string PauseFreeRoamHeaderString;
    public string PauseTestDriveHeaderString;
    public Text PauseFooterText;
    public string PauseFreeRoamFooterString;
    public string PauseTestDriveFooterString;

    public Text TreasurePauseStatsText;
    public Text SpecialPauseStatsText;
    public Text VehiclesUnlockedPauseStatsText;
    public Text MissionsCompletedPauseStatsText;

    [Header("GameState Canvases")]
    public GameObject beginStateCanvas;

    public GameObject garageStateCanvas;
    public GameObject normalGarageStateCanvas;

    public GameObject settingsStateCanvas;
    public GameObject storeStateCanvas;


    public GameObject GamePlayStateCanvas;
    public GameObject MissionStatementCanvas;

    public GameObject pauseStateCanvas;

    public GameObject HUDCanvas;

    [Header("Navigation")]
    public RotateTowardsDestination DestinationLookAtObject;
    public TakeRotationFrom ArrowLookAt;

    [Header("Vehicle Array")]
    public GameObject[] vehicleArray;
    public GameObject VehicleStartingPosition;

    [Header("Mission Array")]
    [HideInInspector]
    public GameObject[] missionArray;
    public GameObject missionParent;
    [HideInInspector]
    public int currentMission;

    [Header("Test Drive Stuff")]
    public float TestDriveTimeLimit;
    public Image TestDriveTimeLeftFillBar;
    public Text TestDriveTimeLeftText;

    [Header("Extra Stuff")]
    private GameObject playerReferance;
    public VehicleSpecs VehicleSpecsInstance;


    public float waitTime;

    public DriftManager _driftManager;

    public IEnumerator ResetPlayerPosition(float _waitTime)
    {
        playerReferance.GetComponent<Rigidbody>().velocity = Vector3.zero;
        yield return new WaitForSeconds(_waitTime);
    }

    public void DestinationManager()
    {
        Debug.Log("Destination Reached");
        switch (CurrentState)
        {
            case GameState.FreeRoamState:

                break;
            case GameState.TestDriveState:

                break;
            case GameState.MissionState:
                missionArray[currentMission].GetComponent<Mission>().ObjectiveReachedController();
                break;
        }
    }

    public void MissionCompleteGUIManager(int _stars,bool on)
    {
        if (on)
        {
            if (_stars == 3)
            {
                _3StarsCanvas.SetActive(true);
            }
            else if (_stars == 2)
            {
                 _2StarsCanvas.SetActive(true);
            }
            else if (_stars == 1)
            {
                _1StarsCanvas.SetActive(true);
            }
        }
       else
        {
            _1StarsCanvas.SetActive(false);
            _2StarsCanvas.SetActive(false);
            _3StarsCanvas.SetActive(false);
        }
    }

    public void GUIStatsUpdater()
    {
        foreach(Text item in starsEarnedText)
        {
            item.text = PlayerPrefsManager.GetStars().ToString();

        }

        foreach (Text item in distanceTravelledText)
        {
            item.text = PlayerPrefsManager.GetDistanceTravelled().ToString();
        }

        foreach (Text item in cashEarnedText)
        {
            item.text = PlayerPrefsManager.GetCash().ToString();
        }


        TreasurePauseStatsText.text = PlayerPrefsManager.GetHitTreasureCount().ToString()+" / "+ PlayerPrefsManager.GetTotalTreasure();
        SpecialPauseStatsText.text = PlayerPrefsManager.GetHitSPTreasureCount().ToString() + " / " + PlayerPrefsManager.GetTotalSPTreasure();
        VehiclesUnlockedPauseStatsText.text = PlayerPrefsManager.GetUnlockedVehiclesCount().ToString() + " / " + PlayerPrefsManager.GetTotalVehicles();
        MissionsCompletedPauseStatsText.text = PlayerPrefsManager.GetCompletedMissionCount().ToString() + " / " + PlayerPrefsManager.GetTotalMissions();
    }

    public void FullFuelSuccess()
    {
        VehicleSpecsInstance.FillTank();
        ChangeGameState(GameState.FreeRoamState);
        refuelCanvas.SetActive(false);
    }

    public void FullRepairSuccess()
    {
        VehicleSpecsInstance.RepairCar();
        ChangeGameState(GameState.FreeRoamState);
    }

    public void BonusTimeSuccess()
    {
        timeSinceStart -= 180;
        testDriveTimesUpPanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void DoubleRewardSuccess()
    {
        PlayerPrefsManager.ChangeCash(2000);
        Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Success");
        GUIStatsUpdater();
        MissionDoubleRewardButton.SetActive(false);
    }

    public void StoreFreeCoinsSuccess()
    {
        PlayerPrefsManager.ChangeCash(1000);
        Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Success");
        GUIStatsUpdater();
    }

    public void ResetPlayer()
    {
        if (CurrentState == GameState.FreeRoamState||CurrentState == GameState.TestDriveState)
        {
                 VehicleSpecsInstance.ResetVehicleFreeRoam();
        }
        else if(CurrentState == GameState.MissionState)
        {
                    VehicleSpecsInstance.ResetCarAt(CurrentResetPoint);
        }

    }



    public void PlayMissionCompleteAudio(bool Success)
    {
        if (Success)
        { 
         SoundManager.instance.PlaySingle(SoundManager.instance.WinningSound);
        }
        else
        {
            SoundManager.instance.PlaySingle(SoundManager.instance.LosingSound);
        }
    }

    public void ChangeGameState(GameState givenState)
    {
        _previousState = CurrentState;

        switch (givenState)
        {
            case GameState.BeginState:
                CurrentState = GameState.BeginState;
                switch (_previousState)
                {
                    case GameState.FreeRoamState:
                    case GameState.PauseFreeRoamState:
                    case GameState.RefuelState:
                    case GameState.DamageState:
                    case GameState.PauseTestDriveState:
                    case GameState.MissionState:
                    case GameState.PauseMissionState:
                        foreach (GameObject item in vehicleArray)
                        {
                            item.transform.position = VehicleStartingPosition.transform.position;
                            item.transform.rotation = VehicleStartingPosition.transform.rotation;

                        }

                        VehicleSpecsInstance.ZeroVelocity();
                        break;
                    case GameState.TestDriveState:
                        foreach (GameObject item in vehicleArray)
                        {
                            item.transform.position = VehicleStartingPosition.transform.position;
                            item.transform.rotation = VehicleStartingPosition.transform.rotation;

                        }

                        VehicleSpecsInstance.ZeroVelocity();

                        break;
                }

                carChanger(PlayerPrefsManager.GetSelectedVehicle());

                Singleton<CameraManager>.Instance.ChangeCamera(0.02f, RCC_Camera.CameraMode.CINEMATIC);
                FixUpGUI(CurrentState);
                GUIStatsUpdater();
                break;

            case GameState.GarageState:
                vehicleIndexNumber = PlayerPrefsManager.GetSelectedVehicle();
                VehicleSpecsInstance.InitiateVehicleForPlay(false);
                carChanger(vehicleIndexNumber);
                CurrentState = GameState.GarageState;

                Singleton<CameraManager>.Instance.OrbitCamera();
                FixUpGUI(CurrentState);

                break;
            case GameState.StoreState:
                CurrentState = GameState.StoreState;
                FixUpGUI(CurrentState);
                break;
            case GameState.SettingsState:
                CurrentState = GameState.SettingsState;
                FixUpGUI(CurrentState);
                break;
            case GameState.FreeRoamState:

                CurrentState = GameState.FreeRoamState;
                switch (_previousState)
                {
                    case GameState.BeginState:
                    case GameState.GarageState:
                        VehicleSpecsInstance.InitiateVehicleForPlay(true);
                        break;
                }
                Time.timeScale = 1;

                Singleton<TrafficManager>.Instance.ShowHideAllTraffic(true);
                Singleton<TreasureManager>.Instance.HideShowAllTreasure(true);

                hasTimeLimit = false;
                FixUpGUI(CurrentState);
                ToggleAllMissionIcons(true);
                Singleton<CameraManager>.Instance.ChangeCamera(0.1f, RCC_Camera.CameraMode.TPS);
                break;
            case GameState.PauseFreeRoamState:
                CurrentState = GameState.PauseFreeRoamState;
                FixUpGUI(CurrentState);
                PauseHeaderText.text = PauseFreeRoamHeaderString;
                PauseFooterText.text = PauseFreeRoamFooterString;
                Time.timeScale = 0;

                break;
            case GameState.RefuelState:

                Singleton<RandomTextChooser>.Instance.ChangeTexts();
                CurrentState = GameState.RefuelState;
                FixUpGUI(CurrentState);
                Time.timeScale = 0.2f;
                FGLEnhance.ShowInterstitialAd("default");
                currentButton = ButtonToShow.RefuelButton;
                Invoke("showButton", waitTime * 0.2f);
                break;
            case GameState.DamageState:
                Singleton<RandomTextChooser>.Instance.ChangeTexts();
                CurrentState = GameState.DamageState;
                Time.timeScale = 0.2f;
                FixUpGUI(CurrentState);
                FGLEnhance.ShowInterstitialAd("default");
                VehicleSpecsInstance.RepairCar();
                currentButton = ButtonToShow.DamageDoneButton;
                Invoke("showButton", waitTime * 0.2f);
                break;

            case GameState.MissionState:
                CurrentState = GameState.MissionState;
                Time.timeScale = 1;
                Singleton<TrafficManager>.Instance.ShowHideAllTraffic(false);
                Singleton<TreasureManager>.Instance.HideShowAllTreasure(false);
                FixUpGUI(CurrentState);
                // A resumed mission keeps the damage taken in it.
                if (_previousState != GameState.PauseMissionState)
                    VehicleSpecsInstance.RepairCar();
                ToggleAllMissionIcons(false);
                break;
            case GameState.PauseMissionState:
                CurrentState = GameState.PauseMissionState;
                FixUpGUI(CurrentState);
                Time.timeScale = 0;
                break;
            case GameState.MissionCompleteState:
                CurrentState = GameState.MissionCompleteState;
                FixUpGUI(CurrentState);
                Time.timeScale = 0.2f;
                break;
            case GameState.MissionFailState:
                CurrentState = GameState.MissionFailState;
                FixUpGUI(CurrentState);
                Time.timeScale = 0.2f;
                break;

            case GameState.TestDriveState:
                CurrentState = GameState.TestDriveState;
                Singleton<TreasureManager>.Instance.HideShowAllTreasure(false);
                hasTimeLimit = true;
                timeLimit = TestDriveTimeLimit;
                FixUpGUI(CurrentState);
                VehicleSpecsInstance.InitiateVehicleForPlay(true);
                ToggleAllMissionIcons(false);
                Singleton<CameraManager>.Instance.ChangeCamera(0.1f, RCC_Camera.CameraMode.TPS);
                if(_previousState != GameState.PauseTestDriveState)
                {
                    timeSinceStart = 0;
                }
                break;
            case GameState.PauseTestDriveState:
                CurrentState = GameState.PauseTestDriveState;
                FixUpGUI(CurrentState);
                Time.timeScale = 0;
                PauseHeaderText.text = PauseTestDriveHeaderString;
                PauseFooterText.text = PauseTestDriveFooterString;
                break;

            default:
                Debug.LogError("PROBLEM IN CHANGEGAMESTATE, Got to an unreachable state");
                break;

        }

        Debug.Log("Going from " + _previousState + " to " + CurrentState);
    }

    void FixUpGUI(GameState curState)
    {
        switch (curState)
        {
            case GameState.BeginState:
                beginStateCanvas.SetActive(true);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(false);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(false);
                missionParent.SetActive(false);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                refuelCanvas.SetActive(false);
                ArrowLookAt.gameObject.SetActive(false);
                break;
            case GameState.GarageState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(true);
                normalGarageStateCanvas.SetActive(true);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(false);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(false);
                missionParent.SetActive(false);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(true);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                refuelCanvas.SetActive(false);
                break;
            case GameState.StoreState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(true);
                GamePlayStateCanvas.SetActive(false);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(false);
                missionParent.SetActive(false);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                refuelCanvas.SetActive(false);
                break;
            case GameState.SettingsState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(true);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(false);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(false);
                missionParent.SetActive(false);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                refuelCanvas.SetActive(false);
                break;
            case GameState.FreeRoamState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(true);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(true);
                missionParent.SetActive(true);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                damageDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(true);
                refuelCanvas.SetActive(false);
                ArrowLookAt.gameObject.SetActive(false);

                DamageBarBase.SetActive(false);
                TimeLimitTextBase.SetActive(false);
                MissionDoubleRewardButton.SetActive(true);
                MissionStartSequenceCanvas.SetActive(false);
                MissionEndSuccessSequenceCanvas.SetActive(false);
                MissionEndFailureSequenceCanvas.SetActive(false);
                break;
            case GameState.PauseFreeRoamState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(false);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(true);

                miniMapInstanceCanvas.SetActive(false);
                missionParent.SetActive(true);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                respawnButton.SetActive(true);
                menuButton.SetActive(true);
                abortButton.SetActive(false);
                restartButton.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                refuelCanvas.SetActive(false);
                break;

            case GameState.TestDriveState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(true);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(true);
                missionParent.SetActive(false);
                testDrivePanel.SetActive(true);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);

                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                refuelCanvas.SetActive(false);
                DamageBarBase.SetActive(true);
                TimeLimitTextBase.SetActive(true);


                break;
            
            case GameState.PauseTestDriveState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(false);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(true);

                miniMapInstanceCanvas.SetActive(true);
                missionParent.SetActive(false);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                respawnButton.SetActive(false);
                menuButton.SetActive(false);
                restartButton.SetActive(false);
                abortButton.SetActive(true);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                refuelCanvas.SetActive(false);
                break;
            case GameState.MissionState:

                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(true);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(true);
                missionParent.SetActive(true);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                refuelCanvas.SetActive(false);
                break;
            case GameState.PauseMissionState:

                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(false);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(true);

                miniMapInstanceCanvas.SetActive(true);
                missionParent.SetActive(true);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                refuelCanvas.SetActive(false);
                respawnButton.SetActive(false);
                menuButton.SetActive(false);

                abortButton.SetActive(true);
                restartButton.SetActive(true);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                break;



            case GameState.RefuelState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(false);
                missionParent.SetActive(false);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);    
                GamePlayStateCanvas.SetActive(true);
                refuelCanvas.SetActive(true);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                break;
            case GameState.DamageState:
                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(true);
                MissionStatementCanvas.SetActive(false);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(false);
                missionParent.SetActive(false);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                damageDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);

                refuelCanvas.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);

                break;
            case GameState.MissionCompleteState:
                FGLEnhance.ShowInterstitialAd("default");

                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(true);
                MissionStatementCanvas.SetActive(true);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(true);
                missionParent.SetActive(true);
                testDrivePanel.SetActive(false);
                refuelCanvas.SetActive(false);              
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                missionFailureCanvas.SetActive(false);
                missionCompleteCanvas.SetActive(true);
                missionInitializeCanvas.SetActive(false);

                break;
            case GameState.MissionFailState:
                FGLEnhance.ShowInterstitialAd("default");

                beginStateCanvas.SetActive(false);
                garageStateCanvas.SetActive(false);
                normalGarageStateCanvas.SetActive(false);
                settingsStateCanvas.SetActive(false);
                storeStateCanvas.SetActive(false);
                GamePlayStateCanvas.SetActive(true);
                MissionStatementCanvas.SetActive(true);
                pauseStateCanvas.SetActive(false);

                miniMapInstanceCanvas.SetActive(true);
                missionParent.SetActive(true);
                testDrivePanel.SetActive(false);
                refuelDoneButton.SetActive(false);
                testDriveTimesUpPanel.SetActive(false);
                newVehiclePanel.SetActive(false);
                selectedVehiclePanel.SetActive(false);
                refuelCanvas.SetActive(false);
                missionFailureCanvas.SetActive(true);
                missionCompleteCanvas.SetActive(false);
                missionInitializeCanvas.SetActive(false);
                break;
        }
    }

    // Use this for initialization
    void Awake()
    {

        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);


        if (!PlayerPrefs.HasKey("Selected_Vehicle"))
        {



            PlayerPrefs.SetInt("Selected_Vehicle", 0);
            PlayerPrefsManager.UnlockVehicle(0);

            PlayerPrefsManager.ToggleSound(true);
            PlayerPrefsManager.ToggleMusic(true);


            PlayerPrefsManager.SetControlsIndex(0);
            PlayerPrefsManager.SetTotalVehicles(vehicleArray.Length);
            Debug.Log(PlayerPrefsManager.GetTotalVehicles() + "Are total VEHS");
            PlayerPrefsManager.SetTotalMissions(missionParent.transform.childCount);

            PlayerPrefsManager.setSensitivity(1);
            Singleton<SettingsManager>.Instance.SetSensitivity(1);
        }
        vehicleArray[PlayerPrefsManager.GetSelectedVehicle()].SetActive(true);


        missionArray = new GameObject[missionParent.transform.childCount];
        for (int i = 0; i < missionParent.transform.childCount; i++)
        {
            missionArray[i] = missionParent.transform.GetChild(i).gameObject;
        }

        

    }

    public void RepairAllCars()
    {
        if(PlayerPrefs.GetInt("Cash") > 2500)
        {
            PlayerPrefsManager.ChangeCash(-2500);
            VehicleSpecsInstance.RepairCar();
        }


    }

    void Start()
    {
        CurrentResetPoint = VehicleStartingPosition.transform;
        ArrowLookAt.RotationSnatcher = DestinationLookAtObject.transform;
        DestinationLookAtObject.ArrowFrom = ArrowLookAt;
        Singleton<CameraManager>.Instance.ChangeCamera(0.1f, RCC_Camera.CameraMode.CINEMATIC);
        GUIStatsUpdater();

        ChangeGameState(GameState.BeginState);
        Singleton<SettingsManager>.Instance.ChangeController(PlayerPrefsManager.GetControlsIndex());
        languageChanger.ChangeCurrentLanguage(PlayerPrefsManager.GetCurrentLanguage());
        SoundManager.instance.PlayMusic(true);
        if (!IsInvoking("PerSecondUpdate"))
        {
            InvokeRepeating("PerSecondUpdate", 0, 1);
        }
    }

    void Update()
    {

        if(PlayerPrefs.GetInt("adsRemoved") == 1)
        {
           
        }

        if (PlayerPrefs.GetInt("Premium") == 1)
        {
           
        }

        if (PlayerPrefs.GetInt("CarsUnlocked") == 1)
        {
            
        }

        if (PlayerPrefs.GetInt("LevelsUnlocked") == 1)
        {
            
        }

#if UNITY_EDITOR
        if (Input.GetKey(KeyCode.R))
        {
           
            PlayerPrefs.DeleteAll();
        }
#endif
    }

    void PerSecondUpdate()
    {
        if (hasTimeLimit)
        {
            calculateTime();
        }
    }

    public bool hasTimeLimit;
    public float timeLimit;
    public float timeSinceStart;

    void calculateTime()
    {
        timeSinceStart = timeSinceStart + 1;
        TimeLimitText.text = FloatTime.FloatToTime(timeLimit - timeSinceStart, "#0:00");
        DamageBar.fillAmount = (timeLimit - timeSinceStart) / timeLimit;

        if (timeSinceStart >= timeLimit)
        {
            switch (CurrentState)
            {
                case GameState.TestDriveState:
                    testDriveTimesUpPanel.SetActive(true);
                    break;

            }
        }

    }

    //function that will call all the functions that are needed to change a car and all needed references
    void carChanger(int carNo)
    {
		carSwapper(carNo);
		Singleton<CameraManager>.Instance.SetPlayerCar(vehicleArray [carNo]);

		playerReferance = vehicleArray [carNo];
		miniMapController.m_Target = vehicleArray [carNo];
		VehicleSpecsInstance = vehicleArray [carNo].GetComponent<VehicleSpecs> ();
    }
    //functuon that Swaps the car
    void carSwapper(int carNo)
    {
        //cycle through all cars and make sure that they are turned off and the one we are calling is set to ON
        foreach (GameObject item in vehicleArray)
        {
            if (vehicleArray[carNo] != item)
                item.SetActive(false);
        }
        vehicleArray[carNo].SetActive(true);
        UpdateCarSpecs(carNo);
    }

    bool CheckIfVehicleIsUnlocked()
    {
        if (PlayerPrefsManager.IsVehicleUnlocked(vehicleIndexNumber))
        {
            PlayerPrefsManager.SelectVehicle(vehicleIndexNumber);
            newVehiclePanel.SetActive(false);
            selectedVehiclePanel.SetActive(true);
            return true;
            
        }
        else
        {
            if (PlayerPrefsManager.IsVehicleUnlocked(vehicleIndexNumber) == false)
            {
                newVehiclePanel.SetActive(true);
                return false;
            }
        }
        Debug.LogError("PROBLEM : PLAYERPREFS ISNT DETECTING UNLOCKED VEH");
        return false;
    }

    public void UpdateCarSpecs(int carNo)
    {

        VehicleSpecsInstance = vehicleArray[carNo].GetComponent<VehicleSpecs>();
        if (VehicleSpecsInstance)
        {
            if (accelerationStatsBar.type != Image.Type.Filled)
            {
                Debug.LogError(accelerationStatsBar.name + " Is Not set to filled Image");
            }
            else
            {
                accelerationStatsBar.fillAmount = VehicleSpecsInstance.acceleration;
            }

            if (topSpeedStatsBar.type != Image.Type.Filled)
            {
                Debug.LogError(topSpeedStatsBar.name + " Is Not set to filled Image");
            }
            else
            {
                topSpeedStatsBar.fillAmount = VehicleSpecsInstance.topSpeed;
            }

            if (handlingStatsBar.type != Image.Type.Filled)
            {
                Debug.LogError(handlingStatsBar.name + " Is Not set to filled Image");
            }
            else
            {
                handlingStatsBar.fillAmount = VehicleSpecsInstance.handling;
            }

            if (brakesStatsBar.type != Image.Type.Filled)
            {
                Debug.LogError(brakesStatsBar.name + " Is Not set to filled Image");
            }
            else
            {
                brakesStatsBar.fillAmount = VehicleSpecsInstance.brakes;
            }

            if (mileageStatsBar.type != Image.Type.Filled)
            {
                Debug.LogError(mileageStatsBar.name + " Is Not set to filled Image");
            }
            else
            {
                mileageStatsBar.fillAmount = VehicleSpecsInstance.mileage;
            }

            if (toughnessStatsBar.type != Image.Type.Filled)
            {
                Debug.LogError(toughnessStatsBar.name + " Is Not set to filled Image");
            }
            else
            {
                toughnessStatsBar.fillAmount = VehicleSpecsInstance.toughness;
            }


            GSPriceText.text = VehicleSpecsInstance.carPrice.ToString();
            carNameText.text = VehicleSpecsInstance.carName;
        }
        else
        {
            Debug.LogError("PROBLEM: no VehicleSpecs Script Attached.");
        }
    }

    void ToggleAllMissionIcons (bool on)
    {
        if (on)
        {
            foreach (GameObject item in missionArray)
            {
                item.SetActive(true);
                bl_MiniMapItem objectBl_MiniMapItem = item.GetComponent<bl_MiniMapItem>();
                if (objectBl_MiniMapItem)
                {
                    objectBl_MiniMapItem.ShowItem();
                }
            }
          
        }
        else
        {
            
            foreach (GameObject item in missionArray)
            {
                Debug.Log("should Get caleed now");
                bl_MiniMapItem objectBl_MiniMapItem = item.GetComponent<bl_MiniMapItem>();
                if (objectBl_MiniMapItem)
                {
                    objectBl_MiniMapItem.HideItem();
                    
                }
                item.SetActive(false);
            }

        }
    }
    //to turn on all the icons form the mission
    void allMissionsOn ()
    {
        foreach (GameObject item in missionArray)
        {
            item.SetActive(true);
        }
    }

    void RespawnCar()
    {
        playerReferance.transform.position = VehicleStartingPosition.transform.position;
        playerReferance.transform.rotation = VehicleStartingPosition.transform.rotation;
        StartCoroutine(ResetPlayerPosition(2));
    }

    void _BSMethods(BeginStateButtons currentButton)
    {
        switch (currentButton)
        {
            case BeginStateButtons.Play:
                ChangeGameState(GameState.FreeRoamState);
                break;
            case BeginStateButtons.Garage:
                ChangeGameState(GameState.GarageState);
                break;
            case BeginStateButtons.Store:
                ChangeGameState(GameState.StoreState);
                break;
            case BeginStateButtons.Settings:
                ChangeGameState(GameState.SettingsState);
                break;

            case BeginStateButtons.Share:
                Application.OpenURL(shareURL);
                break;
            case BeginStateButtons.Facebook:
                Application.OpenURL(facebookURL);
                break;
        }
    }

    //SO THIS IS OUR CLASS FOR CALLING THE METHODS, WE MADE A CUSTOM CLASS CALLED ENUM ACTION SO THAT WE CAN CONFIG THE BUTTONS FROM THE EDITOR
    //WHICH FUNCTION (SWITCH STATE THEN) EACH BUTTON WILL DELIVER (OUR ARGUMNET WILL CONTAIN WHICH BUTTON WAS CLICKED) ECT
    [EnumAction(typeof(BeginStateButtons))]
    public void BSMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _BSMethods((BeginStateButtons)argument);
    }

    void _GSMethods(GarageStateButtons currentButton)
    {
        switch (currentButton)
        {
            case GarageStateButtons.Play:
                carChanger(PlayerPrefsManager.GetSelectedVehicle());
                ChangeGameState(GameState.FreeRoamState);
                break;
            case GarageStateButtons.TestDrive:
                testDrivePanel.SetActive(true);
                break;
            case GarageStateButtons.TestDrive_OK:
                if (PlayerPrefsManager.GetCash() > 500)
                {
                    PlayerPrefsManager.ChangeCash(-500);
                    ChangeGameState(GameState.TestDriveState);
                    carChanger(vehicleIndexNumber);
                }
                else
                {
                    ChangeGameState(GameState.StoreState);
                }
                break;
            case GarageStateButtons.TestDrive_Back:
                testDrivePanel.SetActive(false);
                break;
            case GarageStateButtons.Back:
                ChangeGameState(GameState.BeginState);
                break;
            case GarageStateButtons.NextVehicle:
                if (vehicleIndexNumber + 1 < vehicleArray.Length)
                {
                    vehicleIndexNumber++;
                }
                else
                {
                    vehicleIndexNumber = 0;
                }
                if (CheckIfVehicleIsUnlocked())
                {
                    carChanger(vehicleIndexNumber);
                }
                else
                {
                    carSwapper(vehicleIndexNumber);
                    Singleton<CameraManager>.Instance.SetPlayerCar(vehicleArray[vehicleIndexNumber]);
                }
                Singleton<CameraManager>.Instance.OrbitCamera();
                break;
            case GarageStateButtons.PreviousVehicle:
                if (vehicleIndexNumber > 0 && vehicleIndexNumber < vehicleArray.Length)
                {
                    vehicleIndexNumber--;
                }
                else
                {
                    vehicleIndexNumber = vehicleArray.Length - 1;
                }
                if (CheckIfVehicleIsUnlocked())
                {
                    carChanger(vehicleIndexNumber);
                }
                else
                {
                    carSwapper(vehicleIndexNumber);
                    Singleton<CameraManager>.Instance.SetPlayerCar(vehicleArray[vehicleIndexNumber]);
                }
                Singleton<CameraManager>.Instance.OrbitCamera();
                break;
            case GarageStateButtons.Store:
                ChangeGameState(GameState.StoreState);
                break;
            case GarageStateButtons.BuyVehicle:
                if (PlayerPrefsManager.GetCash() >= VehicleSpecsInstance.carPrice)
                {
                    PlayerPrefsManager.UnlockVehicle(vehicleIndexNumber);
                    PlayerPrefsManager.ChangeCash(-VehicleSpecsInstance.carPrice);
                    PlayerPrefsManager.SelectVehicle(vehicleIndexNumber);
                    GUIStatsUpdater();
                    carChanger(vehicleIndexNumber);
                    FixUpGUI(GameState.GarageState);
                }
                else
                {
                    ChangeGameState(GameState.StoreState);
                }
                break;
            case GarageStateButtons.Modify:
                break;
            case GarageStateButtons.ModifyBack:
                break;
            case GarageStateButtons.UnlockEverything:
                break;
            case GarageStateButtons.BuyModification:
                break;
            case GarageStateButtons.Paint:
                break;
            case GarageStateButtons.Spoilers:
                break;
            case GarageStateButtons.Wheels:
                break;
            case GarageStateButtons.Engine:
                break;
            default:
                break;
        }
    }

    [EnumAction(typeof(GarageStateButtons))]
    public void GSMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _GSMethods((GarageStateButtons)argument);
    }

    void OnRewardDeclined()
    {
        // No reward comes, so no pending one may be granted by a later ad.
        PlayerPrefs.SetInt("WatchAd", 0);
        PlayerPrefs.SetInt("DoubleReward", 0);
        PlayerPrefs.SetInt("Refuled", 0);
        PlayerPrefs.SetInt("TestDrive", 0);
        PlayerPrefs.SetInt("Repair", 0);
    }

    void OnRewardUnavailable()
    {
        OnRewardDeclined();
    }

    void OnRewardGranted(FGLEnhance.RewardType rewardType, int count)
    {
        if(PlayerPrefs.GetInt("WatchAd") == 1)
        {
            instance.StoreFreeCoinsSuccess();
            
            PlayerPrefs.SetInt("WatchAd", 0);
        }

        if (PlayerPrefs.GetInt("DoubleReward") == 1)
        {
            instance.DoubleRewardSuccess();
            PlayerPrefs.SetInt("DoubleReward", 0);
        }

        if (PlayerPrefs.GetInt("Refuled") == 1)
        {
            instance.FullFuelSuccess();
            PlayerPrefs.SetInt("Refuled", 0);
        }

        if (PlayerPrefs.GetInt("TestDrive") == 1)
        {
            instance.BonusTimeSuccess();
            
            PlayerPrefs.SetInt("TestDrive", 0);
        }

        if (PlayerPrefs.GetInt("Repair") == 1)
        {
            instance.FullRepairSuccess();
            PlayerPrefs.SetInt("Repair", 0);
        }
        
    }

    void _SSMethods(SettingsStateButtons currentButton)
    {
        switch (currentButton)
        {
            case SettingsStateButtons.Back:
                ChangeGameState(_previousState);
                break;
            case SettingsStateButtons.Controls:
                Singleton<SettingsManager>.Instance.ChangeControls();
                break;
            case SettingsStateButtons.Metrics:
                break;
            case SettingsStateButtons.Graphics:
                Singleton<SettingsManager>.Instance.ChangeGraphics();
                break;
            case SettingsStateButtons.Sensitivity:
                Singleton<SettingsManager>.Instance.ChangeSensitivity();
                break;
            case SettingsStateButtons.Language:
                break;
            case SettingsStateButtons.Sounds:
                Singleton<SettingsManager>.Instance.ToggleSound();
                break;
            case SettingsStateButtons.Music:
                Singleton<SettingsManager>.Instance.ToggleMusic();
                break;
        }
    }

    [EnumAction(typeof(SettingsStateButtons))]
    public void SSMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _SSMethods((SettingsStateButtons)argument);
    }

    void _storeStateMethods(StoreStateButtons currentButton)
    {
        switch (currentButton)
        {
            case StoreStateButtons.Back:
                switch (_previousState)
                {
                    case GameState.BeginState:
                        ChangeGameState(GameState.BeginState);
                        break;
                    case GameState.GarageState:
                        ChangeGameState(GameState.GarageState);
                        break;
                    case GameState.PauseFreeRoamState:
                        ChangeGameState(GameState.PauseFreeRoamState);
                        break;
                }
                break;
            case StoreStateButtons.UnlockEverything:
                GUIStatsUpdater();
                break;
            case StoreStateButtons.RewardVideoCoins:
                FGLEnhance.ShowRewardedAd("NEUTRAL", OnRewardGranted, OnRewardDeclined, OnRewardUnavailable);
                PlayerPrefs.SetInt("WatchAd", 1);
                GUIStatsUpdater();
                break;
            case StoreStateButtons._UnlockVehicles:
                PaymentManagerExample.buyItem("your.product.id2.here");
            
                if (PlayerPrefs.GetInt("VehiclesUnlocked") == 1)
                {

                    PlayerPrefsManager.UnlockAllVehicles();
                    Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Purchase Successful");
                }
                GUIStatsUpdater();
                break;
            case StoreStateButtons._RemoveDamage:
                PlayerPrefsManager.SetDamageRemovedStatus(true);
                GUIStatsUpdater();
                break;
            case StoreStateButtons._RemoveFuelConsumption:
                PaymentManagerExample.buyItem("87r567");

                if (PlayerPrefs.GetInt("InfiniteFuel") == 1)
                {
                    PlayerPrefsManager.SetFuelRemovedStatus(true);
                    Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Purchase Successful");
                }
                GUIStatsUpdater();
                break;
            case StoreStateButtons._5000Coins:
                PaymentManagerExample.buyItem("234234");

                if (PlayerPrefs.GetInt("Coins5000") == 1)
                {
                    PlayerPrefsManager.ChangeCash(5000);
                    Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Purchase Successful");
                }
                GUIStatsUpdater();
                break;
            case StoreStateButtons._10000Coins:
                PaymentManagerExample.buyItem("fewfw");

                if (PlayerPrefs.GetInt("Coins10000") == 1)
                {
                    PlayerPrefsManager.ChangeCash(10000);
                    Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Purchase Successful");
                }
                GUIStatsUpdater();
                break;
            case StoreStateButtons._15000Coins:

                PaymentManagerExample.buyItem("wfew");

                if(PlayerPrefs.GetInt("Coins15000") == 1)
                {
                    PlayerPrefsManager.ChangeCash(15000);
                    Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Purchase Successful");
                }
                GUIStatsUpdater();
                break;
        }
    }

    [EnumAction(typeof(StoreStateButtons))]
    public void StoreStateMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _storeStateMethods((StoreStateButtons)argument);
    }

    void _gamePlayStateMethods(GamePlayStateButtons currentButton)
    {
        switch (currentButton)
        {
            case GamePlayStateButtons.Pause:
                GUIStatsUpdater();
                if (CurrentState == GameState.FreeRoamState)
                {
                    ChangeGameState(GameState.PauseFreeRoamState);
                    _pauseBeforeGamestate = GameState.FreeRoamState;
                }
                else if (CurrentState == GameState.MissionState)
                {
                    ChangeGameState(GameState.PauseMissionState);
                    _pauseBeforeGamestate = GameState.MissionState;
                }
                else
                {
                    if (CurrentState == GameState.TestDriveState)
                    {
                        ChangeGameState(GameState.PauseTestDriveState);
                        _pauseBeforeGamestate = GameState.TestDriveState;
                    }
                    else
                    {
                        Debug.LogError("PROBLEM: Not in the Correct gameState");
                    }
                }
                break;
            case GamePlayStateButtons.RefuelDone:
                VehicleSpecsInstance.HalfFillFuel();
                ChangeGameState(GameState.FreeRoamState);
                refuelCanvas.SetActive(false);
                
                break;
            case GamePlayStateButtons.DamageRepairDone:
                ChangeGameState(GameState.FreeRoamState);
                 
                break;
            case GamePlayStateButtons.DamageRepairFull:
                FGLEnhance.ShowRewardedAd("NEUTRAL", OnRewardGranted, OnRewardDeclined, OnRewardUnavailable);
                PlayerPrefs.SetInt("Repair", 1);
                break;
            case GamePlayStateButtons.FillTankRefuel:
                FGLEnhance.ShowRewardedAd("NEUTRAL", OnRewardGranted, OnRewardDeclined, OnRewardUnavailable);
                PlayerPrefs.SetInt("Refuled", 1);
                break;
            case GamePlayStateButtons.AcceptMission:
                MissionStatementCanvas.SetActive(false);
                missionArray[currentMission].GetComponent<Mission>().StartMission();
                Time.timeScale = 1;
                break;
            case GamePlayStateButtons.RejectMission:
                MissionStatementCanvas.SetActive(false);
                missionArray[currentMission].GetComponent<Mission>().RejectMission();
                Time.timeScale = 1;
                break;
            case GamePlayStateButtons.TestDriveVehicleDamagePenaltyOK:
                PlayerPrefsManager.ChangeCash(-penaltyTestDrive);
                damagedCarDuringTestDriveCanvas.SetActive(false);
                ChangeGameState(GameState.BeginState);
                break;
            case GamePlayStateButtons.TestDriveMoreTime:
                FGLEnhance.ShowRewardedAd("NEUTRAL", OnRewardGranted, OnRewardDeclined, OnRewardUnavailable);
                PlayerPrefs.SetInt("TestDrive", 1);
                break;
            case GamePlayStateButtons.TestDriveTimeOverMenu:
                ChangeGameState(GameState.BeginState);
                hasTimeLimit = false;
                timeSinceStart = 0;
                break;
            case GamePlayStateButtons.MissionExitCompleted:
                missionArray[currentMission].GetComponent<Mission>().EndMission();
                
                break;
            case GamePlayStateButtons.MissionExitFailed:
                missionArray[currentMission].GetComponent<Mission>().EndMission();
                
                break;
            case GamePlayStateButtons.MissionRestartCompleted:
                missionArray[currentMission].GetComponent<Mission>().RestartMission();
                break;
            case GamePlayStateButtons.MissionRestartFailed:
                missionArray[currentMission].GetComponent<Mission>().RestartMission();
                break;
            case GamePlayStateButtons.MissionPlayFromCS:
                missionArray[currentMission].GetComponent<Mission>().StartMissionFromCS();
                break;
            case GamePlayStateButtons.DoubleRewardMission:
                FGLEnhance.ShowRewardedAd("NEUTRAL", OnRewardGranted, OnRewardDeclined, OnRewardUnavailable);
                PlayerPrefs.SetInt("DoubleReward", 1);
                break;
            case GamePlayStateButtons.ResetCarPosition:
                ResetPlayer();
                break;
        }
    }

    private enum ButtonToShow { DamageDoneButton, RefuelButton };
    ButtonToShow currentButton;

    void showButton()
    {
        switch (currentButton) {
            case ButtonToShow.DamageDoneButton:
                damageDoneButton.SetActive(true);
                break;
            case ButtonToShow.RefuelButton:
                refuelDoneButton.SetActive(true);
                break;
        }
    }

    [EnumAction(typeof(GamePlayStateButtons))]
    public void GamePlayStateMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _gamePlayStateMethods((GamePlayStateButtons)argument);
    }

    void _pauseStateMethods(PauseStateButtons currentButton)
    {
        switch (currentButton)
        {
            case PauseStateButtons.Resume:
                ChangeGameState(_pauseBeforeGamestate);
                Time.timeScale = 1;
                break;
            case PauseStateButtons.Restart:
                missionArray[currentMission].GetComponent<Mission>().RestartMission();
                ChangeGameState(GameState.MissionState);
                Time.timeScale = 1;
                break;
            case PauseStateButtons.Abort:

                if (CurrentState == GameState.PauseTestDriveState)
                {
                    
                    ChangeGameState(GameState.BeginState);
                }
                else
                {
                    missionArray[currentMission].GetComponent<Mission>().EndMission();
                }
                Time.timeScale = 1;
                break;
            case PauseStateButtons.Menu:
                ChangeGameState(GameState.BeginState);
                Time.timeScale = 1;
                break;
            case PauseStateButtons.LanguageChanger:
                break;
            case PauseStateButtons.ControlTypeChanger:
                Singleton<SettingsManager>.Instance.ChangeControls();
                break;
            case PauseStateButtons.GraphicsQualityChanger:
                Singleton<SettingsManager>.Instance.ChangeGraphics();
                break;
            case PauseStateButtons.SoundToggle:
                Singleton<SettingsManager>.Instance.ToggleSound();
                break;
            case PauseStateButtons.MusicToggle:
                Singleton<SettingsManager>.Instance.ToggleMusic();
                break;
            case PauseStateButtons.SettingsMenu:
                ChangeGameState(GameState.SettingsState);
                break;
            case PauseStateButtons.Respawn:
                RespawnCar();
                ChangeGameState(GameState.FreeRoamState);
                Time.timeScale = 1;
                break;
            
        }
    }

    [EnumAction(typeof(PauseStateButtons))]
    public void PauseStateMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _pauseStateMethods((PauseStateButtons)argument);
    }



}
