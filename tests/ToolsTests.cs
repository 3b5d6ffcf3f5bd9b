/*
 * Drives whole game scenes through the test host to check the helper components around the train,
 * the cameras and the UI. Each test starts from a scene loaded by the shared `Scenes` helpers,
 * adds components with `Add`, advances time with `Host.Frame` or `Host.Run`, and then asserts on
 * component fields or on static state such as `UserSettings`, `Stats`, `Tutorial.isFirstTime` and
 * `Application.isEditor`. Many checks only hold after a frame or a run, so the order of set-up,
 * stepping and asserting matters.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class ToolsTests : GameTest
{
    /// <summary>
    /// Creates a bare transform named "p". Parenting with `worldPositionStays` false before setting
    /// `localPosition` makes `at` relative to the parent. With a null parent the transform stays at
    /// the scene root, so `at` is a world position.
    /// </summary>
    static Transform Point(Vector3 at, Transform parent = null)
    {
        var t = new GameObject("p").transform;
        t.SetParent(parent, false);
        t.localPosition = at;
        return t;
    }

    /// <summary>
    /// The two runs are cumulative: the idle clip is expected after 5.2 s, and the door clip after
    /// 15.4 s in total. By then the menu music from level 0 has faded below 0.1, and one frame of
    /// `MusicPlayerFix` sets it back to its `vol`.
    /// </summary>
    [Fact]
    public void DriverPromptsFollowTheSituationAndMenuMusicFadesInLevel()
    {
        Host.LoadLevel(0);
        Host.Frame();
        var music = MenuMusic.Instance.GetComponent<AudioSource>();
        Level();
        var sound = Add<SoundManager>("Sound");
        sound.startIdle = new AudioClip();
        sound.openDoors = new AudioClip();
        Host.Run(5.2f);
        var source = sound.GetComponent<AudioSource>();
        Assert.Same(sound.startIdle, source.clip);
        Host.Run(10.2f);
        Assert.Same(sound.openDoors, source.clip);
        Assert.True(music.volume < 0.1f);
        Add<MusicPlayerFix>("Fix").vol = 0.3f;
        Host.Frame();
        Assert.Equal(0.3f, music.volume, 2);

        // The clip is assigned before the lever moves. Driving to 60 and coasting for 12 s with
        // the lever at zero leaves the train between stations, where the speed-up clip is
        // expected.
        sound.speedUp = new AudioClip();
        Lever().value = 0.5f;
        DriveTo(60);
        Lever().value = 0;
        Host.Run(12);
        Assert.Null(Train.player.currentStation);
        Assert.Same(sound.speedUp, source.clip);
    }

    /// <summary>
    /// The `OnValueChange` delegate is added by hand, so a slider change reaches `SoundMusicBar`.
    /// The test expects 0.5 to land in `UserSettings.MusicVolume` and in both the ambient and click
    /// sources.
    /// </summary>
    [Fact]
    public void VolumeBarSetsBothVolumesAndSoundSwitchSilencesClips()
    {
        Host.LoadLevel(0);
        var bar = Add<UISlider>("Bar");
        bar.foregroundWidget = bar.gameObject.AddComponent<UIWidget>();
        bar.onChange.Add(new EventDelegate(bar.gameObject.AddComponent<SoundMusicBar>(), "OnValueChange"));
        var button = Add<UISoundButton>("SoundButton");
        button.on = Add<UIWidget>("On");
        button.off = Add<UIWidget>("Off");
        Host.Frame();
        bar.value = 0.5f;
        Assert.Equal(0.5f, UserSettings.MusicVolume);
        var ambient = Add<AudioSource>("Ambient");
        // `AudioSourceCustil` only affects the ambient source after the next frame, which is why a
        // frame runs before the volume is read.
        ambient.gameObject.AddComponent<AudioSourceCustil>();
        Host.Frame();
        Assert.Equal(0.5f, ambient.volume);
        SoundPlayer.Instance.PlayClick();
        var click = SoundPlayer.Instance.GetComponent<AudioSource>();
        Assert.True(click.isPlaying);
        Assert.Equal(0.5f, click.volume);

        // Once the sound is switched off, `PlayOpen` on the door sound is expected to leave its
        // source silent.
        button.SwitchSound();
        Assert.False(UserSettings.SoundEnabled);
        DoorsSound.Instance.PlayOpen();
        Assert.False(DoorsSound.Instance.GetComponent<AudioSource>().isPlaying);
    }

    /// <summary>
    /// The assertions below show a tutorial running in this level, with the hint text in English.
    /// </summary>
    [Fact]
    public void TutorialShowsLocalizedHintAndLeverHintsUntilTrainMovesThenEndsIntoLevel1()
    {
        // The spawner index is set before `Level()` loads, because the tutorial checks below
        // depend on it being in place.
        TrainSpawnManager.currentSpawner = -1;
        Level();
        Assert.Equal("Move the speed lever up to start the train", WarningManager.Instance.warningLabel.text);
        var tutorial = Find<Tutorial>();
        Host.Run(1);
        Assert.True(tutorial.speedLeverUIAnimation.activeSelf);
        Lever().value = 0.5f;
        Host.Run(1);
        Assert.False(tutorial.speedLeverGOAnimation.activeSelf);

        tutorial.EndTutorial();
        Host.Frame();
        Assert.False(Tutorial.isFirstTime);
        // A destroyed Unity object compares as false, so this asserts that `EndTutorial` destroyed
        // the component. It also cleared the first-time flag and moved to level 1.
        Assert.False(tutorial);
        Assert.Equal(1, Application.loadedLevel);
    }

    /// <summary>
    /// A key with no translation falls back to showing the key text itself.
    /// </summary>
    [Fact]
    public void UnknownLocalizationKeyShowsTheKey()
    {
        Level();
        WarningManager.Instance.ShowWarning("no_such_key");
        Assert.Equal("no_such_key", WarningManager.Instance.warningLabel.text);
    }

    /// <summary>
    /// After `ActivateCameras`, the main camera is inactive and camera 1 is the active one.
    /// `ChangeCam` then moves to camera 0.
    /// </summary>
    [Fact]
    public void CabCamerasCycleAndSwitchOffAndSwayAboveSpeed4()
    {
        var game = Level();
        var cams = CamerasTrain.Instance;
        game.ActivateCameras();
        Assert.False(cams.MainCam.activeSelf);
        Assert.True(cams.Cameras[1].activeSelf);
        cams.ChangeCam();
        Assert.True(cams.Cameras[0].activeSelf);
        cams.OffCameras();
        game.OffButton();
        Assert.True(cams.MainCamEnable());
        Assert.False(game.ButtonCamera.activeSelf);
        game.OnButton();
        Assert.True(game.ButtonCamera.activeSelf);

        // Per the test name, the first action-cam sway turns on above speed 4. It is enabled with
        // a target height of 0.02 after 3 s at half lever, and disabled again after 1.5 s with the
        // lever at zero.
        var sway = Train.player.trainUserController.ActionCamPos[0];
        Lever().value = 0.5f;
        Host.Run(3);
        Assert.True(sway.enabled);
        Assert.Equal(0.02f, sway.to.y, 3);
        Lever().value = 0;
        Host.Run(1.5f);
        Assert.False(sway.enabled);
    }

    /// <summary>
    /// With `sense` equal to the screen height and `mRect` covering the whole screen, a drag of
    /// (30, -20) pixels is expected to turn the base to 30° and tilt the pivot to 25°.
    /// </summary>
    [Fact]
    public void OrbitCameraDragsInPlayerAndEditor()
    {
        var orbit = Add<TCamera>("Orbit");
        orbit.tBase = orbit.transform;
        orbit.pivot = Point(Vector3.zero, orbit.transform);
        orbit.sense = Screen.height;
        orbit.mRect = new Rect(0, 0, 1, 1);
        // Each drag first releases the button for a frame and then presses at (100, 100) for a
        // frame, so the press starts a new drag. The move is applied on a third frame.
        void Drag(float x, float y)
        {
            Host.Mouse(0, false);
            Host.Frame();
            Input.mousePosition = new Vector3(100, 100, 0);
            Host.Mouse(0, true);
            Host.Frame();
            Input.mousePosition = new Vector3(100 + x, 100 + y, 0);
            Host.Frame();
        }
        Drag(30, -20);
        Assert.Equal(30, orbit.tBase.eulerAngles.y, 2);
        Assert.Equal(25, orbit.pivot.localRotation.eulerAngles.x, 2);
        // The same drag in the editor adds another 30° to the base, to 60° in total, so dragging
        // works in both player and editor modes.
        Application.isEditor = true;
        Drag(30, -20);
        Assert.Equal(60, orbit.tBase.eulerAngles.y, 2);
    }

    /// <summary>
    /// A trigger with `enter` true is expected to switch off the first train light and set
    /// `onStreet`.
    /// </summary>
    [Fact]
    public void StreetTriggersSwitchTrainLightsAndSkyboxSwitchesDayNight()
    {
        Level();
        var light = TrainLights.Instance.lights[0];
        var street = Add<LightTrigger>("Street");
        street.transform.position = new Vector3(0, 1, 20);
        street.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        street.enter = true;
        Host.Frame();
        Assert.False(light.activeSelf);
        Assert.True(TrainLights.onStreet);
        // The trigger is moved to z = 900 and back, so the train leaves it and enters it again.
        // That second entry runs the `enter = false` case, which turns the light back on.
        street.enter = false;
        street.transform.position = new Vector3(0, 1, 900);
        Host.Frame();
        street.transform.position = new Vector3(0, 1, 20);
        Host.Frame();
        Assert.True(light.activeSelf);
        Assert.False(TrainLights.onStreet);

        var sky = Add<SkyBoxSetter>("Sky");
        sky.day = new Material();
        sky.night = new Material();
        sky.BeginNight();
        Assert.Same(sky.night, RenderSettings.skybox);
        sky.BeginDay();
        Assert.Same(sky.day, RenderSettings.skybox);
    }

    /// <summary>
    /// Every helper is added before a single frame runs, and the `Run` calls then advance all of
    /// them together for 0.5 s.
    /// </summary>
    [Fact]
    public void VisualHelpersAnimatePulseChooseLookPlaceHideAndDrawGizmos()
    {
        var frames = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
        var trick = Add<UITexture>("Trick");
        var anim = trick.gameObject.AddComponent<AnimateTrick>();
        anim.texture.AddRange(frames);
        anim.timer = 0.02f;
        var player = Add<UITexture>("Player");
        var animator = player.gameObject.AddComponent<UITextureAnimator>();
        animator.textures = frames;
        animator.delay = 0.1f;
        animator.speed = 10;
        var stop = Add<StationStopPointVizualizer>("Stop");
        stop.mat = new Material { color = Color.red };
        stop.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        var mats = new[] { new Material(), new Material() };
        var chooser = Add<MeshRenderer>("Chooser");
        chooser.gameObject.AddComponent<RandomMaterialChooser>().mats = mats;
        var look = Add<LookAtEr>("Look");
        look.target = Point(new Vector3(10, 0, 0));
        var black = Add<BlackScreenController>("Black");
        black.texture = Add<UITexture>("Fade");
        black.alpha = 0.3f;
        var map = Add<Minimap>("Minimap");
        map.cam = Add<Camera>("MapCam");
        map.position = new Vector2(0.1f, 0.1f);
        map.size = 0.2f;
        var zone = Add<Kostil>("Zone");
        zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        zone.doorbutton = Add<UIWidget>("Button");
        Host.Frame();
        animator.Play();
        // After 0.06 s `AnimateTrick` already shows the first frame, while the animator with a 0.1
        // s delay still shows nothing. After 0.5 s in total the animator has reached the last
        // frame.
        Host.Run(0.06f);
        Assert.Same(frames[0], trick.mainTexture);
        Assert.Null(player.mainTexture);
        Host.Run(0.44f);
        Assert.Same(frames[2], player.mainTexture);
        Assert.Equal(0.52f, stop.mat.color.a, 3);
        Assert.Contains(chooser.material, mats);
        Assert.Equal(1, look.transform.forward.x, 3);
        Assert.Equal(0.3f, black.texture.alpha);
        Assert.Equal(864, map.cam.pixelRect.y, 2);
        Assert.False(map.cam.gameObject.activeSelf);

        // The collider tagged "Govno" is placed at the origin, inside `zone`'s trigger, and the
        // door button is expected to be hidden. Moving it to x = 50 takes it out of the trigger
        // and shows the button again.
        var govno = Add<BoxCollider>("Govno");
        govno.tag = "Govno";
        Host.Frame();
        Assert.False(zone.doorbutton.gameObject.activeSelf);
        govno.transform.position = new Vector3(50, 0, 0);
        Host.Frame();
        Assert.True(zone.doorbutton.gameObject.activeSelf);

        // The gizmo pass is expected to record exactly three draws, one of them a blue wire sphere
        // of radius 1 at the origin.
        Add<CustomGizmo>("Gizmo");
        var route = Add<Route>("Route");
        route.points = new System.Collections.Generic.List<Transform> { route.transform, look.target, map.transform };
        Host.DrawGizmos();
        Assert.Equal(3, Host.Drawn.Count);
        Assert.Contains("WireSphere " + Color.blue + " " + Vector3.zero + " 1", Host.Drawn);
    }

    [Fact]
    public void RouteToolsBuildSortSmoothAndFindRoutes()
    {
        var route = Add<Route>("Route");
        // The children are created out of order at z = 0, 30, 20, 40, 10, with the z = 20 point
        // shifted to x = 5.
        foreach (var p in new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 30), new Vector3(5, 0, 20), new Vector3(0, 0, 40), new Vector3(0, 0, 10) })
            Point(p, route.transform);
        route.GetPoints();
        // After sorting by distance along the route, index 2 holds the z = 20 point, and it is
        // expected to be named "2".
        route.SortPoints();
        Assert.Equal("2", route.points[2].name);
        Assert.Equal(20, route.points[2].position.z);

        // Smoothing five points gives nine, one between each of the four pairs. The end stays at
        // (0, 0, 40), and the x = 5 point bends the first inserted point off the axis.
        route.SmoothRoute();
        Assert.Equal(9, route.points.Count);
        Assert.Equal(new Vector3(0, 0, 40), route.points[8].position);
        Assert.NotEqual(0, route.points[1].position.x);

        var far = Add<Route>("Far");
        far.transform.position = new Vector3(100, 0, 0);
        // A route list returns the route for a direction it lists and null for a direction it does
        // not list.
        route.routes = new Route.RoutesList { items = new[] { new Route.RoutesDefenition { direction = RouteDirection.forward, route = far } } };
        Assert.Same(far, route.routes.GetRoute(RouteDirection.forward));
        Assert.Null(route.routes.GetRoute(RouteDirection.backward));
        Assert.Same(far, Route.GetNearestRoute(new Vector3(90, 0, 0)));
        Assert.Same(route, Route.GetNearestRoute(new Vector3(10, 0, 0)));
        // Once the level is loaded, the nearest route to (10, 0, 0) is expected to be the level's
        // own route.
        Level();
        Assert.Same(Find<Route>(), Route.GetNearestRoute(new Vector3(10, 0, 0)));

        // Points only 0.25 apart still sort correctly: 0, 0.75, 0.5, 0.25 becomes 0, 0.25, 0.5,
        // 0.75.
        var dense = Add<Route>("Dense");
        foreach (var z in new[] { 0f, 0.75f, 0.5f, 0.25f })
            Point(new Vector3(0, 0, z), dense.transform);
        dense.GetPoints();
        dense.SortPoints();
        Assert.Equal(0.25f, dense.points[1].position.z);
    }

    [Fact]
    public void StarsAtBoundariesOfTenAndFive()
    {
        var progress = Add<LevelProgress>("Progress");
        progress.AddPassanger();
        // Bad points build up across calls. With one passenger the totals 0, 10, 11, 20, 21 are
        // expected to give 3, 3, 2, 2, 1 stars, so 10 and 20 are the last totals at each level.
        int Stars(float more)
        {
            progress.AddBadPoints(more);
            return progress.CalculateStars();
        }
        Assert.Equal(3, Stars(0));
        Assert.Equal(3, Stars(10));
        Assert.Equal(2, Stars(1));
        Assert.Equal(2, Stars(9));
        Assert.Equal(1, Stars(1));
    }

    [Fact]
    public void CheatKeysActOnlyInEditor()
    {
        Level();
        Add<Cheat>("Cheat");
        Host.Frame();
        // Each of the four keys is pressed and released, and then 0.1 s runs so the cheat can
        // respond.
        void Keys()
        {
            foreach (var k in new[] { KeyCode.S, KeyCode.T, KeyCode.R, KeyCode.L })
            {
                Host.Press(k);
                Host.Release(k);
            }
            Host.Run(0.1f);
        }
        Keys();
        Assert.False(UISpeedLeveler.autobotMode);
        Assert.Equal(0, Stats.Money);
        Assert.Equal(0, DoorsController.Instance.GetMaximumDoorState());

        // In the editor the same keys turn on autobot mode, clear the tutorial flag, set money to
        // 99999 and open the doors.
        Application.isEditor = true;
        Keys();
        Assert.True(UISpeedLeveler.autobotMode);
        Assert.False(Tutorial.isFirstTime);
        Assert.Equal(99999, Stats.Money);
        Assert.True(DoorsController.Instance.GetMaximumDoorState() > 0);
        // Holding W is expected to force speed 100 for that frame, and releasing it leaves speed
        // 20.
        Host.Press(KeyCode.W);
        Host.Frame();
        Assert.Equal(100, Train.player.trainController.speed);
        Host.Release(KeyCode.W);
        Host.Frame();
        Assert.Equal(20, Train.player.trainController.speed);
    }

    [Fact]
    public void BuildParamsAreReleaseAndUnlockGrantsMoneyOnceAtStart()
    {
        Assert.False(AMConfigsParser.AMBuildParamsInside.unlock);
        Assert.Equal("release", AMConfigsParser.AMBuildParamsInside.build_type);
        Level();
        // The static unlock flag is turned on only while `Cheat` starts, then turned off again so
        // later tests see the release default. The money grant is checked after that reset.
        AMConfigsParser.AMBuildParamsInside.unlock = true;
        Add<Cheat>("Cheat");
        Host.Run(0.1f);
        AMConfigsParser.AMBuildParamsInside.unlock = false;
        Assert.Equal(99999, Stats.Money);
    }
}
