/*
 * Builds or resets the player train at a spawn point. SpawnTrain instantiates the locomotive plus
 * GameController.vagonCount cars chained at vagonLink points. It registers them in
 * GameController.trains, with each car's TrainVagon following the one ahead, then toggles scene
 * objects and refreshes holders and doors. SetFirstSettings then points every RouteFollower at the
 * first route and point, optionally enters the initial station, and enables this spawner's
 * triggers before StartTrain. RespawnTrain moves the existing chain back into the same layout
 * without instantiating.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainSpawner : MonoBehaviour
{
    public bool active;
    public bool forward;
    public Transform spawnPoint;
    public Route firstRoute;
    public Transform firstPoint;
    public Train trainPrefab;
    public Train vagonPrefab;
    public Station initOnStation;
    public List<TTrigger> triggers;
    public TrainSpawner nextSpawner;
    public List<GameObject> gObjectsToActivate;
    public List<GameObject> gObjectsToDeactivate;
    

    void Start()
    {

    }

    void SetFirstSettings(RouteFollower[] followers)
    {
        for (int i = 0; i < followers.Length; i++)
        {
            followers[i].currentPoint = firstPoint;
            followers[i].currentRoute = firstRoute;
            followers[i].forward = forward;
            // Places each follower's target one unit ahead of its current position along its
            // facing, using the pose the cars were just given.
            followers[i].target.position = followers[i].transform.position + followers[i].transform.forward;
        }
        if (initOnStation)
            initOnStation.OnStationEnter(Train.player);
        Train.player.nextSpawner = nextSpawner;
        // Zeroing the input makes the train start without throttle.
        Train.player.trainUserController.vertical = 0;
        TTriggerManager.Instance.EnableTriggersOnly(triggers);
    }

    public void SpawnTrain()
    {
        Train trainPlayer = (Train)Instantiate(trainPrefab, spawnPoint.position, spawnPoint.rotation);
        Train[] vagons = new Train[GameController.Instance.vagonCount];
        // Each car spawns at the previous car's vagonLink: car 0 at the locomotive's link, car 1
        // at car 0's, and so on. A vagonCount of 0 gives only the locomotive.
        for (int i = 0; i < GameController.Instance.vagonCount; i++)
        {
            if (i == 0)
            {
                vagons[i] = (Train)Instantiate(vagonPrefab, trainPlayer.vagonLink.position, trainPlayer.vagonLink.rotation);
            }
            else
            {
                vagons[i] = (Train)Instantiate(vagonPrefab, vagons[i - 1].vagonLink.position, vagons[i - 1].vagonLink.rotation);
            }
        }

        // Index 0 holds the locomotive and index i holds car i minus 1. For example, with 2 cars
        // the array is locomotive, car0, car1, and car1's TrainVagon targets car0.
        GameController.Instance.trains = new Train[1 + vagons.Length];
        for (int i = 0; i < GameController.Instance.trains.Length; i++)
        {
            if (i == 0)
            {
                GameController.Instance.trains[i] = trainPlayer;
            }
            else
            {
                GameController.Instance.trains[i] = vagons[i - 1];
                vagons[i - 1].GetComponent<TrainVagon>().target = GameController.Instance.trains[i - 1];
            }
        }

        if (gObjectsToActivate.Count>0)
        {
            foreach (GameObject objectToActivate in gObjectsToActivate)
            {
                objectToActivate.SetActive(true);
            }
        }

        if (gObjectsToDeactivate.Count > 0)
        {
            foreach (GameObject objectToDeactivate in gObjectsToDeactivate)
            {
                objectToDeactivate.SetActive(false);
            }
        }


        GameController.Instance.UpdateHolders();
        DoorsController.Instance.UpdateDoors();
        // FindObjectsOfType also picks up followers on the cars just instantiated.
        SetFirstSettings(FindObjectsOfType<RouteFollower>());
        GameController.Instance.StartTrain();
    }

    public void RespawnTrain()
    {
        // Cars move in index order because each reads the vagonLink of the car ahead, which must
        // already be in place. The existing array is reused, so the car count stays as first
        // spawned.
        for (int i = 0; i < GameController.Instance.trains.Length; i++)
        {
            if (i == 0)
            {
                GameController.Instance.trains[i].transform.position = spawnPoint.position;
                GameController.Instance.trains[i].transform.rotation = spawnPoint.rotation;
            }
            else
            {
                GameController.Instance.trains[i].transform.position = GameController.Instance.trains[i - 1].vagonLink.position;
                GameController.Instance.trains[i].transform.rotation = GameController.Instance.trains[i - 1].vagonLink.rotation;
            }
        }
        SetFirstSettings(FindObjectsOfType<RouteFollower>());
        GameController.Instance.StartTrain();
    }
}
