/*
 * Runs a scripted train event. Activate shows the minimap and sets the semaphore to stop. It then
 * spawns the train prefab at the spawner, routes the train's follower from the serialized
 * settings, starts speed recommendations and arms every trigger, pointing the enemy trigger at the
 * spawned train. PathCleared destroys that train, disarms the enemy trigger, shows go and stops
 * recommendations. Deactivate hides every semaphore light.
 */
using UnityEngine;
using System;

public class EventTrain : MonoBehaviour
{

    [Serializable]
    public class Settings
    {
        public Route prevRoute;
        public Route route;
        public Transform currentPoint;
        public bool forward;
    }

    public Settings settings;

    public GameObject minimap;

    public Transform trainSpawner;

    public float speed;

    public GameObject prefab;

    public TTrigger[] triggers;

    public TTrigger enemyTrainTrigger;

    private Train train;


    void Start()
    {

        minimap.SetActive(false);
    }

    void Update()
    {

    }

    public void Activate()
    {
        Debug.Log(name + " event: Acitvated");
        minimap.SetActive(true);


        SetStopLights(false);

        var trainObject = (GameObject)Instantiate(prefab, trainSpawner.position, trainSpawner.rotation);
        train = trainObject.GetComponent<Train>();

        train.trainController.speed = speed;

        train.trainController.follower.currentRoute = settings.route;
        train.trainController.follower.forward = settings.forward;
        train.trainController.follower.currentPoint = settings.currentPoint;
        // prevRoute is assigned only when it is set, so otherwise the prefab's own value stays.
        if (settings.prevRoute)
        {
            train.trainController.follower.prevRoute = settings.prevRoute;
        }

        TrainSpeedControlManager.Instance.StartRecomendation();

        enemyTrainTrigger.criteria = train.transform;

        foreach (var trigger in triggers)
        {
            trigger.activated = true;
        }
    }

    public void PathCleared()
    {
        Debug.Log(name + " event: Path is clear");
        // PathCleared relies on Activate having run first, since it destroys the train that
        // Activate stored.
        Destroy(train.gameObject);

        enemyTrainTrigger.activated = false;

        SetStopLights(true);
        minimap.SetActive(false);
        TrainSpeedControlManager.Instance.StopRecomendation();
    }

    public void Deactivate()
    {
        Debug.Log(name + " event: Deacitvated");

        Semaphore.Instance.HideAll();
    }

    private void SetStopLights(bool go)
    {
        if (go)
        {
            Semaphore.Instance.ShowGo();
        }
        else
        {
            Semaphore.Instance.ShowStop();
        }
    }

}
