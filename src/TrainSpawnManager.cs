using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts the level: the chosen spawner builds the chosen train with its cars.
/// </summary>
public class TrainSpawnManager : MonoBehaviour
{
    // Index into trainPrefabs and vagonPrefabs, chosen in the depot.
    public static int currentPrefab;
    // Index into spawners; -1 is the tutorial.
    public static int currentSpawner;

    public List<TrainSpawner> spawners;
    public TrainSpawner tutorialSpawner;
    public List<Train> trainPrefabs;
    public List<Train> vagonPrefabs;

    void Start()
    {
        TrainSpawner spawner = currentSpawner == -1 ? tutorialSpawner : spawners[currentSpawner];
        spawner.trainPrefab = trainPrefabs[currentPrefab];
        spawner.vagonPrefab = vagonPrefabs[currentPrefab];
        spawner.active = true;
        spawner.SpawnTrain();
    }
}
