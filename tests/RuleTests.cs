/*
 * Drives the game's menus, garage, store, settings, fuel, damage, treasure, traffic and ads
 * through a host that sends button presses to GameManager, moves and drives the player car and
 * waits in game time, then checks the resulting state. Each test begins with StartGame, FreeRoam
 * or a cleared PlayerPrefs, and reads results from GameManager, PlayerPrefsManager, scene objects
 * found by name, and the console output. Enter fires a trigger on one chosen object instead of the
 * first object of a name. Since slices the console from a mark, so a test can count the sounds
 * played after a step.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using GS = GameManager.GameState;

/// <summary>
/// The rules, branches and error paths the non-mission jobs rest on, played through the example's
/// scenes. Buttons: BSMethod 0 Play 1 Garage 2 Store 3 Settings; GSMethod 0 Play 2 TestDrive_OK
/// 5 Next 6 Previous 7 Store 8 Buy; GamePlayStateMethod 0 Pause 1 RefuelDone 2 FillTankRefuel
/// 3 DamageRepairDone 4 DamageRepairFull 6 AcceptMission; StoreStateMethod 0 Back 2 RewardVideoCoins
/// 3 _UnlockVehicles 4 _RemoveDamage 5 _RemoveFuelConsumption 6..8 coins; SSMethod 1 Controls
/// 2 Metrics 3 Graphics 4 Sensitivity 6 Sounds 7 Music; PauseStateMethod 7 SoundToggle 8 MusicToggle.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Reads the specs GameManager holds, so it always reflects the car chosen last, including
    /// after a purchase or a garage Play.
    /// </summary>
    static VehicleSpecs Car => Game.VehicleSpecsInstance;
    static int Cash => PlayerPrefsManager.GetCash();
    /// <summary>
    /// Looked up by name on every access, so a value set through it reaches the live manager rather
    /// than a copy.
    /// </summary>
    static ImpactHitsManager Hits => Find<ImpactHitsManager>("ImpactHitsManager");
    static Collider PlayerCollider => Host.Player().GetComponent<Collider>();
    static Transform Point(string name) => GameObject.Find(name).transform;

    // The player car's collider enters the trigger of this very object (the host's `enter` takes
    // the first object of a name; spawned copies share theirs).
    static void Enter(GameObject go) => go.SendMessage("OnTriggerEnter", PlayerCollider, SendMessageOptions.DontRequireReceiver);

    // What the console printed since the mark.
    string Since(int mark) => Output.ToString().Substring(mark);

    #region Garage and test drive

    [Fact]
    public void Garage_BuyWithoutEnoughCashOpensTheStore_NextAndPreviousWrap()
    {
        StartGame();
        // ChangeCash adds to the balance, so this starts the player at 4999, which is not enough
        // to buy the car one Next press away; Buy must then open the store instead and neither
        // unlock the car nor charge.
        PlayerPrefsManager.ChangeCash(4999);
        Do("send GameManager BSMethod 1", "send GameManager GSMethod 5", "send GameManager GSMethod 8");
        Assert.Equal(GS.StoreState, Game.CurrentState);
        Assert.False(PlayerPrefsManager.IsVehicleUnlocked(1));
        Assert.Equal(4999, Cash);

        // Hatchback, the car one Next press from the start, comes back after three more presses,
        // so with three cars the list wraps; one Previous press from it then shows Truck.
        Do("send GameManager StoreStateMethod 0", "send GameManager GSMethod 5", "send GameManager GSMethod 5", "send GameManager GSMethod 5");
        Assert.Equal("Hatchback", Game.carNameText.text);
        Do("send GameManager GSMethod 6");
        Assert.Equal("Truck", Game.carNameText.text);
        // Truck is never bought in this test, so the new-vehicle panel must still show for a
        // locked car.
        Assert.True(Game.newVehiclePanel.activeSelf);
    }

    [Fact]
    public void TestDrive_NeedsMoreThan500Cash()
    {
        StartGame();
        // Exactly 500 is refused: TestDrive_OK opens the store and the balance stays 500.
        PlayerPrefsManager.ChangeCash(500);
        Do("send GameManager BSMethod 1", "send GameManager GSMethod 2");
        Assert.Equal(GS.StoreState, Game.CurrentState);
        Assert.Equal(500, Cash);

        // Adding 1 makes 501, just over the bar; the test drive is then allowed and charges 500,
        // which leaves the 1 asserted below.
        PlayerPrefsManager.ChangeCash(1);
        Do("send GameManager StoreStateMethod 0", "send GameManager GSMethod 2");
        Assert.Equal(GS.TestDriveState, Game.CurrentState);
        Assert.Equal(1, Cash);
    }

    // Play switches to the selected car before free roam readies it.
    [Fact]
    public void GaragePlay_AfterBrowsingToALockedCar_DrivesTheSelectedCar()
    {
        StartGame();
        Do("send GameManager BSMethod 1", "send GameManager GSMethod 5", "send GameManager GSMethod 0");
        // After one Next press, Play must switch to the browsed car even though it is locked.
        Assert.Equal("Hatchback", Car.carName);
        Do("drive 90", "wait 2.5");
        Assert.True(PlayerPrefsManager.GetDistanceTravelled() > 0.04f);
        // The tank starts at 0.5, as the fuel test shows with burning switched off, so any burn
        // while driving leaves it below that.
        Assert.True(Car.currentFuelAmount < 0.5f);
    }

    #endregion

    #region Store

    [Fact]
    public void Store_BackReturnsWhereThePlayerCameFrom()
    {
        StartGame();
        Do("send GameManager BSMethod 2", "send GameManager StoreStateMethod 0");
        Assert.Equal(GS.BeginState, Game.CurrentState);
        Do("send GameManager BSMethod 1", "send GameManager GSMethod 7", "send GameManager StoreStateMethod 0");
        Assert.Equal(GS.GarageState, Game.CurrentState);
        Assert.True(Game.garageStateCanvas.activeSelf);
        // The third route opens the store from the free-roam pause menu, and Back must restore
        // that pause state and its canvas rather than the main menu.
        Do("send GameManager GSMethod 4", "send GameManager BSMethod 0", "send GameManager GamePlayStateMethod 0",
            "send GameManager BSMethod 2", "send GameManager StoreStateMethod 0");
        Assert.Equal(GS.PauseFreeRoamState, Game.CurrentState);
        Assert.True(Game.pauseStateCanvas.activeSelf);
    }

    [Fact]
    public void Store_GrantsOnlyWhatIsPaid()
    {
        StartGame();
        PlayerPrefsManager.ChangeCash(100);
        Do("send GameManager BSMethod 2");
        // Buttons 3 to 8 unlock vehicles, remove damage, remove fuel use and buy three coin packs;
        // without a purchase flag none of them, nor restoreRemoveAds, may grant anything.
        foreach (int button in new[] { 3, 4, 5, 6, 7, 8 })
            Do("send GameManager StoreStateMethod " + button);
        Do("send GameManager restoreRemoveAds", "wait 0.1");
        Assert.Equal(100, Cash);
        Assert.Equal(1, PlayerPrefsManager.GetUnlockedVehiclesCount());
        Assert.Equal(0, PlayerPrefs.GetInt("Premium") + PlayerPrefs.GetInt("adsRemoved"));
        Assert.False(PlayerPrefsManager.GetFuelRemovedStatus());

        // With these purchase flags set, the same buttons grant: the 5000 coin pack turns 100 into
        // 5100, shown in the first cash text, and all three cars unlock.
        PlayerPrefs.SetInt("Coins5000", 1);
        PlayerPrefs.SetInt("VehiclesUnlocked", 1);
        PlayerPrefs.SetInt("InfiniteFuel", 1);
        Do("send GameManager StoreStateMethod 6", "send GameManager StoreStateMethod 3", "send GameManager StoreStateMethod 5");
        Assert.Equal(5100, Cash);
        Assert.Equal("5100", Game.cashEarnedText[0].text);
        Assert.Equal(3, PlayerPrefsManager.GetUnlockedVehiclesCount());
        Assert.True(PlayerPrefsManager.GetFuelRemovedStatus());
    }

    #endregion

    #region Settings

    [Fact]
    public void Settings_ControlsCycle012AndSensitivity1357()
    {
        StartGame();
        var rcc = RCC_Settings.instance;
        // Each Controls press advances one step: accelerometer, then steering wheel, then neither
        // with the saved index back at 0.
        Do("send GameManager BSMethod 3", "send GameManager SSMethod 1");
        Assert.True(rcc.useAccelerometerForSteering && !rcc.useSteeringWheelForSteering);
        Do("send GameManager SSMethod 1");
        Assert.True(!rcc.useAccelerometerForSteering && rcc.useSteeringWheelForSteering);
        Do("send GameManager SSMethod 1");
        Assert.False(rcc.useAccelerometerForSteering || rcc.useSteeringWheelForSteering || rcc.autoAccelerate);
        Assert.Equal(0, PlayerPrefsManager.GetControlsIndex());

        // Select is lazy, so the four presses run while ToArray enumerates, in order, each reading
        // sensitivity right after its press: 3, 5, 7, then a wrap to 1.
        var seen = Enumerable.Range(0, 4).Select(_ => { Do("send GameManager SSMethod 4"); return rcc.UIButtonSensitivity; });
        Assert.Equal(new[] { 3, 5, 7, 1 }, seen.Select(s => (int)s).ToArray());
    }

    // ChangeGraphics saves the level, so presses step 3, 2, 1, 0 and wrap to 3.
    [Fact]
    public void Settings_GraphicsStepsDownWrapsAndSwapsShadersTerrainAndClip()
    {
        StartGame();
        var settings = Find<SettingsManager>("SettingsManager");
        var cameras = Find<CameraManager>("CameraManager");
        Do("send GameManager BSMethod 3");
        // Each tuple lists, for one press, the quality level, every material's shader, the far
        // clip plane of both cameras and the terrain's heightmap pixel error.
        var expected = new[] { (3, "Standard", 300f, 20f), (2, "Standard", 250, 100), (1, "Mobile/Bumped", 200, 150), (0, "Mobile/Diffuse", 100, 200), (3, "Standard", 300, 20) };
        foreach (var (level, shader, clip, pixelError) in expected)
        {
            Do("send GameManager SSMethod 3");
            Assert.Equal(level, QualitySettings.GetQualityLevel());
            Assert.Equal(level, PlayerPrefsManager.GetGraphics());
            // Fog is on only at level 3, and trees and foliage are drawn at every level above 0.
            Assert.Equal(level == 3, RenderSettings.fog);
            Assert.All(settings.AllMats, m => Assert.Equal(shader, m.shader.name));
            Assert.Equal(pixelError, settings.TheTerrain.heightmapPixelError);
            Assert.Equal(level > 0, settings.TheTerrain.drawTreesAndFoliage);
            Assert.Equal(clip, cameras._mainCamera.GetComponent<Camera>().farClipPlane);
            Assert.Equal(clip, cameras._orbitCamera.GetComponent<Camera>().farClipPlane);
        }
    }

    [Fact]
    public void Settings_SoundToggleMutesListenerAndClicks_MusicToggleSaves()
    {
        FreeRoam();
        // Sound is toggled off from the pause menu, which must also set the audio listener's
        // volume to 0.
        Do("send GameManager GamePlayStateMethod 0", "send GameManager PauseStateMethod 7");
        Assert.False(PlayerPrefsManager.IsSoundOn());
        Assert.Equal(0f, AudioListener.volume);
        // The mark is taken after muting, so only output printed by later presses is searched.
        int mark = Output.ToString().Length;
        Do("send GameManager SSMethod 2");
        Assert.DoesNotContain("Playing ButtonClickSound", Since(mark));

        Do("send GameManager SSMethod 6", "send GameManager SSMethod 2");
        Assert.True(PlayerPrefsManager.IsSoundOn());
        Assert.Equal(1f, AudioListener.volume);
        // The first press was already shown silent, so the click found here must come from the
        // press made after sound came back on.
        Assert.Contains("Playing ButtonClickSound", Since(mark));

        Do("send GameManager PauseStateMethod 8");
        Assert.False(PlayerPrefsManager.IsMusicOn());
        Do("send GameManager SSMethod 7");
        Assert.True(PlayerPrefsManager.IsMusicOn());
    }

    #endregion

    #region Fuel and damage

    [Fact]
    public void Fuel_BurnsOnlyOutsideMissionsAndWithoutTheRemovedFlag()
    {
        FreeRoam();
        // With the fuel-removed flag set, driving still adds distance but the tank stays at 0.5.
        PlayerPrefsManager.SetFuelRemovedStatus(true);
        Do("drive 90", "wait 2");
        Assert.Equal(0.5f, Car.currentFuelAmount);
        Assert.True(PlayerPrefsManager.GetDistanceTravelled() > 0.04f);

        PlayerPrefsManager.SetFuelRemovedStatus(false);
        // With the flag cleared, a mission still burns no fuel.
        Do("enter M1", "send GameManager GamePlayStateMethod 6", "drive 90", "wait 2");
        Assert.Equal(GS.MissionState, Game.CurrentState);
        Assert.Equal(0.5f, Car.currentFuelAmount);
    }

    // A skipped ad's reward is not granted by the next ad.
    [Fact]
    public void Fuel_EmptyTankEntersRefuelOnlyInFreeRoam_TheAdFillsIt()
    {
        StartGame();
        // declineRewarded makes the store's coin video end without a reward, and it is cleared
        // before the refuel ad, so only that ad's own outcome counts.
        FGLEnhance.declineRewarded = true;
        Do("send GameManager BSMethod 2", "send GameManager StoreStateMethod 2", "wait 0.1", "send GameManager StoreStateMethod 0");
        FGLEnhance.declineRewarded = false;
        PlayerPrefsManager.ChangeCash(1000);
        // Two seconds at 2000 empties the tank, yet the test drive stays in its own state instead
        // of entering refuel.
        Do("send GameManager BSMethod 1", "send GameManager GSMethod 2", "drive 2000", "wait 2", "drive 0");
        Assert.True(Car.currentFuelAmount <= 0);
        Assert.Equal(GS.TestDriveState, Game.CurrentState);

        // Abort to the menu, then free roam with the same empty tank.
        Do("send GameManager GamePlayStateMethod 0", "send GameManager PauseStateMethod 2", "send GameManager BSMethod 0", "wait 1.1");
        // The tank is still empty when free roam begins, so after 1.1 s the game switches to the
        // refuel state.
        Assert.Equal(GS.RefuelState, Game.CurrentState);
        Assert.True(Game.refuelCanvas.activeInHierarchy);
        Do("send GameManager GamePlayStateMethod 2", "wait 0.1");
        Assert.Equal(GS.FreeRoamState, Game.CurrentState);
        Assert.Equal(1f, Car.currentFuelAmount);
        Assert.Equal(1f, Time.timeScale);
        // 1000 added, less the 500 test drive, is 500, so the declined coin video paid nothing.
        Assert.Equal(500, Cash);
    }

    // The repair ad (FullRepairSuccess) repairs and returns to free roam; the damage state
    // hides the damage-done button, which the pending showButton opened after the early exit.
    [Fact]
    public void Damage_RepairAdInDamageStateReturnsToFreeRoam_TheNextDamageStateHidesTheButton()
    {
        FreeRoam();
        Do("enter Bomb");
        // A count of 3 gives the repair ad something to clear.
        Hits.damageCount = 3;
        Do("send GameManager GamePlayStateMethod 4", "wait 0.1");
        Assert.Equal(GS.FreeRoamState, Game.CurrentState);
        Assert.Equal(0, Hits.damageCount);
        Assert.Equal(1f, Time.timeScale);
        Do("wait 6");
        // Bomb hits are counted in fives, as the truck test shows, so this hit brings the damage
        // state back.
        Hits.ObjectHitManager(ObjectHitController.ObjectHitType.Bomb, 5);
        Assert.Equal(GS.DamageState, Game.CurrentState);
        Assert.False(Game.damageDoneButton.activeSelf);
    }

    [Fact]
    public void Damage_BombBelowTheTrucksThresholdOnlyCounts()
    {
        StartGame();
        // 13000 is enough to buy the Truck, one Previous press from the start.
        PlayerPrefsManager.ChangeCash(13000);
        Do("send GameManager BSMethod 1", "send GameManager GSMethod 6", "send GameManager GSMethod 8", "send GameManager GSMethod 0");
        Assert.Equal("Truck", Car.carName);
        Assert.Equal(9, Car.damageThreshold);
        // One bomb counts 5, below the Truck's threshold of 9, so the car stays in free roam.
        Do("enter Bomb");
        Assert.Equal(GS.FreeRoamState, Game.CurrentState);
        Assert.Equal(5, Hits.damageCount);
    }

    // A traffic hit takes the penalty off.
    [Fact]
    public void TrafficCone_TakesThePenaltyOffOnce()
    {
        FreeRoam();
        PlayerPrefsManager.ChangeCash(1000);
        // Entering the same cone twice charges once: 1000 less a penalty of 50 is 950.
        Do("enter TrafficCone", "enter TrafficCone");
        Assert.Equal(950, Cash);
    }

    #endregion

    #region Treasure

    // Flags keyed by spawn point; the Treasure pickup pays its CashPrize.
    [Fact]
    public void Treasure_TakenPointsStayEmptyAfterRelaunch_PrizesPaidOnce_FarTreasureHidden()
    {
        Random.InitState(3); // points 0: treasure, 1 and 2: repair boxes, the last prefab
        FreeRoam();
        GameObject t0 = Point("TreasurePoints0").GetChild(0).gameObject, t2 = Point("TreasurePoints2").GetChild(0).gameObject;
        Assert.NotNull(t0.GetComponent<ObjectHitController>());
        Assert.NotNull(t2.GetComponent<RepairBox>());
        // After one second only the treasure near the car is shown; the one at the third point is
        // hidden until the car moves close to it.
        Do("wait 1");
        Assert.True(t0.activeSelf);
        Assert.False(t2.activeSelf);

        Enter(t0);
        // The treasure pays 500 from a zero balance.
        Assert.Equal(500, Cash);
        Do("move -300 0 0", "wait 1");
        Assert.True(t2.activeSelf);
        Enter(t2);
        var special = Point("SpecialTreasurePoints0").GetChild(0).gameObject;
        // The second entry into the same special treasure pays nothing; the two special pickups
        // add 20000 between them, for 20500.
        Enter(special);
        Enter(special);
        Enter(Point("SpecialTreasurePoints1").GetChild(0).gameObject);
        Assert.Equal(20500, Cash);
        // The repair box at the third point counts as a treasure hit, so there are two hits.
        Assert.Equal(2, PlayerPrefsManager.GetHitTreasureCount());
        Assert.Equal(2, PlayerPrefsManager.GetHitSPTreasureCount());

        // After a relaunch, the points already taken spawn nothing, the untouched second point
        // spawns again, and the pause stats show hits over totals.
        Launch();
        StartGame();
        Assert.Equal(0, Point("TreasurePoints0").childCount);
        Assert.Equal(1, Point("TreasurePoints1").childCount);
        Assert.Equal(0, Point("TreasurePoints2").childCount);
        Assert.Equal(0, Point("SpecialTreasurePoints0").childCount + Point("SpecialTreasurePoints1").childCount);
        Do("send GameManager BSMethod 0", "send GameManager GamePlayStateMethod 0");
        Assert.Equal("2 / 3", Game.TreasurePauseStatsText.text);
        Assert.Equal("2 / 2", Game.SpecialPauseStatsText.text);
        Assert.Equal(20500, Cash);
    }

    #endregion

    #region Traffic

    [Fact]
    public void Traffic_FarCarsHidden_PlayerInFrontStopsTheAIHornsEvery3sAndACrashCostsThePenalty()
    {
        FreeRoam();
        Do("wait 1");
        // A car in a far traffic zone is hidden after the first second.
        Assert.False(Point("TrafficZoneEastLane0").GetChild(0).gameObject.activeSelf);
        PlayerPrefsManager.ChangeCash(1000);
        Do("move 0 0 400", "enter TrafficZoneNorth", "wait 0.1");
        var car = Point("TrafficZoneNorthLane0").GetChild(0).gameObject;
        var ai = car.GetComponent<TrafficNoRot>().AI.gameObject;
        int mark = Output.ToString().Length;
        // Counts "Playing Horn" lines since the mark by splitting on that text: n occurrences give
        // n plus one pieces.
        int Horns() => Since(mark).Split("Playing Horn").Length - 1;

        // A player in front disables the AI and honks once; a repeat 2 s later stays silent, while
        // one 3.1 s after the first honks again.
        Enter(car);
        Assert.False(ai.activeSelf);
        Assert.Equal(1, Horns());
        Do("wait 2");
        Enter(car);
        Assert.Equal(1, Horns());
        Do("wait 1.1");
        Enter(car);
        Assert.Equal(2, Horns());
        // Leaving the trigger turns the AI back on.
        car.SendMessage("OnTriggerExit", PlayerCollider);
        Assert.True(ai.activeSelf);

        car.SendMessage("OnCollisionEnter", new Collision(PlayerCollider));
        // A crash costs the same 50 penalty: 1000 becomes 950.
        Assert.Equal(950, Cash);
    }

    #endregion

    #region Ads

    [Fact]
    public void RewardedAd_AppliesEachRewardType()
    {
        FreeRoam();
        var ads = Find<AdsManager>("AdsManager");
        // The short wait lets each reward apply before the checks; from a zero balance, the double
        // reward leaves 2000 and hides its button.
        ads.RewardedAd(0, AdsManager.RewardType.DoubleReward);
        Do("wait 0.05");
        Assert.Equal(2000, Cash);
        Assert.False(Game.MissionDoubleRewardButton.activeSelf);

        Do("send GameManager GamePlayStateMethod 0");
        // Fuel and repair rewards are granted from the pause menu, and each must return to free
        // roam.
        ads.RewardedAd(0, AdsManager.RewardType.Fuel);
        Do("wait 0.05");
        Assert.Equal(GS.FreeRoamState, Game.CurrentState);
        Assert.Equal(1f, Car.currentFuelAmount);

        Do("send GameManager GamePlayStateMethod 0");
        Hits.damageCount = 4;
        ads.RewardedAd(0, AdsManager.RewardType.Repair);
        Do("wait 0.05");
        Assert.Equal(GS.FreeRoamState, Game.CurrentState);
        Assert.Equal(0, Hits.damageCount);

        Do("send GameManager GamePlayStateMethod 0", "send GameManager PauseStateMethod 3", "send GameManager BSMethod 1",
            "send GameManager GSMethod 2", "wait 2");
        // Elapsed time is read before the time reward, which must take 180 seconds off it.
        float elapsed = Game.timeSinceStart;
        ads.RewardedAd(0, AdsManager.RewardType.Time);
        Do("wait 0.05");
        Assert.Equal(elapsed - 180, Game.timeSinceStart);
    }

    #endregion

    #region The project's added classes

    [Fact]
    public void FloatToTime_BothFormatsAndNegatives()
    {
        // Seconds are truncated: 125.9 shows as 2:05. With two decimals, 59.999 rounds to 1:00.00
        // and carries into the minute, and negative values show as zero.
        Assert.Equal("2:05", FloatTime.FloatToTime(125.9f, "#0:00"));
        Assert.Equal("1:05.50", FloatTime.FloatToTime(65.5f, "#0:00.00"));
        Assert.Equal("1:00.00", FloatTime.FloatToTime(59.999f, "#0:00.00"));
        Assert.Equal("0:00", FloatTime.FloatToTime(-5, "#0:00"));
        Assert.Equal("0:00.00", FloatTime.FloatToTime(-0.5f, "#0:00.00"));
    }

    [Fact]
    public void PlayerPrefsManager_CountsOverTheTotals()
    {
        PlayerPrefs.DeleteAll();
        // Each total caps what is counted: index 3 falls outside the totals of 3, so only 0 and 2
        // count, with 1 and 3 stars for 4. The special total of 2 leaves only index 0, for 1.
        PlayerPrefsManager.SetTotalMissions(3);
        PlayerPrefsManager.SetTotalVehicles(3);
        PlayerPrefsManager.SetTotalTreasure(3);
        PlayerPrefsManager.SetTotalSPTreasure(2);
        foreach (int i in new[] { 0, 2, 3 })
        {
            PlayerPrefsManager.MissionComplete(i);
            PlayerPrefsManager.AwardStarsForLevel(i, i + 1);
            PlayerPrefsManager.UnlockVehicle(i);
            PlayerPrefsManager.SetTreasureBeenHit(i);
            PlayerPrefsManager.SetSpecialTreasureBeenHit(i);
        }
        Assert.Equal(2, PlayerPrefsManager.GetCompletedMissionCount());
        Assert.Equal(4, PlayerPrefsManager.GetStars());
        Assert.Equal(2, PlayerPrefsManager.GetUnlockedVehiclesCount());
        Assert.Equal(2, PlayerPrefsManager.GetHitTreasureCount());
        Assert.Equal(1, PlayerPrefsManager.GetHitSPTreasureCount());
        // Unlocking all cars reaches the total of 3.
        PlayerPrefsManager.UnlockAllVehicles();
        Assert.Equal(3, PlayerPrefsManager.GetUnlockedVehiclesCount());
    }

    #endregion
}
