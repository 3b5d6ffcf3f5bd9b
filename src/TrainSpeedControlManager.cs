using UnityEngine;

/// <summary>
/// Scene-wide speed limit: says whether the player's train is over the current limit, adding a
/// ticket each time it goes over, and what speed to recommend, falling to 0 while a recommendation
/// to stop runs.
/// </summary>
public class TrainSpeedControlManager : MonoBehaviour
{
    public static TrainSpeedControlManager Instance
    {
        get
        {
            if (_instance)
            {
                return _instance;
            }
            _instance = FindObjectOfType<TrainSpeedControlManager>();
            if (!_instance)
            {
                _instance = Utils.CreateEmpty(null).AddComponent<TrainSpeedControlManager>();
                _instance.name = "_TrainSpeedControlManager";
            }
            return _instance;
        }
    }

    public enum SpeedLimit
    {
        fast,
        slow
    }

    public SpeedLimit currentSpeedLimit;
    // Limit speeds in m/s.
    public float fastSpeed = 20;
    public float slowSpeed = 10;
    // Seconds stationP takes to fall from 1 to 0.
    public float recomendationTime = 10;
    [HideInInspector]
    public bool isOverSpeeding;
    [HideInInspector]
    public float speedRecomendation;
    [HideInInspector]
    public bool isRecomendating;
    [HideInInspector]
    public float stationP;

    private static TrainSpeedControlManager _instance;

    public void StartRecomendation()
    {
        isRecomendating = true;
        stationP = 1;
    }

    public void StopRecomendation()
    {
        isRecomendating = false;
        stationP = 0;
    }

    void Update()
    {
        float limit = currentSpeedLimit == SpeedLimit.fast ? fastSpeed : slowSpeed;
        if (isRecomendating)
        {
            stationP = Mathf.MoveTowards(stationP, 0, Time.deltaTime / recomendationTime);
            speedRecomendation = limit * stationP;
        }
        else
        {
            speedRecomendation = limit;
        }

        bool over = Train.player.trainController.speed > limit;
        if (over && !isOverSpeeding)
        {
            GameController.Instance.tickets++;
        }
        isOverSpeeding = over;
    }
}
