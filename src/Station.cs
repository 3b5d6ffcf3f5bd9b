using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A platform: spawns its waiting passengers and, through its trigger box, tells the player's train
/// which station it stands at.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Station : MonoBehaviour
{
    public Vector3 colliderPosition;
    public Vector3 colliderSize;
    public PassangerSpawner[] spawner;
    public PassangerController[] passangerPrefabs;
    public int passangersPerSpawner;
    public Transform[] spawnPoints;
    public List<PassangerController> passangers = new List<PassangerController>();
    // Platform sides, as TrainUserControls opens the doors.
    public bool leftDoors;
    public bool rightDoors;
    public Camera stationCamera;

    // Colliders of the player's train inside the box, so the train leaves only when the last one does.
    int trainColliders;

    void Start()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = colliderPosition;
        box.size = colliderSize;

        foreach (var s in spawner)
        {
            s.passangerPrefabs = passangerPrefabs;
            passangers.AddRange(s.SpawnPassangers(passangersPerSpawner, this));
        }
        // The train may have been placed here before this Start ran.
        if (Train.player && Train.player.currentStation == this)
        {
            LetPassangersGo();
        }
    }

    public void OnStationEnter(Train train)
    {
        train.currentStation = this;
        GameController.Instance.MarkAllHoldersToRelease();
        LetPassangersGo();
    }

    void LetPassangersGo()
    {
        foreach (var p in passangers)
        {
            p.canGoToTrain = true;
        }
    }

    /// <summary>
    /// True while a waiting passenger may still board; one that gave up when the doors closed may not.
    /// </summary>
    public bool HasAnyPassangersToGoToTrain()
    {
        foreach (var p in passangers)
        {
            if (p.canGoToTrain)
            {
                return true;
            }
        }
        return false;
    }

    void OnTriggerEnter(Collider col)
    {
        Train train = col.GetComponentInParent<Train>();
        if (!train || train != Train.player)
        {
            return;
        }
        trainColliders++;
        // The spawner may already have entered the train here.
        if (train.currentStation != this)
        {
            OnStationEnter(train);
        }
    }

    void OnTriggerExit(Collider col)
    {
        Train train = col.GetComponentInParent<Train>();
        if (!train || train != Train.player)
        {
            return;
        }
        trainColliders--;
        if (trainColliders <= 0 && train.currentStation == this)
        {
            trainColliders = 0;
            train.currentStation = null;
        }
    }
}
