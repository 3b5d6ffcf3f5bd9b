/*
 * Walks the menu scenes: the main menu's screens, buying trains and levels with saved progress,
 * and the depot screen built by hand as level 1. It also covers the train select screen unlocked
 * by money and the menu cameras that cycle and launch the game. Helpers build each screen and
 * usually run one Host.Frame so the components start. The tests then press buttons and check
 * active objects, labels, Stats and the loaded level.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static MainMenu Menu()
    {
        // One frame runs after loading level 0 before MainMenu.Instance is read.
        Host.LoadLevel(0);
        Host.Frame();
        return MainMenu.Instance;
    }

    // The depot screen as level 1 between the menu (0) and Berlin (2).
    static DepoInterface Depot()
    {
        // Level 1 is built inactive, so DepoController and DepoInterface start with prices,
        // textures and widgets already assigned. The three trains cost 0, 2000 and 5000, and the
        // three levels 0, 800 and 3000.
        Host.RegisterLevel(1, "depo", () =>
        {
            var go = new GameObject("Depo");
            go.SetActive(false);
            var depo = go.AddComponent<DepoController>();
            depo.textureMode = true;
            depo.trainPrices = new[] { 0, 2000, 5000 };
            depo.levelPrices = new[] { 0, 800, 3000 };
            depo.trainTextures = depo.levelTextures = new Texture2D[3];
            depo.trainTextureHolder = depo.levelImageHolder = Scenes.Add<UITexture>("Image");
            var ui = go.AddComponent<DepoInterface>();
            // buyButton is this label's object, so the tests read the shown price through
            // GetComponent<UILabel>.
            var buy = Scenes.Add<LocalizedUILabel>("Buy", go.transform);
            buy.key = "buy";
            ui.buyButton = buy.gameObject;
            ui.playButton = new GameObject("Play");
            ui.money = Scenes.Add<UILabel>("Money").gameObject;
            ui.levelChooserWidget = new GameObject("Levels");
            go.SetActive(true);
        });
        Host.RegisterLevel(2, "Berlin", Scenes.BuildLevel);
        Host.LoadLevel(1);
        Host.Frame();
        return Find<DepoInterface>();
    }

    static SelectController Select(int money)
    {
        // Money is set before the frame in which the screen starts. With needScores at 1000, 1200
        // unlocks the second train and 500 does not.
        Stats.Money = money;
        var select = Scenes.Add<SelectController>("Select");
        select.Scores = Scenes.Add<UILabel>("Scores");
        select.needUnlock = Scenes.Add<UILabel>("Need");
        select.Lock = Scenes.Tween<TweenAlpha>("Lock");
        select.Lock.from = 0;
        select.PlayGameButton = Scenes.Add<UISprite>("Play");
        select.MainCam = Scenes.Tween<TweenTransform>("Cam");
        select.LookTrain_1 = select.transform;
        select.LookTrain_2 = new GameObject("Look2").transform;
        select.LookTrain_2.position = new Vector3(10, 2, 0);
        select.needScores = 1000;
        Host.Frame();
        return select;
    }

    static CamerasMenu Cameras()
    {
        var menu = Scenes.Add<CamerasMenu>("Cameras");
        menu.Cameras = new[] { new GameObject("Cam0"), new GameObject("Cam1") };
        // Camera 1 starts off and the play button disabled, and the black-screen fade takes half a
        // second.
        menu.Cameras[1].SetActive(false);
        menu.BlackScreen = Scenes.Tween<TweenAlpha>("Black");
        menu.BlackScreen.from = 0;
        menu.BlackScreen.duration = 0.5f;
        menu.PlayGame = Scenes.Add<UISprite>("PlayGame");
        menu.PlayGame.enabled = false;
        Host.Frame();
        return menu;
    }

    [Fact]
    public void MainMenuStepsThroughScreensAndPlaysLevelOneFromMap()
    {
        Tutorial.isFirstTime = false;
        var menu = Menu();
        // The first Play opens the garage and hides the MG button, and a second Play moves on with
        // it still hidden. Back returns to Garage mode, and a second Back shows the button again.
        var mg = Find<MGC>().MGButton;
        menu.PlayButton();
        Host.Frame();
        Assert.True(menu.garage.gameObject.activeSelf);
        Assert.False(mg.activeSelf);
        menu.PlayButton();
        Host.Frame();
        Assert.False(mg.activeSelf);
        menu.BackButton();
        Assert.Equal(MainMenu.MenuMode.Garage, menu.mode);
        menu.BackButton();
        Host.Frame();
        Assert.True(mg.activeSelf);
        // Three Plays from the start go through to level 1 with spawner 0.
        menu.PlayButton();
        menu.PlayButton();
        menu.PlayButton();
        Host.Frame();
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, TrainSpawnManager.currentSpawner);
    }

    [Fact]
    public void FirstRunPlayGoesStraightToTutorial()
    {
        // Without Tutorial.isFirstTime cleared, Play is expected to go to the tutorial with
        // spawner -1.
        Menu().PlayButton();
        Host.Frame();
        Assert.Equal(-1, TrainSpawnManager.currentSpawner);
        Assert.NotNull(Find<Tutorial>());
    }

    [Fact]
    public void BoughtTrainAndMoneyAreKeptAcrossRunsAndTooLittleMoneyBuysNothing()
    {
        // Prefs go to a temporary file so that Host.Reset can show what survives a restart; the
        // file is deleted at the end.
        var file = Path.GetTempFileName();
        Host.PrefsFile = file;
        Stats.Money = 2500;
        Tutorial.isFirstTime = false;
        var menu = Menu();
        menu.PlayButton();
        menu.ChooseTrain1();
        Assert.Equal("2000", menu.buyLabel.text);
        // Buying train 1 at 2000 leaves 500, which cannot pay for level 1 at 800. After the reset,
        // the 500, the owned train and the still-locked level are all read back.
        menu.BuyButton();
        Assert.True(menu.playButton.gameObject.activeSelf);
        Assert.Equal(1, TrainSpawnManager.currentPrefab);
        menu.PlayButton();
        menu.ChooseLevel1();
        menu.BuyButton();
        Assert.Equal("800", menu.buyLabel.text);
        Host.Reset();
        Assert.Equal(500, Stats.Money);
        Assert.True(Stats.IsTrainAvailable(1));
        Assert.False(Stats.IsLevelAvailable(1));
        File.Delete(file);
    }

    [Fact]
    public void DepotScreenBuysTrainThenPlaysChosenRouteOrGoesBack()
    {
        Stats.Money = 2500;
        var depot = Depot();
        // Right moves to train 1, priced 2000; buying it leaves 500 and shows the play button.
        depot.OnRightButtonClick();
        Host.Frame();
        Assert.Equal("2000", depot.buyButton.GetComponent<UILabel>().text);
        depot.OnBuyButtonClick();
        Host.Frame();
        Assert.True(depot.playButton.activeSelf);
        Assert.Equal("500", depot.money.GetComponent<UILabel>().text);
        // Play opens the level chooser, and Left wraps to level 2, which is locked and shows buy.
        // Back closes the chooser and returns to the owned train.
        depot.OnPlayButtonClick();
        Assert.True(depot.levelChooserWidget.activeSelf);
        depot.OnLeftButtonClick();
        Assert.True(depot.buyButton.activeSelf);
        depot.OnBackButtonClick();
        Assert.False(depot.levelChooserWidget.activeSelf);
        Assert.True(depot.playButton.activeSelf);
        Assert.False(depot.buyButton.activeSelf);
        // Two Play clicks open the chooser and start the chosen route, loading Berlin. Back at
        // level 1, Back leads to the menu scene.
        depot.OnPlayButtonClick();
        depot.OnPlayButtonClick();
        Host.Frame();
        Assert.Equal("Berlin", Application.loadedLevelName);
        Host.LoadLevel(1);
        Host.Frame();
        Find<DepoInterface>().OnBackButtonClick();
        Host.Frame();
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void SelectScreenShowsMoneyUnlocksSecondTrainByScoreAndGoesBackToMenu()
    {
        // 1200 exceeds needScores, so the second train is chosen without charge. After just over a
        // second the camera reaches LookTrain_2, currentTrain is 1 and money stays 1200.
        var select = Select(1200);
        Assert.Equal("1200", select.Scores.text);
        select.ChangeTrain();
        Host.Run(1.1f);
        Assert.Equal(select.LookTrain_2.position, select.MainCam.transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("currentTrain"));
        Assert.Equal(1200, Stats.Money);
        select.ChangeTrain();
        Host.Run(1.1f);
        Assert.Equal(select.LookTrain_1.position, select.MainCam.transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("currentTrain"));
        select.OnMainScreen();
        Host.Frame();
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void SecondTrainStaysLockedWithoutScoreAndLockFadesBack()
    {
        // 500 is below 1000, so the second train stays locked: play is disabled, the lock is fully
        // shown and currentTrain stays 0. Changing back re-enables play and fades the lock out.
        var select = Select(500);
        var lockWidget = select.Lock.GetComponent<UIWidget>();
        select.ChangeTrain();
        Host.Run(1.1f);
        Assert.False(select.PlayGameButton.enabled);
        Assert.Equal(1f, lockWidget.alpha);
        Assert.Equal(0, PlayerPrefs.GetInt("currentTrain"));
        select.ChangeTrain();
        Host.Run(1.1f);
        Assert.True(select.PlayGameButton.enabled);
        Assert.Equal(0f, lockWidget.alpha);
    }

    [Fact]
    public void MenuCamerasFadeThenSwitchEveryEightSecondsAndFirstLaunchGoesToBerlin()
    {
        var menu = Cameras();
        var cams = menu.Cameras;
        // At 7.6 seconds the black screen is mid-fade while camera 0 still shows. Half a second
        // later camera 1 takes over, and eight seconds on camera 0 is back.
        Host.Run(7.6f);
        Assert.InRange(menu.BlackScreen.GetComponent<UIWidget>().alpha, 0.05f, 0.9f);
        Assert.True(cams[0].activeSelf);
        Host.Run(0.5f);
        Assert.True(cams[1].activeSelf);
        Host.Run(8);
        Assert.True(cams[0].activeSelf);
        Assert.True(menu.PlayGame.enabled);
        // On this first launch LaunchGame loads Berlin.
        menu.LaunchGame();
        Host.Frame();
        Assert.Equal("Berlin", Application.loadedLevelName);
    }

    [Fact]
    public void LaterLaunchGoesToSelectTrain()
    {
        // Level 2 is registered as selectTrain. With a camera menu already set up once before, the
        // launch loads level 2 instead of Berlin.
        Host.RegisterLevel(2, "selectTrain", () => { });
        Cameras();
        Cameras().LaunchGame();
        Host.Frame();
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void TutorialDepotButtonOpensMenuInGarage()
    {
        Tutorial.isFirstTime = false;
        // With spawner -1 the level contains the tutorial depot button, and clicking it is
        // expected to load level 0 with the garage open.
        TrainSpawnManager.currentSpawner = -1;
        Level();
        Find<UITutorialDepoButton>().Click();
        Host.Run(0.1f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(MainMenu.Instance.garage.gameObject.activeSelf);
    }

    [Fact]
    public void DepotPreviewIsStillCopyWithPartsOffOrTexture()
    {
        var menu = Menu();
        var depo = menu.depo;
        // In texture mode, choosing train 1 shows trainTextures[1] in the holder.
        menu.ChooseTrain1();
        Assert.Same(depo.trainTextures[1], depo.trainTextureHolder.mainTexture);
        var prefab = Host.Prefab("Train");
        var train = prefab.AddComponent<Train>();
        prefab.AddComponent<RouteFollower>();
        prefab.AddComponent<TrainController>();
        prefab.AddComponent<TrainUserControls>();
        Scenes.Add<TrainPassangersHolder>("Holder", prefab.transform);
        Scenes.Add<Camera>("Cab", prefab.transform);
        Scenes.Add<TrainLights>("Lights", prefab.transform);
        // Both list entries use the same prefab. With textureMode off, choosing train 0 and then
        // train 1 builds a preview copy at the depot position.
        depo.trainPrefabs = new System.Collections.Generic.List<Train> { train, train };
        depo.textureMode = false;
        depo.transform.position = new Vector3(5, 0, 0);
        menu.ChooseTrain0();
        menu.ChooseTrain1();
        Host.Run(1);
        var copy = depo.currentTrain;
        Assert.Equal(new Vector3(5, 0, 0), copy.transform.position);
        // The copy is expected to be still, with its controller disabled and its cab camera and
        // lights off. It should also be the only Train in the scene, so the earlier preview is
        // gone.
        Assert.False(copy.GetComponent<TrainController>().enabled);
        Assert.False(copy.GetComponentInChildren<Camera>(true).gameObject.activeSelf);
        Assert.False(copy.GetComponentInChildren<TrainLights>(true).gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<Train>());
    }

    [Fact]
    public void MenuRefusesBuyWithExactMoneyButDepotScreenAccepts()
    {
        Stats.Money = 2000;
        Tutorial.isFirstTime = false;
        var menu = Menu();
        menu.PlayButton();
        menu.ChooseTrain1();
        // The menu refuses to buy with money exactly equal to the 2000 price, while the depot
        // screen's buy accepts it and leaves 0.
        menu.BuyButton();
        Assert.False(Stats.IsTrainAvailable(1));
        Assert.Equal(2000, Stats.Money);
        var depot = Depot();
        depot.OnRightButtonClick();
        depot.OnBuyButtonClick();
        Assert.True(Stats.IsTrainAvailable(1));
        Assert.Equal(0, Stats.Money);
    }

    [Fact]
    public void DepotWrapsAroundBothWays()
    {
        var depot = Depot();
        var depo = depot.GetComponent<DepoController>();
        // Left from the first of three entries wraps to index 2, and Right from 2 wraps back to 0.
        // This holds for trains and, after Play, for levels.
        depot.OnLeftButtonClick();
        Assert.Equal(2, depo.currentTrainNum);
        depot.OnRightButtonClick();
        Assert.Equal(0, depo.currentTrainNum);
        depot.OnPlayButtonClick();
        depot.OnLeftButtonClick();
        Assert.Equal(2, depo.currentLevelNum);
        depot.OnRightButtonClick();
        Assert.Equal(0, depo.currentLevelNum);
    }
}
