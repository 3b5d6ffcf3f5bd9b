/*
 * Builds the menu (index 0) and the level (index 1) in code and registers both with the host, so
 * every load reruns its builder from scratch. BuildMenu sets the depot's three prices and images
 * per train and level, the menu panels with three garage and three route buttons, and the MG
 * button. BuildLevel wires the controller, HUD and warning objects, then one straight route with
 * two stations, a slow zone and one spawner reused for every route index. Trains, cars and
 * passengers stay inert prefabs until they are instantiated.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two scenes as the editor would hold them, built in code: the menu (level 0) and the
/// Berlin line (level 1). Art is blank; the tests build on the same scenes.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Engine.Load destroys the old scene's root objects before it calls these builders;
        // prefabs, being assets, are left alone.
        Host.RegisterLevel(0, "menu", BuildMenu);
        Host.RegisterLevel(1, "Berlin", BuildLevel);
    }

    /// <summary>
    /// The new object stays at the root unless a parent is given; SetParent with false keeps its
    /// identity local transform, so it sits right on the parent.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent)
            go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static GameObject Child(string name, Transform parent, Vector3 localPosition)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Disabled at once so it holds still until PlayForward or PlayReverse enables it; the UIWidget
    /// beside it is what TweenAlpha looks for.
    /// </summary>
    public static T Tween<T>(string name) where T : UITweener
    {
        var tween = Add<UIWidget>(name).gameObject.AddComponent<T>();
        tween.enabled = false;
        return tween;
    }

    static Texture2D[] Blank(int n)
    {
        var textures = new Texture2D[n];
        for (int i = 0; i < n; i++)
            textures[i] = new Texture2D(1, 1);
        return textures;
    }

    public static void BuildMenu()
    {
        var depo = Add<DepoController>("Depo");
        depo.textureMode = true;
        // Indexed by train or level: the first of each is free, train 1 costs 2000 and level 1
        // costs 800.
        depo.trainPrices = new[] { 0, 2000, 5000 };
        depo.levelPrices = new[] { 0, 800, 3000 };
        depo.trainTextures = Blank(3);
        depo.levelTextures = Blank(3);
        depo.trainTextureHolder = Add<UITexture>("TrainImage");
        depo.levelImageHolder = Add<UITexture>("LevelImage");

        Add<SoundPlayer>("SoundPlayer").click = new AudioClip();
        var music = Add<MenuMusic>("MenuMusic");
        music.musicMaxVolume = 0.8f;
        music.gameObject.AddComponent<AudioSource>().volume = 0.8f;

        var menu = Add<MainMenu>("MainMenu");
        menu.buyLabel = Add<UILabel>("BuyLabel");
        menu.buyButton = Add<UIWidget>("Buy");
        menu.playButton = Add<UIWidget>("Play");
        menu.garage = Add<UIWidget>("Garage");
        menu.map = Add<UIWidget>("Map");
        menu.startScreen = Add<UIWidget>("StartScreen");
        // Three slots each, as many as the prices above and as the level's spawner and prefab
        // lists.
        menu.garageButtons = new UIButton[3];
        menu.mapButtons = new UIButton[3];
        for (int i = 0; i < 3; i++)
        {
            menu.garageButtons[i] = Add<UIButton>("Train" + i, menu.garage.transform);
            menu.mapButtons[i] = Add<UIButton>("Route" + i, menu.map.transform);
        }
        Add<MGC>("MGC").MGButton = new GameObject("MGButton");
    }

    public static void BuildLevel()
    {
        var game = Add<GameController>("GameController");
        game.maxTickets = 3;
        game.passangersTransferedToWin = new[] { 3, 5, 8 };
        game.tutorialPassangersTransferedToWin = 2;
        // One car behind the locomotive; Program prints trains.Length - 1 as the car count.
        game.vagonCount = 1;
        game.passangersCountLabel = Add<UILabel>("PassangersLabel");
        game.moneyLabel = Add<UILabel>("MoneyLabel");
        game.moneyTweensLabel = Add<UILabel>("MoneyTweens");
        game.ButtonCamera = new GameObject("ButtonCamera");
        Add<NGameMenu>("NGameMenu");
        var doors = Add<DoorsController>("DoorsController");
        doors.leftDoors = new List<Doors>();
        doors.rightDoors = new List<Doors>();
        Add<UITweenHelper>("UITweenHelper").slidersTween = Tween<TweenPosition>("Sliders");
        var cameras = Add<CamerasTrain>("CamerasTrain");
        cameras.MainCam = new GameObject("MainCam");
        cameras.Cameras = new[] { new GameObject("Cam1"), new GameObject("Cam2") };
        Add<DoorsSound>("DoorsSound");
        var warnings = Add<WarningManager>("WarningManager");
        warnings.defaultLifeTime = 5;
        warnings.warningWindow = new GameObject("WarningWindow");
        warnings.warningLabel = Add<UILabel>("WarningLabel");
        warnings.help = new GameObject("Help");
        warnings.warning = new GameObject("Warning");

        // HUD
        var lever = Add<UISpeedLeveler>("SpeedLever");
        lever.maxSpeedLabel = Add<UILabel>("MaxSpeed");
        lever.recomendedSpeedLabel = Add<UILabel>("RecomendedSpeed");
        lever.recomendedSlider = Add<UISlider>("RecomendedSlider");
        Add<UISpeedometer>("Speedometer").label = Add<UILabel>("SpeedLabel");
        Add<UITickets>("Tickets").label = Add<UILabel>("TicketsLabel");
        var coins = Add<UICoinCounter>("CoinCounter");
        coins.gameObject.AddComponent<UIWidget>();
        coins.passangersCount = Add<UILabel>("CoinPassangers");
        coins.ticketsCount = Add<UILabel>("CoinTickets");
        coins.goldCount = Add<UILabel>("CoinGold");
        coins.speed = 0.2f;
        coins.minSpeed = 0.05f;
        var signs = Add<SignsVizualizer>("Signs");
        signs.fast = Add<UIWidget>("FastSign").gameObject;
        signs.slow = new GameObject("SlowSign");
        signs.stationPrepare = new GameObject("StationPrepare");
        signs.stationStop = new GameObject("StationStop");

        // The line: one straight route north, station A at 20 m, a slow zone, station B at 300 m.
        var route = Add<Route>("Route");
        route.routes = new Route.RoutesList();
        // Eleven points 40 m apart, from z 0 to 400, all made before GetPoints runs.
        for (int z = 0; z <= 400; z += 40)
            Child("p" + z, route.transform, new Vector3(0, 0, z));
        route.GetPoints();
        var passanger = PassangerPrefab();
        // The train starts at station A: the spawn point and initOnStation both sit at z 20, and
        // station B at z 300 lies further along the route.
        var stationA = BuildStation("Station A", 20, passanger);
        BuildStation("Station B", 300, passanger);
        var slowZone = Add<TrainSpeedArea>("Slow zone");
        // Centred at z 150 with a 10 m box, the trigger spans z 145 to 155 and y -1 to 3, wide
        // enough for the 3 m train body to pass through.
        slowZone.transform.position = new Vector3(0, 1, 150);
        var box = slowZone.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(4, 4, 10);
        slowZone.settings = new[] { new TrainSpeedArea.Settings { forward = true, speedLimit = TrainSpeedControlManager.SpeedLimit.slow } };

        var spawner = Add<TrainSpawner>("Spawner");
        spawner.spawnPoint = Child("SpawnPoint", route.transform, new Vector3(0, 0, 20)).transform;
        spawner.firstRoute = route;
        spawner.firstPoint = route.points[1];
        spawner.forward = true;
        spawner.initOnStation = stationA;
        spawner.nextSpawner = spawner;
        spawner.triggers = new List<TTrigger>();
        spawner.gObjectsToActivate = new List<GameObject>();
        spawner.gObjectsToDeactivate = new List<GameObject>();
        Add<TTriggerManager>("TTriggerManager");

        var spawnManager = Add<TrainSpawnManager>("TrainSpawnManager");
        // The same spawner fills indices 0 to 2, so every route chosen on the map starts this one
        // line; the prefab lists repeat in the same way for the three trains.
        spawnManager.spawners = new List<TrainSpawner> { spawner, spawner, spawner };
        spawnManager.tutorialSpawner = spawner;
        // Made afresh on each load of this level; as assets they never run and are never found,
        // and only their Instantiate copies do.
        var train = TrainPrefab("Train", true);
        var car = TrainPrefab("Car", false);
        spawnManager.trainPrefabs = new List<Train> { train, train, train };
        spawnManager.vagonPrefabs = new List<Train> { car, car, car };

        // The value is read while the level is built: the tutorial and its depot button are added
        // only at -1.
        if (TrainSpawnManager.currentSpawner == -1)
        {
            var tutorial = Add<Tutorial>("Tutorial");
            tutorial.speedLeverUIAnimation = new GameObject("LeverHintUI");
            tutorial.speedLeverGOAnimation = new GameObject("LeverHint");
            Add<UITutorialDepoButton>("DepoButton");
        }
    }

    /// <summary>
    /// A platform on the right of the track (+x) with a spawner area, a spawn point, an exit by
    /// the doors and a camera.
    /// </summary>
    static Station BuildStation(string name, float z, PassangerController passanger)
    {
        var station = Add<Station>(name);
        station.transform.position = new Vector3(0, 0, z);
        // Read as a centre, the box spans x -4 to 10 and from 20 m before to 20 m after the
        // station, room for the 10 m train at the platform.
        station.colliderPosition = new Vector3(3, 1, 0);
        station.colliderSize = new Vector3(14, 4, 40);
        station.rightDoors = true;
        station.passangerPrefabs = new[] { passanger };
        station.passangersPerSpawner = 3;
        var spawner = Add<PassangerSpawner>("Spawner", station.transform);
        // The spawner's 3 × 2 × 10 trigger is raised 1 m so its bottom meets the ground, 7 m right
        // of the track, where the spawn point also sits.
        spawner.transform.localPosition = new Vector3(7, 0, 0);
        var area = spawner.gameObject.AddComponent<BoxCollider>();
        area.isTrigger = true;
        area.center = new Vector3(0, 1, 0);
        area.size = new Vector3(3, 2, 10);
        spawner.col = area;
        station.spawner = new[] { spawner };
        station.spawnPoints = new[] { Child("SpawnPoint", station.transform, new Vector3(7, 0, 0)).transform };
        // The exit at x 4 lies between the right doors at x 1.5 and the spawn area at x 7.
        Add<ExitNode>("Exit", station.transform).transform.localPosition = new Vector3(4, 0, 0);
        station.stationCamera = Add<Camera>("StationCamera", station.transform);
        station.stationCamera.gameObject.SetActive(false);
        return station;
    }

    static PassangerController PassangerPrefab()
    {
        var go = Host.Prefab("Passanger");
        var box = go.AddComponent<BoxCollider>();
        // Centred 0.9 m up, the 1.8 m box stands on the ground; it is the collider that
        // TrainPassangersHolder's trigger sees on a boarding passenger.
        box.center = new Vector3(0, 0.9f, 0);
        box.size = new Vector3(0.5f, 1.8f, 0.5f);
        go.AddComponent<AICharacterControl>();
        return go.AddComponent<PassangerController>();
    }

    /// <summary>
    /// A locomotive (player) or a car: 10 m long, doors on both sides, a passenger holder with a
    /// boarding point by each door, and the coupling 12 m behind.
    /// </summary>
    static Train TrainPrefab(string name, bool player)
    {
        var go = Host.Prefab(name);
        var t = go.transform;
        var box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1.5f, 0);
        box.size = new Vector3(3, 3, 10);
        var train = go.AddComponent<Train>();
        train.isPlayer = player;
        train.vagonCapacity = 20;
        // If the next car is centred on this link, its front at -7 leaves 2 m to this body's back
        // at -5.
        train.vagonLink = Child("Link", t, new Vector3(0, 0, -12)).transform;
        train.leftDoors = new[] { Door(t, -1) };
        train.rightDoors = new[] { Door(t, 1) };
        go.AddComponent<RouteFollower>();
        go.AddComponent<TrainController>();
        var holderObject = Child("Holder", t, Vector3.zero);
        var holderBox = holderObject.AddComponent<BoxCollider>();
        holderBox.center = new Vector3(0, 1, 0);
        holderBox.size = new Vector3(3, 2, 10);
        // The targets sit 1.2 m either side of centre, just inside the doors at 1.5 m; GetTarget
        // picks the nearer one.
        holderObject.AddComponent<TrainPassangersHolder>().targets = new[]
        {
            Child("LeftTarget", holderObject.transform, new Vector3(-1.2f, 0, 0)).transform,
            Child("RightTarget", holderObject.transform, new Vector3(1.2f, 0, 0)).transform,
        };
        // Cars stop here with TrainVagon, so they get no lights, controls or cab.
        if (!player)
        {
            go.AddComponent<TrainVagon>();
            return train;
        }
        var lights = Child("Lights", t, Vector3.zero);
        lights.AddComponent<TrainLights>().lights = new[] { Child("Headlight", lights.transform, new Vector3(0, 1, 5)) };
        var controls = go.AddComponent<TrainUserControls>();
        var cab = Child("Cab", t, new Vector3(0, 2, 4));
        controls.camInside = cab.AddComponent<Camera>();
        controls.camAnim = cab.AddComponent<Animator>();
        controls.richagAnim = controls.camAnim;
        controls.camKabina = Child("Kabina", t, Vector3.zero);
        controls.trainMesh = Child("Mesh", t, Vector3.zero);
        controls.trainMesh.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            // Writes into the ActionCamPos array the component already holds; each tween is
            // disabled so none plays until it is started.
            controls.ActionCamPos[i] = cab.AddComponent<TweenPosition>();
            controls.ActionCamPos[i].enabled = false;
        }
        return train;
    }

    static Doors Door(Transform train, int side)
    {
        // Side -1 gives LeftDoors at x -1.5 and side 1 gives RightDoors at x 1.5; the leaves sit
        // 0.6 m forward and back, the length of axis.
        var doors = Child(side < 0 ? "LeftDoors" : "RightDoors", train, new Vector3(1.5f * side, 1, 0)).AddComponent<Doors>();
        doors.axis = new Vector3(0, 0, 0.6f);
        doors.left = Child("Leaf1", doors.transform, new Vector3(0, 0, -0.6f)).transform;
        doors.right = Child("Leaf2", doors.transform, new Vector3(0, 0, 0.6f)).transform;
        return doors;
    }
}
