// The host's part: what the engine's scene files and prefabs would hold, built in code.
// Build list: 0 Loading, 1 an empty scene, 2 Game, 3 World. Placeholders are blank objects named
// after the field they fill; the game's logic stays in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lean;
using RAIN.Core;
using TMPro;
using CinemaDirector;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Ties each build-list index to the method that fills that scene; index 1 gets a builder that
    /// adds nothing, so loading it yields an empty scene.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, BuildLoading);
        Engine.RegisterScene(1, () => { });
        Engine.RegisterScene(2, BuildGame);
        Engine.RegisterScene(3, BuildWorld);
    }

    /// <summary>
    /// Base helper for every object made here: creates a named object, optionally hangs it under a
    /// parent, zeroes its local position so it sits at the parent's origin (or the world origin
    /// with no parent), then sets it active or not. Objects made with active false stay hidden
    /// until game code switches them on.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Sets the world position after Go has parented and zeroed the object, so with a parent the
    /// coordinates are still world coordinates, not offsets: Crate1 in MissionEnvironment lands at
    /// world (10, 0, 20) wherever the yard prefab sits.
    /// </summary>
    static GameObject At(string name, Vector3 position, Transform parent = null)
    {
        var go = Go(name, parent);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Every component made through this helper gets a fresh object of its own; where a component
    /// must share an existing object, the code calls AddComponent on that object directly instead.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Image Bar(string name, Transform parent)
    {
        // A filled image lets game code show part of it through fillAmount rather than stretching
        // it.
        var image = Add<Image>(name, parent);
        image.type = Image.Type.Filled;
        return image;
    }

    /// <summary>
    /// Adds a collider to an existing object; the default true makes it a trigger that other bodies
    /// pass through, while callers pass false for solid bodies such as cars, crates and repair
    /// boxes.
    /// </summary>
    static Collider Trigger(GameObject go, bool isTrigger = true)
    {
        var c = go.AddComponent<Collider>();
        c.isTrigger = isTrigger;
        return c;
    }

    static Sprite[] Sprites(string name, int count)
    {
        // Makes count empty sprites named name plus index: Sprites("Stars", 4) gives Stars0 to
        // Stars3.
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    // Fills every field of type T that is still empty with a new T named after the field.
    static void FillAssets<T>(object target, Func<string, T> make) where T : class
    {
        // Only public instance fields are scanned, and the declared field type must equal T
        // exactly, so a field typed as a base class or subclass of T is not filled.
        foreach (var f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.FieldType == typeof(T) && f.GetValue(target) == null) f.SetValue(target, make(f.Name));
    }

    /// <summary>
    /// The loading scene has one root object, named SoundManager, that carries the sound component
    /// and holds the loading screen and the push notification object as children.
    /// </summary>
    static void BuildLoading()
    {
        var root = Go("SoundManager");
        var sound = root.AddComponent<SoundManager>();
        sound.efxSource = Add<AudioSource>("EfxSource", root.transform);
        sound.musicSource = Add<AudioSource>("MusicSource", root.transform);
        // Each public AudioClip field of the sound component that is still null gets an empty clip
        // named after the field.
        FillAssets(sound, n => new AudioClip { name = n });

        var loading = Add<LoadingScript>("LoadingScreen", root.transform);
        // Background, progress bar and loading text start hidden; the text indicator stays
        // visible.
        loading.loadingScreenBG = Go("LoadingScreenBG", loading.transform, false);
        loading.progBar = Add<Slider>("ProgressBar", loading.transform);
        loading.progBar.gameObject.SetActive(false);
        loading.loadingText = Label("LoadingText", loading.transform);
        loading.loadingText.gameObject.SetActive(false);
        // The fill image goes on the progress bar's own object rather than a child, so hiding the
        // bar's object hides the image too.
        loading.loadingImage = loading.progBar.gameObject.AddComponent<Image>();
        loading.loadingImage.type = Image.Type.Filled;
        loading.textIndicator = Label("TextIndicator", loading.transform);
        // The done panel starts hidden and holds the prompt label as a child, so showing the panel
        // shows the prompt with it.
        loading.LoadingDoneGameObject = Go("LoadingDone", loading.transform, false);
        Label("LoadingDoneText", loading.LoadingDoneGameObject.transform, "Tap to drive");

        Add<OneSignalNotificationScript>("PushNotifications", root.transform);
    }

    // Where each of GameManager's placeholders hangs: "parent: children", parents made first.
    const string GameUI = @"
UI: beginStateCanvas garageStateCanvas settingsStateCanvas storeStateCanvas GamePlayStateCanvas pauseStateCanvas testDrivePanel
testDrivePanel: TestDriveTimeLeftFillBar TestDriveTimeLeftText
beginStateCanvas: distanceTravelledText starsEarnedText cashEarnedText
garageStateCanvas: normalGarageStateCanvas selectedVehiclePanel newVehiclePanel carNameText GSPriceText accelerationStatsBar handlingStatsBar topSpeedStatsBar brakesStatsBar mileageStatsBar toughnessStatsBar
storeStateCanvas: UnlockVehicles Premium InfiniteFuel Coins_5000 Coins_10000 Coins_15000
GamePlayStateCanvas: HUDCanvas MissionStatementCanvas missionFailureCanvas missionCompleteCanvas missionInitializeCanvas MissionStartSequenceCanvas MissionEndSuccessSequenceCanvas MissionEndFailureSequenceCanvas CutsceneCanvas refuelCanvas damageDoneButton damagedCarDuringTestDriveCanvas testDriveTimesUpPanel
HUDCanvas: miniMapInstanceCanvas fuelAmountNeedle DamageBarBase TimeLimitTextBase DistanceBarBase ObjectsDestoyedTextBase SpeedBarBase
DamageBarBase: DamageBar
TimeLimitTextBase: TimeLimitText
DistanceBarBase: DistanceBar
ObjectsDestoyedTextBase: ObjectsDestoyedText ObjectsTotalText
SpeedBarBase: SpeedBar
refuelCanvas: refuelDoneButton
MissionStatementCanvas: missionName missionObjective missionCash missionFailure
MissionStartSequenceCanvas: ObjectiveTextStart FailureTextEnd
MissionEndSuccessSequenceCanvas: _3StarsCanvas _2StarsCanvas _1StarsCanvas
missionCompleteCanvas: MissionDoubleRewardButton
CutsceneCanvas: missionCSName missionCSObjective
pauseStateCanvas: abortButton restartButton respawnButton menuButton PauseHeaderText PauseFooterText TreasurePauseStatsText SpecialPauseStatsText VehiclesUnlockedPauseStatsText MissionsCompletedPauseStatsText";

    // Panels that the game opens itself and that start closed.
    const string StartClosed = "damageDoneButton MissionStartSequenceCanvas MissionEndSuccessSequenceCanvas MissionEndFailureSequenceCanvas _3StarsCanvas _2StarsCanvas _1StarsCanvas CutsceneCanvas damagedCarDuringTestDriveCanvas DamageBarBase TimeLimitTextBase DistanceBarBase ObjectsDestoyedTextBase SpeedBarBase";

    /// <summary>
    /// Walks every pair from GameUI in text order, then every remaining public GameManager field,
    /// and gives each unset field a placeholder of its type: an object labelled with its bracketed
    /// name for GameObject, a label for Text, a filled image for Image, and a one-label array for
    /// Text[]. Fields of any other type are left as they are.
    /// </summary>
    static void Placeholders(GameManager gm, Transform ui)
    {
        // Maps each GameObject placeholder's name to its transform; a parent must be in here
        // before a child names it, which is why UI is seeded up front and GameUI lists parents
        // before their children.
        var made = new Dictionary<string, Transform> { ["UI"] = ui };
        var closed = StartClosed.Split(' ');
        var fields = typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Instance);
        // Each GameUI line is split at the colon into a parent and its space-separated children,
        // giving pairs such as (testDrivePanel, TestDriveTimeLeftText); empty entries from
        // repeated spaces are dropped.
        var placed = GameUI.Trim().Split('\n').Select(l => l.Split(':'))
            .SelectMany(p => p[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(c => (parent: p[0].Trim(), child: c)));
        // Fields that GameUI does not name hang directly under UI, and because they come after all
        // placed pairs, none of them can act as a parent there.
        var rest = fields.Select(f => ("UI", f.Name)).Where(r => !placed.Any(p => p.child == r.Name));
        foreach (var (parent, name) in placed.Concat(rest))
        {
            // Every child name in GameUI must be a public GameManager field.
            var f = typeof(GameManager).GetField(name);
            // Skips fields that are already set, so values assigned in BuildGame before this call
            // survive; an empty Text[] counts as unset and is replaced. Value-type fields box to a
            // non-null value and are always skipped.
            if (f.GetValue(gm) != null && !(f.FieldType == typeof(Text[]) && ((Text[])f.GetValue(gm)).Length == 0)) continue;
            if (f.FieldType == typeof(GameObject))
            {
                // Names in StartClosed are created inactive; children under a closed panel are
                // active themselves but stay hidden until the panel is shown.
                var go = Go(name, made[parent], !closed.Contains(name));
                // The bracketed label makes each placeholder show which field it fills, for
                // example [refuelCanvas].
                go.AddComponent<Text>().text = "[" + name + "]";
                f.SetValue(gm, go);
                // Only GameObject placeholders are recorded, so only they can serve as parents for
                // later entries.
                made[name] = go.transform;
            }
            else if (f.FieldType == typeof(Text)) f.SetValue(gm, Label(name, made[parent]));
            else if (f.FieldType == typeof(Image)) f.SetValue(gm, Bar(name, made[parent]));
            else if (f.FieldType == typeof(Text[])) f.SetValue(gm, new[] { Label(name, made[parent]) });
        }
    }

    /// <summary>
    /// Builds the game scene around one GameManager in a fixed order: plain values first, then
    /// components and missions that Placeholders must keep, then the placeholders, then managers
    /// that hang labels and controls under placeholder panels.
    /// </summary>
    static void BuildGame()
    {
        var gmGo = Go("GameManager");
        var gm = gmGo.AddComponent<GameManager>();
        gm.shareURL = "https://example.com/share";
        gm.facebookURL = "https://example.com/facebook";
        gm.PauseFreeRoamHeaderString = "Free Roam";
        gm.PauseFreeRoamFooterString = "Drive anywhere";
        gm.PauseTestDriveHeaderString = "Test Drive";
        gm.PauseTestDriveFooterString = "Try the car";
        gm.TestDriveTimeLimit = 60;
        gm.waitTime = 5;

        var ui = Go("UI").transform;
        // Everything assigned from here through BuildMissions happens before Placeholders runs,
        // and Placeholders keeps any field that is already set.
        var stars = Add<Image>("missionStars", ui);
        gm.missionStars = stars.gameObject.AddComponent<MissionStatementStars>();
        gm.missionStars.StarsSprites = Sprites("Stars", 4);
        gm.miniMapController = Add<bl_MiniMap>("MiniMap");
        gm.DestinationLookAtObject = Add<RotateTowardsDestination>("DestinationLookAt");
        gm.ArrowLookAt = Add<TakeRotationFrom>("Arrow", ui);
        gm._driftManager = Add<DriftManager>("DriftManager");
        gm.VehicleStartingPosition = At("VehicleStartingPosition", Vector3.zero);
        gm.languageChanger = Add<ChangeLanguage>("ChangeLanguage");
        // Car arguments run name, price, top speed, acceleration, handling, brakes, mileage,
        // toughness, paint override; only the Roadster gets paint textures.
        gm.vehicleArray = new[]
        {
            Car("Hatchback", 0, .5f, .6f, .5f, .5f, .6f, .5f, false),
            Car("Roadster", 5000, .9f, .8f, .9f, .7f, .4f, .3f, true),
            Car("Truck", 12000, .4f, .3f, .5f, .6f, .3f, .9f, false),
        };
        // Specs start from the first car, the Hatchback, priced 0.
        gm.VehicleSpecsInstance = gm.vehicleArray[0].GetComponent<VehicleSpecs>();
        BuildMissions(gm);
        // Must run before the uses of settingsStateCanvas, refuelCanvas, damageDoneButton and
        // garageStateCanvas below, which are first assigned by this call.
        Placeholders(gm, ui);
        var settings = gm.settingsStateCanvas.transform;
        gm.languageChanger.languages = new[] { "English", "Deutsch", "Espanol" };
        gm.languageChanger.languageText = Label("LanguageLabel", settings);

        var feedback = Add<FeedbackManager>("FeedbackManager");
        feedback.feedbackText = Label("FeedbackText", ui);
        feedback.smallText = Label("SmallFeedbackText", ui);
        Add<ImpactHitsManager>("ImpactHitsManager");
        Add<CustomAnalytics>("CustomAnalytics");
        Add<AdsManager>("AdsManager");
        Add<UIManager>("UIManager");
        var tips = Add<RandomTextChooser>("RandomTextChooser");
        // Each entry pairs a label with the lines it can show; the labels sit inside the refuel
        // and damage placeholder panels, so a tip shows only when its panel is shown.
        tips.AllTheTexts = new[]
        {
            new RandomTextChooser.RanText { CurrentText = Label("RefuelTip", gm.refuelCanvas.transform), TextOptions = new[] { "Slow down to save fuel", "Fuel burns faster at speed" } },
            new RandomTextChooser.RanText { CurrentText = Label("DamageTip", gm.damageDoneButton.transform), TextOptions = new[] { "Repair boxes fix your car", "Mind the bombs" } },
        };

        BuildCameras();
        BuildSettings(settings);
        var paint = Add<Button>("PaintButton", gm.garageStateCanvas.transform);
        paint.gameObject.AddComponent<PaintColorChanger>();

        var treasure = Add<TreasureManager>("TreasureManager");
        treasure.DistanceToShow = 150;
        treasure.RepeatFrequencyinSeconds = 1;
        treasure.Treasure = new[] { TreasurePrefab(), RepairBoxPrefab() };
        treasure.SpecialTreasure = new[] { SpecialTreasurePrefab() };
        // Points makes TreasurePoints0 to TreasurePoints2 at the given world positions under one
        // root, and the manager gets that root's transform.
        treasure.spawnPoints = Points("TreasurePoints", new Vector3(40, 0, 0), new Vector3(0, 0, 80), new Vector3(-300, 0, 0));
        treasure.SPSpawnPoints = Points("SpecialTreasurePoints", new Vector3(0, 0, -60), new Vector3(500, 0, 500));

        var traffic = Add<TrafficManager>("TrafficManager");
        traffic.DistanceToShow = 200;
        traffic.TimeForCheckingTD = 1;
        // One pool per traffic car type, both kept under the traffic manager object.
        traffic.TrafficVehicles = new[] { Pool(traffic.transform, "TaxiPool", "Taxi"), Pool(traffic.transform, "BusPool", "Bus") };
    }

    /// <summary>
    /// Makes one inactive car with its stats, a solid collider and the Player tag, which
    /// FinalDestination checks before it counts an arrival. Each car gets its own paint material
    /// named after it, such as RoadsterPaint.
    /// </summary>
    static GameObject Car(string name, int price, float speed, float accel, float handling, float brakes, float mileage, float toughness, bool paintOverride)
    {
        var car = Go(name, null, false);
        car.tag = "Player";
        var specs = car.AddComponent<VehicleSpecs>();
        specs.carName = name;
        specs.carPrice = price;
        specs.topSpeed = speed;
        specs.acceleration = accel;
        specs.handling = handling;
        specs.brakes = brakes;
        specs.mileage = mileage;
        specs.toughness = toughness;
        specs.materials = new Material(new Shader { name = "Car" }) { name = name + "Paint" };
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<Rigidbody>();
        Trigger(car, false);
        var dash = car.AddComponent<CarDashboardObjects>();
        // Indicator, windshield and needle objects are children of the car, so they show and hide
        // along with it.
        dash.LeftIndicatorImage = Add<DOTweenAnimation>("LeftIndicator", car.transform).gameObject;
        dash.RightIndicatorImage = Add<DOTweenAnimation>("RightIndicator", car.transform).gameObject;
        dash.WindShieldImage = Go("WindShield", car.transform);
        dash.KMHNeedle = Go("KMHNeedle", car.transform);
        dash.RPMNeedle = Go("RPMNeedle", car.transform);
        car.AddComponent<WindsheildWiper>().DowDoTweenVisualManager = Add<DOTweenVisualManager>("Wiper", car.transform);
        // With paint override, the override component shares the car's own material instance and
        // gets three textures named Red, Blue and Gold.
        if (paintOverride)
        {
            specs.HasPaintOverride = true;
            var paint = car.AddComponent<PaintOverride>();
            paint.CarMat = specs.materials;
            paint.DiffuseText = new Texture[] { new Texture2D { name = "Red" }, new Texture2D { name = "Blue" }, new Texture2D { name = "Gold" } };
        }
        return car;
    }

    /// <summary>
    /// Makes four camera-related root objects; only the main camera gets the shake component,
    /// pointed at that object's own Camera.
    /// </summary>
    static void BuildCameras()
    {
        var cameras = Add<CameraManager>("CameraManager");
        cameras._rcc_camera = Add<RCC_Camera>("RCCCamera");
        cameras._mainCamera = Add<Camera>("MainCamera").gameObject;
        cameras._mainCamera.AddComponent<ShakeCameraDoTween>().camera = cameras._mainCamera.GetComponent<Camera>();
        cameras._orbitCamera = Add<Camera>("OrbitCamera").gameObject;
        cameras._cutsceneCamera = Add<Camera>("CutsceneCamera").gameObject;
    }

    static void BuildSettings(Transform canvas)
    {
        var settings = Add<SettingsManager>("SettingsManager");
        settings.AllMats = new[] { new Material(new Shader { name = "Standard" }) { name = "Road" }, new Material(new Shader { name = "Standard" }) { name = "Buildings" } };
        settings.OptimizedShader = new Shader { name = "Mobile/Diffuse" };
        settings.SemiOptimizedShader = new Shader { name = "Mobile/Bumped" };
        settings.TheTerrain = Add<Terrain>("Terrain");

        // The graphics changer sits on a label inside the graphics button and uses PlayerPrefs key
        // Graphics, the same key PlayerPrefsManager uses for graphics; it has four labels, Low to
        // Ultra.
        var graphics = Label("GraphicsLabel", Add<Button>("GraphicsButton", canvas).transform).gameObject.AddComponent<GraphicsChanger>();
        graphics.isUsingPlayerPrefs = true;
        graphics.playerPrefsKey = "Graphics";
        graphics.stringList = new[] { "Low", "Medium", "High", "Ultra" };
        var controls = Label("ControlsLabel", canvas).gameObject.AddComponent<MultiStageText>();
        controls.isUsingPlayerPrefs = true;
        // Controls_Index is also PlayerPrefsManager's controls key, so both read the same saved
        // index into these three names.
        controls.playerPrefsKey = "Controls_Index";
        controls.stringList = new[] { "Buttons", "Tilt", "Wheel" };
        var sound = Add<Image>("SoundButton", canvas).gameObject.AddComponent<MultiStageButton>();
        // Two sprites, Sound0 and Sound1, one for each button stage.
        sound.spriteList = Sprites("Sound", 2);

        // Both sliders carry the same component; the slider type set on each one tells them apart.
        Add<Slider>("GraphicsSlider", canvas).gameObject.AddComponent<SettingsSlider>().CurrentSlider = SettingsSlider.SliderType.Graphics;
        Add<Slider>("SensitivitySlider", canvas).gameObject.AddComponent<SettingsSlider>().CurrentSlider = SettingsSlider.SliderType.Sensitivity;
    }

    /// <summary>
    /// Creates a root called name and one child per position, named name plus index (for example
    /// TreasurePoints0), placed at those world positions; the root is returned so the caller gets
    /// the whole group.
    /// </summary>
    static Transform Points(string name, params Vector3[] positions)
    {
        var root = Go(name).transform;
        for (int i = 0; i < positions.Length; i++) At(name + i, positions[i], root);
        return root;
    }

    /// <summary>
    /// The treasure is a trigger, so the car passes through it; it pays a cash prize of 500 and
    /// names the prefab itself as its ancestor object.
    /// </summary>
    static GameObject TreasurePrefab()
    {
        var prefab = Engine.Prefab("Treasure");
        Trigger(prefab);
        var hit = prefab.AddComponent<ObjectHitController>();
        hit.CurrentHitType = ObjectHitController.ObjectHitType.Treasure;
        hit.CashPrize = 500;
        hit.AncestorObject = prefab;
        return prefab;
    }

    static GameObject RepairBoxPrefab()
    {
        // Unlike treasure, the repair box and the special treasure get solid colliders.
        var prefab = Engine.Prefab("RepairBox");
        Trigger(prefab, false);
        prefab.AddComponent<RepairBox>().AncestorObject = prefab;
        return prefab;
    }

    static GameObject SpecialTreasurePrefab()
    {
        var prefab = Engine.Prefab("SpecialTreasure");
        Trigger(prefab, false);
        prefab.AddComponent<SpecialTreasureHit>().AncestorObject = prefab;
        return prefab;
    }

    /// <summary>
    /// Builds one traffic car prefab and a pool for it. The AI rig sits on a child named AI, whose
    /// transform goes to TrafficNoRot along with a raycast point child and horn and crash clips.
    /// </summary>
    static LeanPool Pool(Transform parent, string name, string carName)
    {
        var car = Engine.Prefab(carName);
        Trigger(car);
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        car.AddComponent<TrafficHit>();
        var ai = Add<AIRig>("AI", car.transform);
        var noRot = car.AddComponent<TrafficNoRot>();
        noRot.AI = ai.transform;
        noRot.raycastPoint = Go("RaycastPoint", car.transform).transform;
        noRot.horn = new AudioClip { name = "Horn" };
        noRot.crash = new AudioClip { name = "Crash" };

        var pool = Add<LeanPool>(name, parent);
        pool.Prefab = car;
        pool.Preload = 4;
        return pool;
    }

    static GameObject Destination(string name)
    {
        // A trigger destination with a mini map item; Delivery and Parking share this one object.
        var prefab = Engine.Prefab(name);
        Trigger(prefab);
        prefab.AddComponent<FinalDestination>();
        prefab.AddComponent<bl_MiniMapItem>();
        return prefab;
    }

    static GameObject AICar()
    {
        // A car with a solid collider, both controllers and a mini map item; Escape and Speed Trap
        // share this one object.
        var prefab = Engine.Prefab("AICar");
        Trigger(prefab, false);
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<RCC_CarControllerV3>();
        prefab.AddComponent<RCC_AICarController>();
        prefab.AddComponent<bl_MiniMapItem>();
        return prefab;
    }

    static GameObject CheckpointRoute()
    {
        // Two checkpoint triggers and a finish trigger at world z 50, 100 and 150; CPArray keeps
        // them in that order with the finish last, and only the finish carries FinalDestination.
        var route = Engine.Prefab("CheckpointRoute");
        var checkpoint = route.AddComponent<Checkpoint>();
        var cp0 = At("CP0", new Vector3(0, 0, 50), route.transform);
        var cp1 = At("CP1", new Vector3(0, 0, 100), route.transform);
        Trigger(cp0).gameObject.AddComponent<CheckpointObject>();
        Trigger(cp1).gameObject.AddComponent<CheckpointObject>();
        var finish = At("Finish", new Vector3(0, 0, 150), route.transform);
        Trigger(finish);
        finish.AddComponent<FinalDestination>();
        finish.AddComponent<bl_MiniMapItem>();
        checkpoint.CPArray = new[] { cp0, cp1, finish };
        return route;
    }

    static GameObject MissionEnvironment()
    {
        var env = Engine.Prefab("DemolitionYard");
        // Three solid crates, Crate0 to Crate2 at x 0, 10 and 20 and z 20, each with hit type
        // DestroyObject, the same number as the Demolition mission's destruction count of 3.
        for (int i = 0; i < 3; i++)
        {
            var crate = At("Crate" + i, new Vector3(10 * i, 0, 20), env.transform);
            Trigger(crate, false);
            crate.AddComponent<ObjectHitController>().CurrentHitType = ObjectHitController.ObjectHitType.DestroyObject;
        }
        return env;
    }

    static void BuildMissions(GameManager gm)
    {
        // Shared objects come first, then seven missions in call order, which AddMission numbers
        // M0 to M6.
        gm.missionParent = Go("Missions");
        // The free-roam root with its Billboards child goes only to Demolition, which also sets
        // DeactivateFreeRoam.
        var freeRoam = Go("FreeRoamEnvironment");
        Go("Billboards", freeRoam.transform);
        var waypoints = Add<RCC_AIWaypointsContainer>("Waypoints");
        var destination = Destination("Destination");
        var aiCar = AICar();
        var cutscene = Add<Cutscene>("DeliveryCutscene");

        // The last four numbers of each call pass unchanged into StarsAwardingNumbers.
        var m = AddMission(gm, "Delivery", Mission.SuccessType.ReachPoint, 1000, "Deliver the parcel", "Before the time runs out", Mission.StarsBasedOn.Time, 0, 15, 30, 45);
        m.isFailureTime = true; m.failureTime = 60;
        m.IsDestinationStatic = true; m.DestinationGameObject = destination;
        m.IsCutsceneAvailable = true; m.CutSceneObject = cutscene; m.CutsceneTextString = "The parcel waits across town";

        m = AddMission(gm, "Parking", Mission.SuccessType.StayPoint, 800, "Park in the bay for 3 seconds", "Three hits and you fail", Mission.StarsBasedOn.DamageControl, 100, 3, 2, 1);
        m.isFailureDamage = true; m.failureDamage = 3;
        m.IsDestinationStatic = true; m.DestinationGameObject = destination; m.successDestinationStayTime = 3;

        m = AddMission(gm, "Escape", Mission.SuccessType.DistanceToObject, 1500, "Get 50 m away from the patrol car", "Within a minute", Mission.StarsBasedOn.Time, 0, 15, 30, 45);
        m.isFailureTime = true; m.failureTime = 60;
        m.InstantiateAICars = true; m.IsDestinationControlledAI = true; m.WaypointsContainer = waypoints;
        m.DestinationGameObject = aiCar; m.successDistance = 50;

        m = AddMission(gm, "Survival", Mission.SuccessType.TimeStayed, 1200, "Stay on the road for 10 seconds", "Don't go over 150", Mission.StarsBasedOn.HighSpeed, -1, 30, 60, 90);
        m.isFailureSpeed = true; m.failureSpeed = 150; m.successTimeStayed = 10;

        m = AddMission(gm, "Demolition", Mission.SuccessType.DestructionOfObjects, 2000, "Smash 3 crates", "Within 90 seconds", Mission.StarsBasedOn.EnemiesDestroyed, -1, 0, 1, 2);
        m.isFailureTime = true; m.failureTime = 90; m.successDestructionCount = 3;
        // The demolition yard prefab is paired with a point at world (300, 0, 300).
        m.ActivateMissionEnvironment = true; m.MissionEnvironment = MissionEnvironment(); m.MissionEnviInstTransform = At("DemolitionYardPoint", new Vector3(300, 0, 300)).transform;
        m.DeactivateFreeRoam = true; m.FreeRoamEnvironment = freeRoam;

        m = AddMission(gm, "Speed Trap", Mission.SuccessType.Speed, 1000, "Reach 100 with the police behind you", "Hit nothing, within 40 seconds", Mission.StarsBasedOn.Time, 0, 10, 20, 30);
        m.isFailureTime = true; m.failureTime = 40;
        m.isFailureDestruction = true; m.failureDestructionCount = 1; m.successSpeed = 100;
        m.InstantiateAICars = true; m.WillAIChasePlayer = true; m.DestinationGameObject = aiCar;

        m = AddMission(gm, "Checkpoint Run", Mission.SuccessType.StayPointCheckpoint, 1800, "Drive through the checkpoints and stop at the finish", "Don't stray over 300 m", Mission.StarsBasedOn.Distance, 1000, 300, 200, 100);
        m.isFailureDistance = true; m.failureDistance = 300; m.successDestinationStayTime = 2;
        m.IsDestinationStatic = true; m.DestinationGameObject = CheckpointRoute();
    }

    static Mission AddMission(GameManager gm, string name, Mission.SuccessType type, int cash, string objective, string failure, Mission.StarsBasedOn starsBy, params int[] stars)
    {
        // Numbers the mission by how many children missionParent already has, so calls must run in
        // order on a fresh parent; markers are grandchildren and do not count. Mission i sits at x
        // = 100 × (i + 1), so the third call gets i = 2 and x = 300.
        int i = gm.missionParent.transform.childCount;
        var at = new Vector3(100 * (i + 1), 0, 0);
        var go = At("M" + i, at, gm.missionParent.transform);
        Trigger(go);
        go.AddComponent<bl_MiniMapItem>();
        var m = go.AddComponent<Mission>();
        m.MissionName = name;
        m.CurrentMissionSuccessType = type;
        m.CashEarned = cash;
        m.ObjectiveText = objective;
        m.FailureCriteriaText = failure;
        m.StarsAreEarnedBy = starsBy;
        m.StarsAwardingNumbers = stars;
        // Start, end, destination and AI car points are roots, not children, placed relative to
        // the mission: start 10 ahead on z, end 10 behind, destination 100 ahead, AI car 30 ahead.
        // For M0 at (100, 0, 0) the destination point is (100, 0, 100).
        m.MissionStartingPosition = At("M" + i + "Start", at + new Vector3(0, 0, 10)).transform;
        m.MissionEndPosition = At("M" + i + "End", at + new Vector3(0, 0, -10)).transform;
        m.DestinationInstTransform = At("M" + i + "Destination", at + new Vector3(0, 0, 100)).transform;
        m.AIcarInstPoint = At("M" + i + "AICar", at + new Vector3(0, 0, 30)).transform;

        // The marker is a trigger child whose visuals start hidden and hold a star sprite renderer
        // and a text label.
        var marker = Go("Marker" + i, go.transform);
        Trigger(marker);
        var visuals = marker.AddComponent<MissionVisuals>();
        visuals.StarSprites = Sprites("Stars", 4);
        visuals.VisualsGameObject = Go("Visuals", marker.transform, false);
        visuals.StarSpriteRenderer = Add<SpriteRenderer>("StarSprite", visuals.VisualsGameObject.transform);
        visuals._textMesh = Add<TextMeshPro>("MissionLabel", visuals.VisualsGameObject.transform);
        return m;
    }

    /// <summary>
    /// The world scene is a set of hit objects, a checkpoint gate route, two traffic zones and
    /// decorations, all at fixed world positions.
    /// </summary>
    static void BuildWorld()
    {
        // Pickup returns the hit component, so one type-specific value can be set on the same
        // line.
        Pickup("CashPickup", ObjectHitController.ObjectHitType.Cash, new Vector3(20, 0, 0)).CashPrize = 250;
        Pickup("Bomb", ObjectHitController.ObjectHitType.Bomb, new Vector3(-20, 0, 0)).ExplosionDamage = 5;
        Pickup("EnemyDrone", ObjectHitController.ObjectHitType.Enemy, new Vector3(0, 0, 20)).EnemyHitIndex = 1;
        Pickup("TrafficCone", ObjectHitController.ObjectHitType.Traffic, new Vector3(0, 0, -20)).TrafficHitPenalty = 50;
        Pickup("Barrel", ObjectHitController.ObjectHitType.DestroyObject, new Vector3(-30, 0, 30));
        // The gate route is built before the flag so the flag's CheckpointScript can point to the
        // route's Checkpoint with its two gates.
        var route = Go("CheckpointGates");
        var gates = new[] { At("Gate0", new Vector3(0, 0, 200), route.transform), At("Gate1", new Vector3(0, 0, 250), route.transform) };
        foreach (var gate in gates) Trigger(gate).gameObject.AddComponent<CheckpointObject>();
        var checkpoint = route.AddComponent<Checkpoint>();
        checkpoint.CPArray = gates;
        Pickup("CheckpointFlag", ObjectHitController.ObjectHitType.CheckPoint, new Vector3(0, 0, 190)).CheckpointScript = checkpoint;

        var enemy = At("EnemyCar", new Vector3(50, 0, 50));
        enemy.tag = "Enemy";
        Trigger(enemy, false);

        // Both zones share one behaviour tree asset; only the east zone spawns at start.
        var tree = new TextAsset("<behaviortree name=\"TrafficDrive\"/>") { name = "TrafficDrive" };
        TrafficZone("TrafficZoneNorth", new Vector3(0, 0, 400), tree, false);
        TrafficZone("TrafficZoneEast", new Vector3(400, 0, 0), tree, true);

        // A trigger far out at x 2000 carries the player resetter.
        var edge = At("WorldEdge", new Vector3(2000, 0, 0));
        Trigger(edge);
        edge.AddComponent<MissionPlayerResetter>();

        var sign = At("TreasureSign", new Vector3(40, 0, 10));
        Trigger(sign);
        sign.AddComponent<TreasureVisuals>().VisualsGameObject = Go("TreasureSignVisuals", sign.transform, false);

        var remover = Go("ExtraObjRemover");
        var extra = remover.AddComponent<ExtraObjRemover>();
        extra.theFade = remover.AddComponent<DOTweenAnimation>();
        extra.ObjectsToRemove = new[] { Go("Scaffolding"), Go("Roadblock") };

        var glow = Go("GlowSign").AddComponent<TweenEmission>();
        glow.ThisMaterial = new Material(new Shader { name = "Standard" }) { name = "Neon" };
        glow.EmmisiveTexture2D = new Texture2D { name = "NeonEmission" };

        var chaser = At("ChaseCar", new Vector3(-100, 0, 0));
        var ai = chaser.AddComponent<RCC_AICarController>();
        // The AI controller starts disabled; AIChaseCar holds the reference to it.
        ai.enabled = false;
        chaser.AddComponent<AIChaseCar>().AiCarController = ai;

        var pedestrian = Go("Pedestrian");
        pedestrian.AddComponent<AIRig>();
        pedestrian.AddComponent<AIRigChanger>().xml = new TextAsset("<behaviortree name=\"Wander\"/>") { name = "Wander" };

        Go("SpawnEvents").AddComponent<EventsAndDelegates>();
        var windmill = Go("Windmill");
        windmill.AddComponent<DOTweenAnimation>();
        windmill.AddComponent<rotThis>();
        var balloon = Go("Balloon");
        balloon.AddComponent<DOTweenPath>();
        balloon.AddComponent<DOTweenAnimation>();
        balloon.AddComponent<wayPointEvent>();
    }

    static ObjectHitController Pickup(string name, ObjectHitController.ObjectHitType type, Vector3 position)
    {
        var go = At(name, position);
        Trigger(go, false);
        var hit = go.AddComponent<ObjectHitController>();
        hit.CurrentHitType = type;
        return hit;
    }

    static void TrafficZone(string name, Vector3 position, TextAsset tree, bool spawnAtStart)
    {
        // A trigger zone with two lane points 5 units to either side on x, in world coordinates;
        // the spawner gets the tree and the start flag.
        var zone = At(name, position);
        Trigger(zone);
        At(name + "Lane0", position + new Vector3(5, 0, 0), zone.transform);
        At(name + "Lane1", position + new Vector3(-5, 0, 0), zone.transform);
        var spawner = zone.AddComponent<TrafficSpawner>();
        spawner.BehvTree = tree;
        spawner.SpawnAtStart = spawnAtStart;
    }
}
