/*
 * Plays the game end to end through the example's scenes. Each test starts from the fresh world
 * and empty prefs that GameTest sets up, then sends Host commands through Do: a message, a wait in
 * seconds, a driving speed, entering or leaving a trigger, a crash, a move or a key. It then
 * asserts on GameManager's state and UI, the saved prefs, the loaded scenes and the console text
 * in Output.
 */
using System.Linq;
using DG.Tweening;
using Lean;
using RAIN.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each thing the game does, through the example's scenes.</summary>
public class GameplayTests : GameTest
{
    static GameManager.GameState State { get { return Game.CurrentState; } }

    /// <summary>
    /// A line with two matches still counts once, so comparing counts taken before and after a step
    /// shows whether a line was printed again.
    /// </summary>
    int Count(string line)
    {
        return Output.ToString().Split('\n').Count(l => l.Contains(line));
    }

    /// <summary>
    /// Three seconds after StartGame, two scenes are loaded and build index 2 is active. The
    /// first-run prefs show zero cash, car 0 unlocked and selected, sound and music on, 3 cars and
    /// 7 missions.
    /// </summary>
    [Fact]
    public void Start_LoadsGameAndWorldThenOpensTheMenuWithFirstRunPrefs()
    {
        StartGame();

        var loading = Object.FindObjectOfType<LoadingScript>();
        Assert.True(loading.LoadingDoneGameObject.activeSelf);
        Assert.Equal(1f, loading.loadingImage.fillAmount);
        Assert.Equal(2, SceneManager.sceneCount);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(GameManager.GameState.BeginState, Game.CurrentState);
        Assert.True(Game.beginStateCanvas.activeInHierarchy);
        Assert.Equal("0", Game.cashEarnedText[0].text);
        Assert.True(PlayerPrefsManager.IsVehicleUnlocked(0));
        Assert.Equal(0, PlayerPrefsManager.GetSelectedVehicle());
        Assert.True(PlayerPrefsManager.IsSoundOn() && PlayerPrefsManager.IsMusicOn());
        Assert.Equal(3, PlayerPrefsManager.GetTotalVehicles());
        Assert.Equal(7, PlayerPrefsManager.GetTotalMissions());
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndAddresses()
    {
        StartGame();
        // Buttons 4 and 5 are checked only through the OpenURL lines they leave in the console.
        Do("send GameManager BSMethod 4", "send GameManager BSMethod 5");
        Assert.Contains("OpenURL: https://example.com/share", Output.ToString());
        Assert.Contains("OpenURL: https://example.com/facebook", Output.ToString());
        Do("send GameManager BSMethod 1");
        Assert.Equal(GameManager.GameState.GarageState, State);
        Assert.True(Game.garageStateCanvas.activeSelf);
        // GSMethod 4, StoreStateMethod 0 and SSMethod 0 leave each screen before the next menu
        // button is pressed; the other tests show the last two returning to BeginState.
        Do("send GameManager GSMethod 4", "send GameManager BSMethod 2");
        Assert.True(Game.storeStateCanvas.activeSelf);
        Do("send GameManager StoreStateMethod 0", "send GameManager BSMethod 3");
        Assert.True(Game.settingsStateCanvas.activeSelf);
        Do("send GameManager SSMethod 0", "send GameManager BSMethod 0");
        Assert.Equal(GameManager.GameState.FreeRoamState, State);
        Assert.True(Game.HUDCanvas.activeInHierarchy);
    }

    [Fact]
    public void GarageShowsTheNextCarAndBuysItThenPlaysIt()
    {
        // The 6000 cash covers the Roadster's price of 5000, so 6000 − 5000 = 1000 remains after
        // buying. The bought car becomes the selected car, and free roam then spawns it.
        PlayerPrefsManager.ChangeCash(6000);
        StartGame();
        Do("send GameManager BSMethod 1", "send GameManager GSMethod 5");
        Assert.Equal("Roadster", Game.carNameText.text);
        Assert.Equal("5000", Game.GSPriceText.text);
        Assert.Equal(0.9f, Game.topSpeedStatsBar.fillAmount);
        Assert.True(Game.newVehiclePanel.activeSelf);
        Do("send GameManager GSMethod 8");
        Assert.True(PlayerPrefsManager.IsVehicleUnlocked(1));
        Assert.Equal(1, PlayerPrefsManager.GetSelectedVehicle());
        Assert.Equal(1000, PlayerPrefsManager.GetCash());
        Do("send GameManager GSMethod 0", "wait 0.1");
        Assert.Equal(GameManager.GameState.FreeRoamState, State);
        Assert.Equal("Roadster", Host.Player().name);
    }

    [Fact]
    public void TestDriveChargesCountsDownAndTimesOut()
    {
        // The test drive takes 500 of the 1000 cash. After 29.5 seconds the clock reads 0:30, and
        // 32 seconds later the times-up panel shows. GamePlayStateMethod 9 hides the panel and
        // leaves timeSinceStart negative, and 8 goes back to the menu.
        PlayerPrefsManager.ChangeCash(1000);
        StartGame();
        Do("send GameManager BSMethod 1", "send GameManager GSMethod 1", "send GameManager GSMethod 2");
        Assert.Equal(GameManager.GameState.TestDriveState, State);
        Assert.Equal(500, PlayerPrefsManager.GetCash());
        Do("wait 29.5");
        Assert.Equal("0:30", Game.TimeLimitText.text);
        Assert.Equal(0.5f, Game.DamageBar.fillAmount, 3);
        Do("wait 32");
        Assert.True(Game.testDriveTimesUpPanel.activeSelf);
        Do("send GameManager GamePlayStateMethod 9", "wait 0.1");
        Assert.False(Game.testDriveTimesUpPanel.activeSelf);
        Assert.True(Game.timeSinceStart < 0);
        Do("send GameManager GamePlayStateMethod 8");
        Assert.Equal(GameManager.GameState.BeginState, State);
    }

    [Fact]
    public void DrivingCountsDistanceBurnsFuelAndAnEmptyTankRefuels()
    {
        // Three seconds at 90 leave the fuel needle strictly between empty and half. Eleven more
        // seconds bring RefuelState, with time slowed to 0.2. After stopping for 5.5 seconds the
        // done button appears, and pressing it sets the fuel to 0.5 and the time scale back to 1.
        FreeRoam();
        Do("drive 90", "wait 3", "key R");
        // The R key wipes no saved progress outside the editor.
        Assert.True(PlayerPrefsManager.GetDistanceTravelled() > 0);
        Assert.InRange(Game.fuelAmountNeedle.fillAmount, 0.01f, 0.49f);
        Do("wait 11");
        Assert.Equal(GameManager.GameState.RefuelState, State);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.False(Game.refuelDoneButton.activeSelf);
        Do("drive 0", "wait 5.5");
        Assert.True(Game.refuelDoneButton.activeSelf);
        Do("send GameManager GamePlayStateMethod 1");
        Assert.Equal(GameManager.GameState.FreeRoamState, State);
        Assert.Equal(0.5f, Game.VehicleSpecsInstance.currentFuelAmount);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StoreGivesAdCoinsGrantsNoUnpaidPurchaseAndGoesBack()
    {
        // The ad reward from StoreStateMethod 2 raises cash from 0 to 1000 after a frame. Buttons
        // 3 and 6 and restoreRemoveAds change neither the cash nor car 1.
        StartGame();
        Do("send GameManager BSMethod 2", "send GameManager StoreStateMethod 2", "wait 0.1");
        Assert.Equal(1000, PlayerPrefsManager.GetCash());
        Do("send GameManager StoreStateMethod 3", "send GameManager StoreStateMethod 6", "send GameManager restoreRemoveAds");
        Assert.Equal(1000, PlayerPrefsManager.GetCash());
        Assert.False(PlayerPrefsManager.IsVehicleUnlocked(1));
        Do("send GameManager StoreStateMethod 0");
        Assert.Equal(GameManager.GameState.BeginState, State);
        Assert.Equal("1000", Game.cashEarnedText[0].text);
    }

    [Fact]
    public void SettingsChangeControlsGraphicsSensitivityAndSound()
    {
        // Two presses of SSMethod 3 reach quality level 2, which sets the far clip to 250, against
        // 300 at start in the camera test.
        StartGame();
        Assert.Equal("English", Game.languageChanger.languageText.text);
        Do("send GameManager BSMethod 3", "send GameManager SSMethod 1");
        Assert.Equal(1, PlayerPrefsManager.GetControlsIndex());
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
        Do("send GameManager SSMethod 3", "send GameManager SSMethod 3");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(2, PlayerPrefsManager.GetGraphics());
        Assert.Equal(250f, Find<Camera>("MainCamera").farClipPlane);
        Do("send GameManager SSMethod 4", "send GameManager SSMethod 6");
        Assert.Equal(3f, RCC_Settings.instance.UIButtonSensitivity);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(PlayerPrefsManager.IsSoundOn());
        Do("send GameManager SSMethod 0");
        Assert.Equal(GameManager.GameState.BeginState, State);
    }

    [Fact]
    public void MissionStatementAcceptRunSucceedAndSaveTheReward()
    {
        // Entering M5 shows its statement with time slowed to 0.2, and accepting it plus 7.1
        // seconds starts the mission. A tenth of a second at 120 earns 3 stars, and 6.1 seconds
        // later the mission is saved with 1000 cash. GamePlayStateMethod 15 then raises the cash
        // from 1000 to 3000.
        FreeRoam();
        Do("enter M5");
        Assert.Equal("Speed Trap", Game.missionName.text);
        Assert.Equal(0.2f, Time.timeScale);
        Do("send GameManager GamePlayStateMethod 6", "wait 7.1");
        var mission = Game.missionArray[5].GetComponent<Mission>();
        Assert.Equal(Mission.MissionState.DuringMission, mission.CurrentMissionState);
        Do("drive 120", "wait 0.1", "drive 0");
        Assert.True(Game._3StarsCanvas.activeSelf);
        Do("wait 6.1");
        Assert.Equal(GameManager.GameState.MissionCompleteState, State);
        Assert.Equal(1000, PlayerPrefsManager.GetCash());
        Assert.True(PlayerPrefsManager.IsMissionCompleted(5));
        Assert.Equal(3, PlayerPrefsManager.GetStarsForLevel(5));
        Assert.Contains("Analytics: MissionEnd {Mission Number =5, Completed=True, Stars Earned =3}", Output.ToString());
        Do("send GameManager GamePlayStateMethod 15", "wait 0.1");
        Assert.Equal(3000, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void ThreeHitsFailTheDamageMissionAtItsEndPoint()
    {
        FreeRoam();
        Do("enter M1", "send GameManager GamePlayStateMethod 6", "wait 7.1", "crash EnemyCar");
        // After one crash the bar reads 1/3 ≈ 0.333, to three decimals.
        Assert.Equal(1f / 3, Game.DamageBar.fillAmount, 3);
        Do("crash EnemyCar", "crash EnemyCar", "wait 6.1");
        Assert.Equal(GameManager.GameState.MissionFailState, State);
        Assert.False(PlayerPrefsManager.IsMissionCompleted(1));
        Assert.Equal(new Vector3(200, 0, -10), Host.Player().transform.position);
    }

    [Fact]
    public void PickupsPayTreasureIsSavedAndABombDamagesTheCar()
    {
        FreeRoam();
        Do("enter CashPickup");
        // The cash pickup pays 250 and the treasure adds 10000, so 250 + 10000 = 10250.
        Assert.Equal(250, PlayerPrefsManager.GetCash());
        Do("enter SpecialTreasure(Clone)");
        Assert.Equal(10250, PlayerPrefsManager.GetCash());
        Assert.True(PlayerPrefsManager.GetSpecialTreasureBeenHit(0));
        Assert.Equal(1, PlayerPrefsManager.GetHitSPTreasureCount());
        Do("enter Bomb", "wait 6");
        Assert.Equal(GameManager.GameState.DamageState, State);
        Assert.True(Game.damageDoneButton.activeSelf);
        Do("send GameManager GamePlayStateMethod 3");
        Assert.Equal(GameManager.GameState.FreeRoamState, State);
        Assert.False(Game.damageDoneButton.activeSelf);
        Assert.Equal(0, ImpactHitsManager.Instance.damageCount);
    }

    [Fact]
    public void TrafficZoneSpawnsPooledCarsThatHonkAndReturnThem()
    {
        FreeRoam();
        // The car is spawned only after the player is moved to z 400, and leaving the zone takes
        // it off the lane and deactivates it.
        Do("move 0 0 400", "enter TrafficZoneNorth", "wait 0.1");
        var lane = GameObject.Find("TrafficZoneNorthLane0").transform;
        Assert.Equal(1, lane.childCount);
        var car = lane.GetChild(0).gameObject;
        Assert.Equal("TrafficDrive", car.GetComponentInChildren<AIRig>().AI.Mind.BehaviorTree.name);
        Do("enter " + car.name);
        Assert.Contains("Playing Horn", Output.ToString());
        Do("exit TrafficZoneNorth");
        Assert.Equal(0, lane.childCount);
        Assert.False(car.activeSelf);
    }

    [Fact]
    public void ArrowPointsAtTheCheckpointWhichMovesTargetAndResetPoint()
    {
        FreeRoam();
        // The last gate of a route stays the target and becomes the reset point.
        Do("enter CheckpointFlag", "enter Gate1");
        Assert.Equal("Gate1", Game.DestinationLookAtObject.Target.name);
        Assert.Equal("Gate1", Game.CurrentResetPoint.name);
        Assert.True(GameObject.Find("Gate1").activeSelf);

        Do("enter M6", "send GameManager GamePlayStateMethod 6", "wait 7.1");
        Assert.Equal("CP0", Game.DestinationLookAtObject.Target.name);
        Do("enter CP0", "wait 1");
        Transform target = Game.DestinationLookAtObject.Target, lookAt = Game.DestinationLookAtObject.transform;
        Assert.Equal("CP1", target.name);
        // The heading is Atan2(x, z) in degrees, and precision 0 compares whole degrees. For a
        // target lying along +x the heading is 90, and the arrow's z must then be 360 − 90 = 270.
        Vector3 to = target.position - lookAt.position;
        float yaw = Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg;
        Assert.Equal(yaw, lookAt.eulerAngles.y, 0);
        Assert.Equal(360 - yaw, Game.ArrowLookAt.transform.eulerAngles.z, 0);
        Do("move 2000 0 0", "enter WorldEdge");
        Assert.Equal(new Vector3(700, 0, 150), Host.Player().transform.position);
    }

    [Fact]
    public void CamerasShakeAtStartOrbitInTheGarageAndFollowAfterTheDelay()
    {
        // At 1.5 seconds the main camera is shaken off its local origin, and 3 seconds later it is
        // back at zero.
        Do("send LoadingScreen StartGame", "wait 1.5");
        var main = GameObject.Find("MainCamera");
        Assert.NotEqual(Vector3.zero, main.transform.localPosition);
        Do("wait 3");
        Assert.Equal(Vector3.zero, main.transform.localPosition);
        Assert.Equal(300f, main.GetComponent<Camera>().farClipPlane);
        var rcc = Find<RCC_Camera>("RCCCamera");
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, rcc.cameraMode);
        Do("send GameManager BSMethod 1");
        Assert.True(GameObject.Find("OrbitCamera").activeSelf);
        // The follow mode switches between 0.05 and 0.15 seconds after GSMethod 0.
        Do("send GameManager GSMethod 0", "wait 0.05");
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, rcc.cameraMode);
        Do("wait 0.1");
        Assert.Equal(RCC_Camera.CameraMode.TPS, rcc.cameraMode);
        Assert.True(main.activeSelf);
        Assert.Null(GameObject.Find("OrbitCamera"));
    }

    [Fact]
    public void MusicPlaysAndClicksFollowTheSoundFlag()
    {
        StartGame();
        var sound = SoundManager.instance;
        Assert.True(sound.musicSource.isPlaying && sound.musicSource.loop);
        Assert.Equal("BGMusic", sound.musicSource.clip.name);
        Do("send GameManager BSMethod 3");
        Assert.Equal("ButtonClickSound", sound.efxSource.clip.name);
        sound.RandomizeSfx(sound.WinningSound, sound.LosingSound);
        Assert.InRange(sound.efxSource.pitch, 0.95f, 1.05f);
        Assert.NotEqual(1f, sound.efxSource.pitch);
        Assert.Contains(sound.efxSource.clip, new[] { sound.WinningSound, sound.LosingSound });
        Do("send GameManager SSMethod 6");
        // Sound was turned off by SSMethod 6, so an unchanged click count after SSMethod 0 shows
        // that this button played no click.
        int clicks = Count("Playing ButtonClickSound");
        Do("send GameManager SSMethod 0");
        Assert.Equal(clicks, Count("Playing ButtonClickSound"));
        Assert.Contains("Sound is Set Off", Output.ToString());
    }

    [Fact]
    public void PaintGivesARandomColourOrTheNextTexture()
    {
        StartGame();
        Do("send GameManager BSMethod 1", "send PaintButton PaintChanger");
        float h, s, v;
        // Only saturation 1 and value 0.5 are checked, to two decimals; the hue is left free.
        Color.RGBToHSV(Game.vehicleArray[0].GetComponent<VehicleSpecs>().materials.GetColor("_ColOut"), out h, out s, out v);
        Assert.Equal(1f, s, 2);
        Assert.Equal(0.5f, v, 2);
        PlayerPrefsManager.UnlockVehicle(1);
        Do("send GameManager GSMethod 5", "send PaintButton PaintChanger");
        Assert.Equal("Blue", Game.vehicleArray[1].GetComponent<PaintOverride>().CarMat.GetTexture("_MainTex").name);
    }

    [Fact]
    public void IndicatorsPlayAndRewindAndNeedlesTurn()
    {
        FreeRoam();
        Do("send Hatchback LeftIndicator true");
        Assert.True(Find<DOTweenAnimation>("LeftIndicator").playing);
        Do("send Hatchback DoubleIndicator false");
        Assert.True(Find<DOTweenAnimation>("LeftIndicator").rewound && Find<DOTweenAnimation>("RightIndicator").rewound);
        Host.Player().GetComponent<RCC_CarControllerV3>().engineRPM = 5000;
        // With engineRPM at 5000 and a speed of 120, the needles must reach 240 and 260 degrees
        // about z, to one decimal.
        Do("drive 120", "send Hatchback KMHNeedleRotation", "send Hatchback KMHNeedleRotation", "send Hatchback RPMNeedleRotation");
        Assert.Equal(240f, GameObject.Find("KMHNeedle").transform.eulerAngles.z, 1);
        Assert.Equal(260f, GameObject.Find("RPMNeedle").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void PushSetUpInterstitialsUnlessPremiumAndRewardedAds()
    {
        // Clearing setUp before relaunching means only this new start can fill it in.
        OneSignal.setUp = null;
        Launch();
        StartGame();
        Assert.NotNull(OneSignal.setUp.notificationOpened);
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
        Do("send AdsManager INT");
        Assert.Equal(1, Count("Ad: interstitial 'default'"));
        // With the Premium pref at 1, the second request adds no interstitial line.
        PlayerPrefs.SetInt("Premium", 1);
        Do("send AdsManager INT");
        Assert.Equal(1, Count("Ad: interstitial 'default'"));
        AdsManager.Instance.RewardedAd(0, AdsManager.RewardType.Coins);
        Do("wait 0.1");
        Assert.Equal(1000, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void SpawnEventMovesDecorChaseCarStartsAndExtrasAreRemoved()
    {
        StartGame();
        var windmill = Find<DOTweenAnimation>("Windmill");
        Assert.False(windmill.playing);
        Do("wait 5");
        Assert.True(windmill.playing);
        Assert.True(Find<DOTweenPath>("Balloon").playing);
        var chaser = Find<RCC_AICarController>("ChaseCar");
        Assert.True(chaser.enabled);
        Assert.Equal(Game.vehicleArray[0].transform, chaser.targetChase);
        Do("send Windmill EventCaller false");
        Assert.True(Find<DOTweenPath>("Balloon").backwards);
        // Destroyed decor leaves the events.
        Object.Destroy(GameObject.Find("Balloon"));
        Object.Destroy(GameObject.Find("Windmill"));
        // The wait lets the pending destroys take effect at the end of the frame. Raising both
        // events afterwards must not throw.
        Do("wait 0.1");
        EventsAndDelegates.UnitSpawn();
        EventsAndDelegates.DestroySpawn();
        var scaffolding = GameObject.Find("Scaffolding");
        Do("send ExtraObjRemover CallDestroyer", "send RandomTextChooser ChangeTexts");
        Assert.False(scaffolding.activeSelf);
        Assert.True(Find<DOTweenAnimation>("ExtraObjRemover").playing);
        var tip = Object.FindObjectOfType<RandomTextChooser>().AllTheTexts[0];
        Assert.Contains(tip.CurrentText.text, tip.TextOptions);
    }

    [Fact]
    public void SmallScenesChangeCountDownAndUnload()
    {
        // Scene 5 holds a gate and a player-tagged collider to touch it. Scene 6 holds a
        // three-image countdown and a tester. Scene 7 holds a loader aimed at build index 0.
        Engine.RegisterScene(5, () =>
        {
            new GameObject("Gate").AddComponent<ScreenChanger>();
            new GameObject("Car") { tag = "Player" }.AddComponent<Collider>();
        });
        Engine.RegisterScene(6, () =>
        {
            var fill = new GameObject("Countdown").AddComponent<ImageFill>();
            fill.array = new[] { new GameObject("I0").AddComponent<Image>(), new GameObject("I1").AddComponent<Image>(), new GameObject("I2").AddComponent<Image>() };
            new GameObject("Tester").AddComponent<SomeClass>().gameObject.AddComponent<TestingNewScripts>();
        });
        Engine.RegisterScene(7, () => new GameObject("Loader").AddComponent<NeededObjectsLoad>().LevelToLoad = 0);
        SceneManager.LoadScene(5);
        Do("enter Gate");
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        Do("send Tester SomeMethod 0", "wait 0.5");
        Assert.Contains("WORKS", Output.ToString());
        var images = Object.FindObjectOfType<ImageFill>().array;
        Assert.InRange(images[0].fillAmount, 0.4f, 0.6f);
        Do("wait 2");
        // Two and a half seconds after the scene starts, the fills read 0, 0 and 1.
        Assert.Equal(new[] { 0f, 0f, 1f }, images.Select(i => i.fillAmount).ToArray());
        // Scene 6's objects are kept in the loader's scene 7.
        SceneManager.LoadScene(7, LoadSceneMode.Additive);
        // Even though the load is additive, only one scene is counted and scene 7 is the active
        // one.
        Assert.Equal(1, SceneManager.sceneCount);
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("Tester"));
    }
}
