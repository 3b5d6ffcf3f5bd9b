/*
 * Exercises level events and game-state rules on a built level. These include triggers armed by
 * criteria, an oncoming event train with its signals and path-clear trigger, a turn zone limiting
 * passenger mood, winning and losing, coin and money tallies, and pausing by button, focus or app
 * pause. Trig arms a trigger box wired to a callback, and Touch moves it onto a spot for one frame
 * and back, so each call is a full enter and exit. OncomingTrain wires an EventTrain to such
 * triggers before the player drives into them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelEventTests : GameTest
{
    /// <summary>
    /// Callback target that counts its Hit calls; Touch reads this count.
    /// </summary>
    public class Counter : MonoBehaviour { public int n; public void Hit() { n++; } }

    /// <summary>
    /// Places an armed trigger box of type T at the given spot. Its enter event calls method on
    /// target, or on a new Counter on the trigger itself when no target is given. Touch needs that
    /// Counter, so it is used only on triggers made without a target.
    /// </summary>
    static T Trig<T>(Vector3 at, MonoBehaviour target = null, string method = "Hit") where T : TTrigger
    {
        var t = Scenes.Add<T>("Trigger");
        t.transform.position = at;
        t.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        t.activated = true;
        t.onTriggerEnter.Add(new EventDelegate(target ?? t.gameObject.AddComponent<Counter>(), method));
        return t;
    }

    // Moves the trigger onto a spot for a frame and back; gives how often it has fired.
    static int Touch(TTrigger t, Vector3 at)
    {
        var home = t.transform.position;
        t.transform.position = at;
        // The frame at the spot gives the enter and the frame back home gives the exit, so
        // repeated calls each start from outside.
        Host.Frame();
        t.transform.position = home;
        Host.Frame();
        return t.GetComponent<Counter>().n;
    }

    // Signals, a train coming from z 200, a trigger at startZ for the player, a path-clear one at clearAt.
    static EventTrain OncomingTrain(float startZ, Vector3 clearAt)
    {
        var signals = new GameObject("Semaphore");
        // The object stays inactive while Semaphore and its Go and Stop arrays are set up, so the
        // component starts with both arrays filled once the object is activated.
        signals.SetActive(false);
        var semaphore = signals.AddComponent<Semaphore>();
        semaphore.Go = new[] { new GameObject("Go") };
        semaphore.Stop = new[] { new GameObject("Stop") };
        signals.SetActive(true);

        var prefab = Host.Prefab("EventTrain");
        var box = prefab.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0, 1.5f, 0);
        box.size = new Vector3(3, 3, 10);
        prefab.AddComponent<Train>();
        prefab.AddComponent<TrainController>().isEventTrain = true;
        prefab.AddComponent<RouteFollower>();

        var route = Find<Route>();
        var ev = Scenes.Add<EventTrain>("Event");
        // The event train starts from the spawner at z 200, running backwards from route point 4
        // at speed 15.
        ev.settings = new EventTrain.Settings { route = route, currentPoint = route.points[4], forward = false };
        ev.trainSpawner = new GameObject("EventSpawn").transform;
        ev.trainSpawner.position = new Vector3(0, 0, 200);
        ev.speed = 15;
        ev.prefab = prefab;
        ev.minimap = new GameObject("Minimap");
        // The player-only trigger at startZ calls Activate. The path-clear trigger calls
        // PathCleared, starts disarmed and is listed in ev.triggers.
        Trig<TTrigger>(new Vector3(0, 1, startZ), ev, "Activate").isCriteriaPlayer = true;
        ev.enemyTrainTrigger = Trig<TTrigger>(clearAt, ev, "PathCleared");
        ev.enemyTrainTrigger.activated = false;
        ev.triggers = new[] { ev.enemyTrainTrigger };
        return ev;
    }

    static Train EventTrainInScene()
    {
        // Returns the first Train whose controller is an event train, or null when none is left in
        // the scene.
        return System.Array.Find(Object.FindObjectsOfType<Train>(), t => t.trainController.isEventTrain);
    }

    [Fact]
    public void WinningTalliesCoinsIntoMoneyOnceAndCoinLabelsFlash()
    {
        var game = Level();
        var coins = Scenes.Add<UILabel>("Coins");
        coins.gameObject.AddComponent<UICoins>();
        coins.gameObject.AddComponent<UICoinsLabelColorer>();
        // The tween starts disabled, so a tweenFactor above 0 later shows that the money drop
        // re-enabled it.
        var drop = game.moneyTweensLabel.gameObject.AddComponent<TweenAlpha>();
        drop.enabled = false;
        Host.Frame();
        // Three transferred passengers with one ticket is a win, and the coin label turns green.
        // After three seconds the gold count, Stats.Money and the money label all read 10.
        game.passangersTransfered = 3;
        game.tickets = 1;
        Host.Frame();
        Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
        Assert.Equal(Color.green, coins.color);
        Host.Run(3);
        Assert.Equal("10", Find<UICoinCounter>().goldCount.text);
        Assert.Equal(10, Stats.Money);
        Assert.Equal("10", game.moneyLabel.text);

        // Money falling from 10 to 4 shows the difference, -6, in red and starts the tween on the
        // next frame.
        Stats.Money = 4;
        Host.Frame();
        Assert.Equal("-6", game.moneyTweensLabel.text);
        Assert.Equal(Color.red, coins.color);
        Host.Frame();
        Assert.True(drop.tweenFactor > 0);
    }

    [Fact]
    public void PauseButtonAndLostFocusStopTheGameAndShowThePausePanel()
    {
        Level();
        var menu = NGameMenu.Instance;
        Scenes.Add<ForcePause>("ForcePause");
        var shower = Scenes.Add<NGameMenuStateShower>("PauseShower");
        shower.showOnlyOn = NGameMenu.NGameMenuState.Pause;
        var panel = new GameObject("PausePanel");
        shower.objects = new[] { panel };
        // Two seconds at lever 0.5 get the train moving before the pause.
        Lever().value = 0.5f;
        Host.Run(2);

        // While paused the train keeps its z for a second and the Pause-only shower shows its
        // panel; a second click resumes movement and hides it.
        menu.OnPauseButton_Click();
        float z = Train.player.transform.position.z;
        Host.Run(1);
        Assert.Equal(z, Train.player.transform.position.z);
        Assert.True(panel.activeSelf);

        menu.OnPauseButton_Click();
        Host.Run(1);
        Assert.True(Train.player.transform.position.z > z);
        Assert.False(panel.activeSelf);

        // With ForcePause present, losing focus sets Time.timeScale to 0. Leaving for the depot
        // and reloading must still leave the new level running, shown by the train passing z 20
        // within three seconds.
        Host.ApplicationFocus(false);
        Assert.Equal(0, Time.timeScale);

        GameController.Instance.GoToDepo();
        Host.Frame();
        Level();
        Lever().value = 0.5f;
        Host.Run(3);
        Assert.True(Train.player.transform.position.z > 20);
    }

    [Fact]
    public void OncomingTrainEventStopsSignalsAndTouchingItLoses()
    {
        Level();
        // The path-clear trigger sits at x 50, off the track, so the path is never cleared.
        // Reaching z 26 fires the z 30 trigger, which turns the signals to stop and shows the
        // minimap.
        var ev = OncomingTrain(30, new Vector3(50, 0, 0));
        Lever().value = 0.5f;
        DriveTo(26);
        Lever().value = 0;
        Assert.True(Semaphore.Instance.Stop[0].activeSelf);
        Assert.False(Semaphore.Instance.Go[0].activeSelf);
        Assert.True(ev.minimap.activeSelf);

        // Within fifteen seconds the event train is expected to reach the stopped player below z
        // 100, which loses the game.
        Host.Run(15);
        Assert.True(EventTrainInScene().transform.position.z < 100);
        Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
    }

    [Fact]
    public void ClearingThePathRemovesTheOncomingTrain()
    {
        Level();
        // Here one frame is enough for the z 20 activation trigger to fire. The path-clear trigger
        // lies at z 120, between the spawn at z 200 and the player.
        var ev = OncomingTrain(20, new Vector3(0, 1, 120));
        Host.Frame();
        Assert.NotNull(EventTrainInScene());
        Assert.True(TrainSpeedControlManager.Instance.isRecomendating);

        // Once the path is cleared the event train is gone, the signals show go, the minimap
        // hides, speed recommendations stop and play goes on.
        Host.Run(10);
        Assert.Null(EventTrainInScene());
        Assert.True(Semaphore.Instance.Go[0].activeSelf);
        Assert.False(Semaphore.Instance.Stop[0].activeSelf);
        Assert.False(ev.minimap.activeSelf);
        Assert.False(TrainSpeedControlManager.Instance.isRecomendating);
        Assert.Equal(NGameMenu.NGameMenuState.Play, NGameMenu.Instance.State);
    }

    [Fact]
    public void TurnZoneLimitsMoodWhileInsideAndMoodCalmsAfterDelay()
    {
        // Level 1 is re-registered so its train prefab also carries TrainPassangerMood before the
        // level is built.
        Host.RegisterLevel(1, "Berlin", () =>
        {
            Scenes.BuildLevel();
            Find<TrainSpawnManager>().trainPrefabs[0].gameObject.AddComponent<TrainPassangerMood>();
        });
        Level();
        var mood = Train.player.mood;
        var zone = new GameObject("Turn");
        // The trigger box is 10 deep around z 60, so it spans z 55 to 65. z 60 is inside it, and z
        // 75 is outside, where the limit returns to 110.
        zone.transform.position = new Vector3(0, 1, 60);
        var box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(4, 4, 10);
        zone.AddComponent<TrainPassangerMoodSpeedLimiter>().speedLimit = 40;
        // Mood set to Left is expected to hold for four seconds and to be back to Normal 1.1
        // seconds later.
        mood.currentPassangersMood = TrainPassangerMood.PassangerMood.Left;
        Host.Run(4);
        Assert.Equal(TrainPassangerMood.PassangerMood.Left, mood.currentPassangersMood);
        Host.Run(1.1f);
        Assert.Equal(TrainPassangerMood.PassangerMood.Normal, mood.currentPassangersMood);

        Lever().value = 0.5f;
        DriveTo(60);
        Assert.True(mood.isTurn);
        Assert.Equal(40, mood.speedLimit);
        DriveTo(75);
        Assert.False(mood.isTurn);
        Assert.Equal(110, mood.speedLimit);
    }

    [Fact]
    public void LossComesBeforeWinAndNeitherFiresOutsidePlay()
    {
        var game = Level();
        var menu = NGameMenu.Instance;
        // While paused, a full ticket count and all three passengers change nothing. After
        // resuming, the loss is taken rather than the win.
        menu.OnPauseButton_Click();
        game.tickets = game.maxTickets;
        game.passangersTransfered = 3;
        Host.Frame();
        Assert.Equal(NGameMenu.NGameMenuState.Pause, menu.State);

        menu.OnPauseButton_Click();
        Host.Frame();
        Assert.Equal(NGameMenu.NGameMenuState.Loss, menu.State);
        Assert.True(Tutorial.isFirstTime);
    }

    [Fact]
    public void AppPauseOpensThePauseStateOnlyWhilePlaying()
    {
        Level();
        var menu = NGameMenu.Instance;
        Scenes.Add<ForcePause>("ForcePause");
        // With ForcePause present, two pause signals and one resume still leave the menu in Pause.
        Host.ApplicationPause(true);
        Host.ApplicationPause(true);
        Host.ApplicationPause(false);
        Assert.Equal(NGameMenu.NGameMenuState.Pause, menu.State);

        // After resuming and winning, a focus loss no longer changes the Win state.
        menu.OnPauseButton_Click();
        menu.OnWon();
        Host.ApplicationFocus(false);
        Assert.Equal(NGameMenu.NGameMenuState.Win, menu.State);
    }

    [Fact]
    public void TriggerFiresOnceAndOnlyForItsCriteria()
    {
        var game = Level();
        // Points one unit above the locomotive and the car, which Touch moves triggers onto.
        Vector3 loco = Train.player.transform.position + Vector3.up;
        Vector3 car = game.trains[1].transform.position + Vector3.up;
        var owner = new GameObject("Owner").transform;
        // A box collider under owner, placed at x 20, gives the criteria checks something to hit
        // that is neither train.
        Scenes.Add<BoxCollider>("Box", owner);
        owner.position = new Vector3(20, 0, 0);

        // A player-only trigger ignores the car and the box and fires once on the locomotive. It
        // is then disarmed, so a second touch adds nothing.
        var player = Trig<TTrigger>(new Vector3(0, 100, 0));
        player.isCriteriaPlayer = true;
        Assert.Equal(0, Touch(player, car));
        Assert.Equal(0, Touch(player, owner.position));
        Assert.Equal(1, Touch(player, loco));
        Assert.Equal(1, Touch(player, loco));
        Assert.False(player.activated);

        // With owner as criteria, the locomotive is ignored and the box under owner fires the
        // trigger.
        var criteria = Trig<TTrigger>(new Vector3(0, 110, 0));
        criteria.criteria = owner;
        Assert.Equal(0, Touch(criteria, loco));
        Assert.Equal(1, Touch(criteria, owner.position));

        var any = Trig<TTrigger>(new Vector3(0, 120, 0));
        any.autoDestroy = true;
        Assert.Equal(1, Touch(any, owner.position));
        // autoDestroy removes the trigger after it fires; Unity's == on a destroyed object
        // compares equal to null.
        Assert.True(any == null);
    }

    [Fact]
    public void ThirdStageTriggerFiresOnlyWhileItsSpawnerIsActive()
    {
        Level();
        Vector3 loco = Train.player.transform.position + Vector3.up;
        var spawner = Find<TrainSpawner>();
        var t = Trig<TTrigger3st>(new Vector3(0, 100, 0));
        // The trigger does not fire without a criteria spawner, and it does not fire while the
        // spawner is inactive.
        Assert.Equal(0, Touch(t, loco));
        t.criteria = spawner;
        spawner.active = false;
        Assert.Equal(0, Touch(t, loco));
        spawner.active = true;
        t.activated = true; // leaving is not gated: the exit above disarmed it
        Assert.Equal(1, Touch(t, loco));
    }

    [Fact]
    public void EnablingAnEmptyOrNullTriggerListChangesNothing()
    {
        var on = Trig<TTrigger>(Vector3.zero);
        var off = Trig<TTrigger>(Vector3.up * 10);
        off.activated = false;
        var manager = Scenes.Add<TTriggerManager>("TTriggerManager");
        // An empty list and null both leave each trigger's armed state as it was. A list arms its
        // members and disarms the other one, on.
        manager.EnableTriggersOnly(new List<TTrigger>());
        manager.EnableTriggersOnly(null);
        Assert.True(on.activated);
        Assert.False(off.activated);

        manager.EnableTriggersOnly(new List<TTrigger> { off });
        Assert.False(on.activated);
        Assert.True(off.activated);
    }

    [Fact]
    public void TicketsOutweighingPassangersShowNoGoldAndTakeNoMoney()
    {
        Stats.Money = 100;
        var game = Level();
        // Two passengers against a full ticket count give a gold count of 0 and leave the preset
        // 100 money untouched.
        game.passangersTransfered = 2;
        game.tickets = game.maxTickets;
        Host.Run(3);
        Assert.Equal("0", Find<UICoinCounter>().goldCount.text);
        Assert.Equal(100, Stats.Money);
    }
}
