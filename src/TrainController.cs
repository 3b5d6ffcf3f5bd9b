using UnityEngine;

/// <summary>
/// Holds a train's speed in m/s: the player's train follows the throttle, an event train keeps the
/// speed EventTrain gives it, and a car (TrainVagon) takes the speed of the train ahead.
/// </summary>
public class TrainController : MonoBehaviour
{
    public float speed;
    public float maxSpeed = 25;
    // Change of speed per second, both speeding up and slowing down.
    public float acceleration = 2;
    public bool isEventTrain;
    [HideInInspector]
    public RouteFollower follower;

    private Train train;
    private TrainVagon vagon;

    // Speed in km/h, rounded, for the cab's TextMesh.
    public string speedometer
    {
        get
        {
            return Mathf.RoundToInt(speed * 3.6f).ToString();
        }
    }

    void Awake()
    {
        train = GetComponentInParent<Train>();
        vagon = GetComponentInParent<TrainVagon>();
        follower = GetComponentInParent<RouteFollower>();
    }

    void Update()
    {
        if (vagon)
        {
            speed = vagon.target.trainController.speed;
        }
        else if (!isEventTrain)
        {
            float goal = train.canMove ? train.trainUserController.vertical * maxSpeed : 0;
            speed = Mathf.MoveTowards(speed, goal, acceleration * Time.deltaTime);
        }
    }
}
