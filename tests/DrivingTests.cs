/*
 * Drives the player's train through its lever and the simulated clock, then checks what follows.
 * The checks cover cars and speed displays tracking the locomotive, route changes, tickets in a
 * slow zone, doors at stations with their sound, cameras and buttons, passengers boarding and
 * leaving, and a follower at a dead end. Each test builds its level with Level() or places objects
 * by hand. It then alternates Lever() settings with Host.Run and asserts on the resulting state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
    /// <summary>
    /// Creates a bare object at ground height to serve as a route point; only its position matters
    /// to the routes built here.
    /// </summary>
    static Transform Point(float x, float z)
    {
        var t = new GameObject("p").transform;
        t.position = new Vector3(x, 0, z);
        return t;
    }

    /// <summary>
    /// Shared by two tests: runs at lever 0.6 up to z 245, then releases the lever and gives ten
    /// more units of Host.Run time, so the train stands at Station B before the callers assert.
    /// </summary>
    static void DriveToStationB()
    {
        Lever().value = 0.6f;
        DriveTo(245);
        Lever().value = 0;
        Host.Run(10);
    }

    [Fact]
    public void LevelStartSpawnsTrainWithCarsAtFirstStation()
    {
        // The fresh level holds two trains: the player's locomotive first, then a car whose
        // TrainVagon targets it.
        var game = Level();
        Assert.Equal(2, game.trains.Length);
        Assert.Same(Train.player, game.trains[0]);
        Assert.Equal("Station A", Train.player.currentStation.name);
        Assert.Same(game.trains[0], game.trains[1].GetComponent<TrainVagon>().target);
        Assert.Equal(2, DoorsController.Instance.leftDoors.Count);
        Assert.True(game.trains[0].canMove);
    }

    [Fact]
    public void LeverDrivesTrainOntoNextRouteWithCarsAndSpeedometersFollowing()
    {
        var game = Level();
        var route = Train.player.trainController.follower.currentRoute;
        var next = Scenes.Add<Route>("Next");
        next.routes = new Route.RoutesList();
        // The new route lies at x 10, so a player x above 9 later proves the train has switched
        // onto it.
        next.points = new List<Transform> { Point(10, 100), Point(10, 300) };
        // Keeping only the first three points shortens the current route, so ten seconds at lever
        // 0.6 are enough to run off its end onto the linked route.
        route.points.RemoveRange(3, route.points.Count - 3);
        route.routes.items = new[] { new Route.RoutesDefenition { route = next } };
        var cab = Scenes.Add<TextMesh>("CabMeter");
        cab.gameObject.AddComponent<Speedometer>();
        var bar = Scenes.Add<UITrainSpeedSlider>("SpeedBar");
        bar.controlSlider = Lever();
        bar.slider = Scenes.Add<UISlider>("Bar");
        bar.texture = Scenes.Add<UITexture>("BarTexture");

        Lever().value = 0.6f;
        Host.Run(10);

        // Lever 0.6 is expected to settle at speed 15. Both speed labels then read 54, which is 15
        // times 3.6, and the speed bar mirrors the lever value.
        Assert.Equal(15f, Train.player.trainController.speed, 3);
        Assert.Same(next, Train.player.trainController.follower.currentRoute);
        Assert.True(Train.player.transform.position.x > 9);
        Assert.Equal(Train.player.trainController.speed, game.trains[1].trainController.speed);
        Assert.Same(next, game.trains[1].trainController.follower.currentRoute);
        Assert.Equal("54", Find<UISpeedometer>().label.text);
        Assert.Equal("54", cab.text);
        Assert.Equal(0.6f, bar.slider.value, 3);
    }

    [Fact]
    public void SlowZoneTicketsEachOverspeedAndMaxTicketsLoses()
    {
        var game = Level();
        Lever().value = 0.6f;
        // The first overspeed in the slow zone gives ticket 1 of 3, and play continues.
        DriveTo(160);
        Host.Run(2);
        Assert.True(Find<SignsVizualizer>().slow.activeSelf);
        Assert.Equal("1/3", Find<UITickets>().label.text);
        Assert.Equal(NGameMenu.NGameMenuState.Play, NGameMenu.Instance.State);
        // Each pass slows to 0.2 for three seconds and then speeds back up, earning one more
        // ticket. So 1 + 2 = 3 reaches the limit, the game is lost and the train can no longer
        // move.
        for (int i = 0; i < 2; i++)
        {
            Lever().value = 0.2f;
            Host.Run(3);
            Lever().value = 0.6f;
            Host.Run(2);
        }
        Assert.Equal(3, game.tickets);
        Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
        Assert.False(Train.player.canMove);
    }

    [Fact]
    public void DoorsButtonAtStationSwitchesDoorsSoundAndCameraAndMovingClosesThem()
    {
        Level();
        var controls = Train.player.trainUserController;
        var stationA = Train.player.currentStation;
        var sound = DoorsSound.Instance;
        sound.open = new AudioClip();
        sound.close = new AudioClip();
        var camButton = Scenes.Add<UICameraButton>("CamButton").gameObject.AddComponent<UIWidget>();
        var fade = Scenes.Add<UIFade>("Fade").gameObject.AddComponent<UIWidget>();
        var doorsButton = Scenes.Add<UIDoorsButton>("DoorsButton").gameObject.AddComponent<TweenPosition>();

        // The first switch at a station opens the doors, plays the open clip and swaps the cab
        // camera for the station camera; the second switch reverses all three.
        SwitchDoors();
        Assert.True(DoorsController.Instance.isOpenDoors());
        Assert.Same(sound.open, sound.GetComponent<AudioSource>().clip);
        Assert.True(stationA.stationCamera.gameObject.activeSelf);
        Assert.False(controls.camInside.gameObject.activeSelf);
        Assert.Equal(1f, camButton.alpha);
        Assert.True(fade.alpha < 0.1f);
        SwitchDoors();
        Assert.False(DoorsController.Instance.isOpenDoors());
        Assert.Same(sound.close, sound.GetComponent<AudioSource>().clip);
        Assert.False(stationA.stationCamera.gameObject.activeSelf);
        Assert.True(controls.camInside.gameObject.activeSelf);

        // The doors are opened again and the train moves off. They are expected to close and the
        // station to be left, with the camera button hidden, the fade raised and the doors button
        // tween at 1 until Station B brings it back to 0.
        SwitchDoors();
        Lever().value = 0.6f;
        Host.Run(6);
        Assert.True(DoorsController.Instance.isClosedDoors());
        Assert.Null(Train.player.currentStation);
        Assert.Equal(0f, camButton.alpha);
        Assert.True(fade.alpha > 0.5f);
        Assert.Equal(1f, doorsButton.tweenFactor);
        DriveToStationB();
        Assert.Equal("Station B", Train.player.currentStation.name);
        Assert.Equal(0f, doorsButton.tweenFactor);
    }

    [Fact]
    public void PassangersWanderBoardOpenDoorsAndGoBackWhenDoorsCloseMidway()
    {
        var game = Level();
        var station = Train.player.currentStation;
        // Passengers are expected to wander before any doors open, so the first one's position
        // changes within three seconds.
        var start = station.passangers[0].transform.position;
        Host.Run(3);
        Assert.NotEqual(start, station.passangers[0].transform.position);

        // The doors stay open for four seconds, enough for one or two of the three passengers.
        // Those still outside after closing are expected to be idle outside again and no longer
        // allowed to go to the train.
        Train.player.trainUserController.SwitchDoors();
        Host.Run(4);
        Train.player.trainUserController.SwitchDoors();
        Host.Run(3);
        Assert.InRange(game.passangersCountTotal, 1, 2);
        Assert.Equal(3 - game.passangersCountTotal, station.passangers.Count);
        foreach (var p in station.passangers)
        {
            Assert.Equal(PassangerController.PState.idleOutside, p.state);
            Assert.False(p.canGoToTrain);
        }
    }

    [Fact]
    public void RidersLeaveThroughOpenSideExitsAtNextStationAndWin()
    {
        var game = Level();
        // Opening and closing at Station A lets all three passengers board before the drive.
        SwitchDoors();
        SwitchDoors();
        DriveToStationB();
        var station = Train.player.currentStation;
        var leftExit = Scenes.Add<ExitNode>("LeftExit");
        leftExit.left = true;
        leftExit.transform.position = new Vector3(0, 0, 300);
        // Riders are gathered from both the locomotive and the car before the doors open, so the
        // later check covers every one that boarded.
        var riders = new List<PassangerController>(game.trains[0].holder.passangers);
        riders.AddRange(game.trains[1].holder.passangers);
        // Opening at Station B unloads all three riders, which meets the win count. Each rider's
        // exit point is expected to be the first ExitNode found under the station.
        SwitchDoors();
        Assert.Equal(3, game.passangersTransfered);
        Assert.Equal("3/3", game.passangersCountLabel.text);
        Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
        foreach (var p in riders)
            Assert.Same(station.GetComponentInChildren<ExitNode>().transform, p.exitPoint);
    }

    [Fact]
    public void DoorsCountOpenWhenEitherSideIsFullyOpenAndClosedWhenBothAreShut()
    {
        Level();
        var doors = DoorsController.Instance;
        // Passing true is expected to open the left side only, so the doors count as open but
        // neither closed nor open on the right.
        doors.SwtichAllDoors(true);
        Host.Run(3);
        Assert.True(doors.isLeftDoorsOpen() && doors.isOpenDoors());
        Assert.False(doors.isRightDoorsOpen() || doors.isClosedDoors());
        // Each side toggles by its own state, so the right side opens beside the open left one.
        doors.SwtichAllDoors(false);
        Host.Run(3);
        Assert.True(doors.isRightDoorsOpen());
        // With no argument both sides toggle: two open sides close, and the next call opens both
        // again.
        doors.SwtichAllDoors();
        Host.Run(3);
        Assert.False(doors.isOpenDoors());
        doors.SwtichAllDoors();
        Host.Run(3);
        Assert.True(doors.isLeftDoorsOpen() && doors.isRightDoorsOpen());

        // The lists are replaced so door states can be set directly. With no right doors, one left
        // door at 0.5 already counts as open. Adding a right door at 0.9 leaves the doors neither
        // open nor closed, and both at 0.1 count as closed.
        Doors left = doors.leftDoors[0], right = doors.rightDoors[0];
        doors.leftDoors = new List<Doors> { left };
        doors.rightDoors = new List<Doors>();
        left.state = 0.5f;
        Assert.True(doors.isOpenDoors());
        doors.rightDoors.Add(right);
        right.state = 0.9f;
        Assert.False(doors.isOpenDoors() || doors.isClosedDoors());
        left.state = right.state = 0.1f;
        Assert.True(doors.isClosedDoors());
    }

    [Fact]
    public void FollowerStaysAtEndOfTrackWithNoNextRoute()
    {
        // A two-point route 20 long with an empty RoutesList has no continuation. At speed 10 for
        // four seconds the follower would cover 40, so it must stop at the last point.
        var route = Scenes.Add<Route>("Route");
        route.routes = new Route.RoutesList();
        route.points = new List<Transform> { Point(0, 0), Point(0, 20) };
        var controller = Scenes.Add<TrainController>("Train");
        controller.isEventTrain = true;
        controller.speed = 10;
        var follower = controller.gameObject.AddComponent<RouteFollower>();
        follower.currentRoute = route;
        follower.currentPoint = route.points[0];
        follower.forward = true;
        Host.Run(4);
        Assert.Equal(new Vector3(0, 0, 20), follower.transform.position);
        Assert.Same(route.points[1], follower.currentPoint);
    }
}
