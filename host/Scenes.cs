// The host's scenes, built in code as the editor would lay them out (no scene files; art is blank placeholders):
// Splash (0), Garage (1), Level (2) and Extras (3), each starting with a SaveManager. Fill plays the editor's part
// for every object field left empty: a placeholder named after its owner and field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NiobiumStudios;
using TurnTheGameOn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Builds each scene's objects in code and wires their fields, then fills whatever object fields
/// are still empty with placeholders. Garage and Level each hold 42 cars whose array index doubles
/// as the car's ID.
/// </summary>
public static class Scenes
{
    public const int Cars = 42;
    // Garage prices by car index; a price of 0 means that way of buying is not offered.
    public static readonly int[] CarCostMoney = Enumerable.Range(0, Cars).Select(i => i == 0 || i % 4 == 3 ? 0 : 20000 * i).ToArray();
    /// <summary>
    /// Gold is offered only on odd indices, at 25 per index: car 3 costs 75 gold and no money,
    /// since 3 % 4 == 3. Car 2 costs 40000 money and no gold. Car 0 costs nothing in any currency.
    /// </summary>
    public static readonly int[] CarCostGold = Enumerable.Range(0, Cars).Select(i => i % 2 == 0 ? 0 : 25 * i).ToArray();
    /// <summary>
    /// Only indices with i % 5 == 2 unlock by distance, at 10 per group of five. Car 2 needs 10,
    /// car 7 needs 20 and car 37 needs 80. That makes 8 such cars, and Level's UnlockNewCarManager
    /// is built from them.
    /// </summary>
    public static readonly int[] CarCostKm = Enumerable.Range(0, Cars).Select(i => i % 5 == 2 ? 10 * (i / 5 + 1) : 0).ToArray();
    /// <summary>
    /// Read by the Garage builder when the scene loads, not when it is registered, so Boot's value
    /// must be set before then.
    /// </summary>
    public static string Feed;

    // Fields the scripts fill themselves, left empty as in the editor.
    static readonly HashSet<string> Unfilled = new HashSet<string> {
        "ButtonDailyRewards.canvas", "ColorPickerOnCarNEW.pickerBody", "ColorPickerOnCarNEW.pickerWheel",
        "ColorPickerOnCarNEW.pickerNeon", "GarageManager.ColorPickerOnCarScript", "MissionCountCollectables.waypointControllerScript" };

    /// <summary>
    /// Only hands each scene name its builder; nothing is built until SceneManager loads that name.
    /// </summary>
    public static void Register()
    {
        Add("Splash", Splash);
        Add("Garage", Garage);
        Add("Level", Level);
        Add("Extras", Extras);
    }

    /// <summary>
    /// Every load first creates a SaveManager, then runs the scene's builder, then fills empty
    /// fields. Fill is given the object count taken before the build. Objects already in
    /// Engine.Objects before this load are skipped by index, and only those made by this load are
    /// scanned.
    /// </summary>
    static void Add(string name, Action build) => SceneManager.Register(name, () =>
    {
        int first = Engine.Objects.Count;
        New<SaveManager>();
        build();
        Fill(first);
    });

    /// <summary>
    /// The first scene: SplashScreenOK moves on to "Garage", and its GDPR panel starts hidden.
    /// </summary>
    static void Splash()
    {
        MainCamera();
        New<ScreenResolution>();
        var splash = New<SplashScreenOK>("Splash");
        splash.NextSceneToLoad = "Garage";
        Off(splash, "GDPRPanel");
    }

    /// <summary>
    /// The menu scene: the car selection with prices, shop, achievements, rewards, ads and two
    /// cameras looking at the spawn point.
    /// </summary>
    static void Garage()
    {
        Camera camera = MainCamera();
        New<WhatSceneAreWeIn>();
        New<IAPManager>();
        Transform spawn = Point("GarageSpawn", 0, 0, 0);

        var garage = New<GarageManager>();
        // All 42 cars stand at the origin spawn point and start inactive (see Car). Each carries a
        // colour picker and a distance counter.
        garage.spawnableVehicles = Enumerable.Range(0, Cars).Select(i => Car("GarageCar" + i, spawn, typeof(ColorPickerOnCarNEW), typeof(KmTravelled))).ToArray();
        // The picker's ID is the garage index, so car i's colours belong to car i.
        for (int i = 0; i < Cars; i++) garage.spawnableVehicles[i].GetComponent<ColorPickerOnCarNEW>().ID = i;
        garage.carCostMoney = CarCostMoney;
        garage.carCostGold = CarCostGold;
        garage.carCostKm = CarCostKm;
        // All zeros, so by the price rule above no car can be had this way.
        garage.carCostShare1 = new int[Cars];
        garage.spawnPosition = spawn;
        // These four fields get placeholders now and start hidden, as in the editor. Fill leaves
        // them alone because they are no longer null.
        Off(garage, "ShopPanel", "CashWindow", "GoldWindow", "backButtonShop");

        New<SettingsGarage>();
        var achievements = New<AchievementsManager>();
        // Gives every still-null object array on the manager 6 slots, which Fill later fills with
        // placeholders. The three reward arrays are int arrays, so Sized does not touch them and
        // they are set here by hand.
        Sized(achievements, 6);
        achievements.moneyBagsAchievementsRewards = new[] { 1000, 2000, 5000, 10000, 20000, 50000 };
        achievements.speedTrapsAchievementsRewards = new[] { 1500, 3000, 6000, 12000, 25000, 60000 };
        achievements.totalDriveAchievementsRewards = new[] { 500, 5000, 10000, 20000, 50000, 100000 };
        Off(achievements, "achievementsPanel");

        var ads = New<AdManager>();
        ads.cashRewardForVideoAd = 5000;
        ads.goldRewardForVideoAd = 10;
        var gifts = New<GiftButton>();
        gifts.garageSceneName = "Garage";
        gifts.levelSceneName = "Level";
        // The component is created only so that its panel and text can start hidden.
        Off(New<GiftButtonShowIfInternet>(), "GiftPanel", "NoInternetText");
        New<ButtonDailyRewards>();
        var daily = New<DailyRewardsInterface>("DailyRewards");
        daily.tag = "DailyRewards";
        // The canvas is hidden here. ButtonDailyRewards.canvas is different: it sits in Unfilled
        // and stays null for its script to fill.
        Off(daily, "canvas");
        var notification = New<TopNotificationBarManager>();
        Sized(notification, 3);
        notification.hidePanelAfterDelay = 3f;

        // The main camera also serves as the garage camera. Its three views sit in front of,
        // beside and above the spawn point.
        var garageCamera = camera.gameObject.AddComponent<GarageCamera>();
        garageCamera.target = spawn;
        garageCamera.points = new[] { Point("ViewFront", 0, 1.5f, -6), Point("ViewSide", 6, 1.5f, 0), Point("ViewTop", 0, 8, -2) };
        // A second camera starts at (0, 2, -4.5), aimed at the spawn point, and orbits it on its
        // own.
        var orbit = New<CameraMove>("OrbitCamera");
        orbit.gameObject.AddComponent<Camera>();
        orbit.transform.position = new Vector3(0, 2, -4.5f);
        orbit.transform.LookAt(spawn.position);
        orbit.target = spawn;
        orbit.iWantToAutoRotating = true;
        orbit.isCameraRotating = true;

        New<FenviraLoadLevel>();
        var inHouse = New<inhouse_system>("InHouseAd");
        inHouse.inhouse_link = Feed;
        inHouse.ad_name = "car_racing";
        New<CloseAd>();
        New<RateUsMoreGamesLink>();
        New<MenuTransitionsManager>();
        New<DeletePlayerPrefs>();
        var shopTabs = New<ShopButtonColorChange>();
        // These placeholders are made now rather than by Fill, so that the shop tabs below share
        // the same two objects instead of each getting its own.
        Set(garage, "cashButtonIMG");
        Set(garage, "goldButtonIMG");
        shopTabs.cashButtonIMG = garage.cashButtonIMG;
        shopTabs.goldButtonIMG = garage.goldButtonIMG;
    }

    /// <summary>
    /// The driving scene: the player's cars and two spawn points, speed traps, checkpoint and racer
    /// missions, pickups, HUD managers and props.
    /// </summary>
    static void Level()
    {
        Camera camera = MainCamera();
        var rccCamera = camera.gameObject.AddComponent<RCC_Camera>();
        New<WhatSceneAreWeIn>();
        New<IAPManager>();
        New<FirstLevelRun>();
        New<TimeScale1>();

        // No spawn point is given, so these cars stay at the origin, inactive, until a loader
        // places one.
        RCC_CarControllerV3[] cars = Enumerable.Range(0, Cars).Select(i => Car("LevelCar" + i, null, typeof(KmTravelled), typeof(Collider))).ToArray();
        foreach (RCC_CarControllerV3 car in cars)
        {
            car.tag = "Player";
            // Each car gets its own child wheel collider.
            New<WheelCollider>("PlayerWheel", car.transform);
        }
        // Only cars 39 and 41 get police lights, and the lights start hidden.
        foreach (int police in new[] { 39, 41 }) Off(cars[police].gameObject.AddComponent<PoliceLights>(), "lights");
        var spawns = new GameObject[2];
        // Two spawn points, at x = 0 and x = 500. Both loaders share the one car array.
        for (int i = 0; i < spawns.Length; i++)
        {
            var loader = New<Fenvira_VehicleLoader>("SpawnPoint" + i);
            loader.transform.position = new Vector3(i * 500, 0, 0);
            loader.spawnableVehicles = cars;
            loader.spawnPosition = loader.transform;
            spawns[i] = loader.gameObject;
        }
        New<SpawnPositionLoader>().spawnPositions = spawns;

        var dashboard = New<UIDashboardInputs>();
        dashboard.MainCamera = camera;
        Off(New<PauseMenu>(), "pauseScreen");
        var unlock = New<UnlockNewCarManager>();
        // Picks the distance-unlocked indices 2, 7, …, 37 and their costs 10, 20, …, 80, keeping
        // the two arrays in step. Sized then gives each of the manager's null object arrays 8
        // slots.
        unlock.garageCarID = Enumerable.Range(0, Cars).Where(i => CarCostKm[i] > 0).ToArray();
        unlock.carCostKm = unlock.garageCarID.Select(i => CarCostKm[i]).ToArray();
        Sized(unlock, unlock.garageCarID.Length);

        // Three containers for the mission start zones, shared by the checkpoint and racer
        // managers.
        var checkpointStarters = new GameObject("AllCheckpointsStarters");
        var racerStarters = new GameObject("AllRacersStarters");
        var trapStarters = new GameObject("AllSpeedtrapStarters");

        var traps = New<SpeedTrapManager>();
        traps.speedTraps = new GameObject[3];
        // Trap i needs 80 + 40 * i: 80, 120 and 160. It pays 2000, 3000 and 5000.
        for (int i = 0; i < 3; i++)
        {
            var trap = Zone<SpeedTrap>("SpeedTrap" + i, trapStarters.transform);
            trap.SpeedTrapId = i;
            trap.speedRequired = 80 + 40 * i;
            trap.challengeReward = new[] { 2000, 3000, 5000 }[i];
            traps.speedTraps[i] = trap.gameObject;
        }

        var checkpoints = New<CheckPoints_Missions_Manager>();
        checkpoints.missionReward = new[] { 5000, 8000 };
        checkpoints.timeToCompleteMission = new[] { 60f, 90f };
        checkpoints.checkpointsMissionsStart = new GameObject[2];
        checkpoints.checkpointsMissions = new GameObject[2];
        checkpoints.waypointController = new GameObject[2];
        checkpoints.startPositionPlayer = new Transform[2];
        // Each mission object is switched off only after its finish zone and 6-waypoint route are
        // inside it, so they start inactive with it. The player starts at (100, 0, 200) or (200,
        // 0, 200).
        for (int i = 0; i < 2; i++)
        {
            checkpoints.checkpointsMissionsStart[i] = Zone<Checkpoints_Start>("CheckpointStart" + i, checkpointStarters.transform).gameObject;
            checkpoints.checkpointsMissionsStart[i].GetComponent<Checkpoints_Start>().checkpointMissionId = i;
            var mission = new GameObject("CheckpointMission" + i);
            Zone<Checkpoints_Finish>("CheckpointFinish" + i, mission.transform).checkpointMissionId = i;
            var route = New<WaypointController>("CheckpointRoute" + i, mission.transform);
            route.TotalWaypoints = 6;
            // MissionCountCollectables.waypointControllerScript is listed in Unfilled, so Fill
            // leaves it null here.
            route.gameObject.AddComponent<MissionCountCollectables>();
            mission.SetActive(false);
            checkpoints.checkpointsMissions[i] = mission;
            checkpoints.waypointController[i] = route.gameObject;
            checkpoints.startPositionPlayer[i] = Point("CheckpointStartPosition" + i, 100 + 100 * i, 0, 200);
        }
        checkpoints.allCheckpointsStarters = checkpointStarters;
        checkpoints.allRacersStarters = racerStarters;
        checkpoints.allSpeedtrapStarters = trapStarters;
        Off(checkpoints, "countdownPanel", "quitMission", "restartMission", "waypointArrow");
        New<CountdownTimer>();

        var racers = New<Racer_Missions_Manager>();
        racers.missionReward = new[] { 10000, 15000 };
        racers.racerMissionsStart = new GameObject[2];
        racers.racerMissions = new GameObject[2];
        racers.racerFinishLine = new GameObject[2];
        racers.waypointsContainer = new RCC_AIWaypointsContainer[2];
        racers.aiRacer = new RCC_CarControllerV3[2];
        racers.startPositionPlayer = new Transform[2];
        racers.startPositionAICar = new Transform[2];
        // Start zone i serves both mission i and AI racer i. The player starts at x = -200 and the
        // AI 5 units beside it, at z = 0 or 100.
        for (int i = 0; i < 2; i++)
        {
            var start = Zone<Racer_Start>("RacerStart" + i, racerStarters.transform);
            start.missionId = start.AIRacerID = i;
            racers.racerMissionsStart[i] = start.gameObject;
            var mission = new GameObject("RacerMission" + i);
            var finish = Zone<Racer_Finish>("RacerFinish" + i, mission.transform);
            finish.missionId = i;
            mission.SetActive(false);
            racers.racerMissions[i] = mission;
            racers.racerFinishLine[i] = finish.gameObject;
            racers.waypointsContainer[i] = New<RCC_AIWaypointsContainer>("RacerRoute" + i);
            // AI racers are built like player cars but carry an AI controller, are tagged "Racer"
            // and start inactive.
            racers.aiRacer[i] = Car("AIRacer" + i, null, typeof(RCC_AICarController), typeof(Collider));
            racers.aiRacer[i].tag = "Racer";
            racers.startPositionPlayer[i] = Point("RacerStartPosition" + i, -200, 0, 100 * i);
            racers.startPositionAICar[i] = Point("RacerAIStartPosition" + i, -195, 0, 100 * i);
        }
        racers.allCheckpointsStarters = checkpointStarters;
        racers.allRacersStarters = racerStarters;
        racers.allSpeedtrapStarters = trapStarters;
        // The cinematic camera gets a child pivot object.
        var cinematicCamera = New<RCC_CinematicCamera>("CinematicCamera");
        cinematicCamera.pivot = new GameObject("CinematicPivot");
        cinematicCamera.pivot.transform.SetParent(cinematicCamera.transform);
        racers.cinematicCameraFenvira = cinematicCamera.gameObject;
        Off(racers, "startCountdownPanel", "countdownPanel", "FinishMissionContainerFail");
        // The cut-scene needs both cameras: the driving camera and the cinematic one.
        var cinematic = New<CinematicBeforeRace>();
        cinematic.gameObject.AddComponent<Animator>();
        cinematic.rccCameraGameObject = rccCamera;
        cinematic.cinematicCamFenvira = cinematicCamera;

        var pickups = New<FenviraPickupManager>();
        // Five and three empty slots, which Fill turns into placeholder pickups.
        pickups.bigMoney = new GameObject[5];
        pickups.bigGold = new GameObject[3];
        pickups.bigMoneyPickupsReward = 1500;
        pickups.bigGoldPickupsReward = 10;
        Off(New<AchievementDisplayGamePlay>(), "AchievementPanel");

        // The floating text container is named as a placeholder would be. The text object inside
        // it moves towards (300, 200, 0), and the container starts hidden.
        var floating = New<FloatingTextManager>();
        var mover = New<MoveUITextOnScreen>("FloatingTextManager.container");
        floating.container = mover.gameObject;
        floating.moneyText = New<UnityEngine.UI.Text>("FloatingTextManager.moneyText", mover.transform);
        mover.TextToMove = floating.moneyText.gameObject;
        mover.endPositionGO = Point("FloatingTextEnd", 300, 200, 0).gameObject;
        mover.gameObject.SetActive(false);

        var fuel = New<FuelManager>();
        // Placeholders always carry a Canvas (see Make), so only the Canvas is switched off and
        // the object stays active.
        Set(fuel, "fuelCanvas").GetComponent<Canvas>().enabled = false;
        var adsGameplay = New<AdManagerGameplay>();
        // This field is not public, so it is set by reflection. If the field is renamed, GetField
        // gives null and the scene load throws.
        typeof(AdManagerGameplay).GetField("cashRewardForVideoAd", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(adsGameplay, 1000);
        var noVideo = New<VideoUnavailableUIWindow>();
        Set(noVideo, "noVideoAvailableCanvas").GetComponent<Canvas>().enabled = false;
        New<WastedCube>("WastedZone").gameObject.AddComponent<Collider>();
        New<ShowGirofarUI>();
        New<Windturbine>("WindTurbine").gameObject.AddComponent<Renderer>();
        New<LightPolesDown>("LightPole").gameObject.AddComponent<Rigidbody>();
        New<FenviraLoadLevel>();
    }

    /// <summary>
    /// A side scene with no camera: money, slow motion and car colours. The picker buttons and the
    /// colour loader share one array of 8 colours.
    /// </summary>
    static void Extras()
    {
        New<Money_System>();
        var slowDown = New<timeSlowDown>();
        slowDown.timeScale1 = 0.25f;
        slowDown.timeScale2 = 0.5f;
        Color[] colors = { Color.red, Color.green, new Color(0, 0, 1), Color.yellow, Color.white, new Color(0, 0, 0), new Color(1, 0.5f, 0), new Color(0.5f, 0, 0.5f) };
        New<ColorPickerButtons>().Colors = colors;
        // The loader sits under a car tagged "Player" and loads colours for car ID "0".
        var player = new GameObject("PlayerCar") { tag = "Player" };
        var loader = New<ColorLoader>("CarBody", player.transform);
        loader.Colors = colors;
        loader.CarID = "0";
    }

    /// <summary>
    /// The GameObject is created with the component already on it, and it is named after the type
    /// unless a name is given. A null parent leaves it at the root.
    /// </summary>
    static T New<T>(string name = null, Transform parent = null) where T : Component
    {
        var g = new GameObject(name ?? typeof(T).Name, typeof(T));
        g.transform.SetParent(parent);
        return g.GetComponent<T>();
    }

    // A trigger zone with the sound it plays.
    static T Zone<T>(string name, Transform parent) where T : Component
    {
        // Every mission and trap zone gets a collider plus a sound source.
        var zone = New<T>(name, parent);
        zone.gameObject.AddComponent<Collider>();
        zone.gameObject.AddComponent<AudioSource>();
        return zone;
    }

    static Camera MainCamera()
    {
        // The main camera is tagged and placed at (0, 1.5, -6), the same spot as the garage's
        // front view.
        var camera = New<Camera>("MainCamera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1.5f, -6);
        return camera;
    }

    static Transform Point(string name, float x, float y, float z)
    {
        // A bare marker transform at world coordinates, never parented.
        var t = new GameObject(name).transform;
        t.position = new Vector3(x, y, z);
        return t;
    }

    static RCC_CarControllerV3 Car(string name, Transform at, params Type[] parts)
    {
        // Every car gets a Rigidbody and the listed components. It is moved only when a point is
        // given, and it is always left inactive for a loader or spawner to switch on.
        var car = New<RCC_CarControllerV3>(name);
        car.gameObject.AddComponent<Rigidbody>();
        foreach (Type part in parts) car.gameObject.AddComponent(part);
        if (at != null) car.transform.position = at.position;
        car.gameObject.SetActive(false);
        return car;
    }

    // Every array of objects on the owner that is still empty gets this many slots, for Fill to fill.
    static void Sized(Component owner, int length)
    {
        // Looks only at public fields. Arrays that are already set keep their length, so an array
        // assigned before this call is never resized.
        foreach (FieldInfo f in owner.GetType().GetFields())
            if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && f.GetValue(owner) == null)
                f.SetValue(owner, Array.CreateInstance(f.FieldType.GetElementType(), length));
    }

    // The field's placeholder, made now rather than by Fill.
    static GameObject Set(Component owner, string field)
    {
        // Only public fields can be named. The placeholder's MonoBehaviours go into a list that is
        // thrown away, but Fill still finds them, because this object is created after the scene's
        // first index.
        FieldInfo f = owner.GetType().GetField(field);
        object value = Make(f.FieldType, owner.gameObject.name + "." + field, new List<MonoBehaviour>());
        f.SetValue(owner, value);
        // An object field gives the placeholder itself, and a component field gives its
        // GameObject.
        return (value as GameObject) ?? ((Component)value).gameObject;
    }

    // Placeholders that the editor would leave hidden.
    static void Off(Component owner, params string[] fields)
    {
        // Every named field is replaced by a fresh placeholder, even one that was already set, and
        // then hidden.
        foreach (string field in fields) Set(owner, field).SetActive(false);
    }

    // Fills every empty object field (public or [SerializeField]) of the scene's scripts, and empty array slots.
    static void Fill(int first)
    {
        // The list can grow while it is walked: Make adds new placeholder scripts, and the loop
        // re-reads Count, so their fields are filled too.
        List<MonoBehaviour> owners = Engine.Objects.Skip(first).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
        for (int i = 0; i < owners.Count; i++)
            foreach (FieldInfo f in owners[i].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Only public or [SerializeField] fields are filled, as the editor would show
                // them. Unfilled keys use the declaring type's name, so an inherited field is
                // matched under its base class.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || Unfilled.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
                string name = owners[i].gameObject.name + "." + f.Name;
                Type element = f.FieldType.GetElementType();
                // A set array of objects gets its null slots filled, named like "Owner.field[0]".
                // A null array is skipped, and so is a field holding anything other than objects.
                if (f.GetValue(owners[i]) is Array slots && typeof(Object).IsAssignableFrom(element))
                {
                    for (int j = 0; j < slots.Length; j++)
                        if ((Object)slots.GetValue(j) == null) slots.SetValue(Make(element, name + "[" + j + "]", owners), j);
                }
                else if (typeof(Object).IsAssignableFrom(f.FieldType) && (Object)f.GetValue(owners[i]) == null)
                    f.SetValue(owners[i], Make(f.FieldType, name, owners));
            }
    }

    // A placeholder object carries what the scripts look up on it: a Canvas and an AudioSource.
    static object Make(Type type, string name, List<MonoBehaviour> owners)
    {
        // Assets such as Material, Sprite or Texture2D are created bare with their parameterless
        // constructor and named, with no GameObject.
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // A field typed Canvas or AudioSource reuses the component already on the new object. For
        // example, a Text field becomes "Owner.field" carrying Canvas, AudioSource and Text.
        var g = new GameObject(name, typeof(Canvas), typeof(AudioSource));
        if (type == typeof(GameObject)) return g;
        Component c = g.GetComponent(type) ?? g.AddComponent(type);
        // New scripts are queued so that Fill fills their own fields as well.
        if (c is MonoBehaviour m) owners.Add(m);
        return c;
    }
}
