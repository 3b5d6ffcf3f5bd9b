using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with no saved progress and the example's two scenes
/// registered; an exception that the engine caught in a frame fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.PrefsFile = null;
        Host.Reset();
        TrainSpawnManager.currentSpawner = 0;
        TrainSpawnManager.currentPrefab = 0;
        UISpeedLeveler.autobotMode = false;
        Scenes.Register();
    }

    public virtual void Dispose()
    {
        Assert.Empty(Host.Errors);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// The Berlin level on route 0 with the train spawned at station A.
    /// </summary>
    protected static GameController Level()
    {
        Host.LoadLevel(1);
        Host.Frame();
        return GameController.Instance;
    }

    protected static UISlider Lever()
    {
        return Find<UISpeedLeveler>().GetComponent<UISlider>();
    }

    /// <summary>
    /// Runs frames until the player's train has passed z.
    /// </summary>
    protected static void DriveTo(float z)
    {
        for (int i = 0; i < 3000 && Train.player.transform.position.z < z; i++)
            Host.Frame();
    }

    /// <summary>
    /// Presses the doors button and waits until the doors have moved and the passengers walked.
    /// </summary>
    protected static void SwitchDoors()
    {
        Train.player.trainUserController.SwitchDoors();
        Host.Run(6);
    }
}
