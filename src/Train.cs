/*
 * Represents one car of a train. The instance marked isPlayer registers itself as the static
 * player and caches its child controllers in Awake. On touching an event train, the player
 * triggers the loss. Other cars copy the player's current station each frame.
 */
using UnityEngine;

public class Train : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the instance with isPlayer; other components reach the player train through
    /// it.
    /// </summary>
    public static Train player;
    public bool isPlayer;
    public bool canMove;
    [HideInInspector]
    public TrainSpawner nextSpawner;
    [HideInInspector]
    public TrainUserControls trainUserController;
    [HideInInspector]
    public TrainController trainController;
    [HideInInspector]
    public TrainPassangersHolder holder;
    [HideInInspector]
    public TrainPassangerMood mood;
    public Station currentStation;
    public Doors[] leftDoors;
    public Doors[] rightDoors;
    public int vagonCapacity;
    public int passangers;

    public Transform vagonLink;

    void Awake()
    {
        if (isPlayer)
            player = this;
        trainController = GetComponentInChildren<TrainController>();
        holder = GetComponentInChildren<TrainPassangersHolder>();
        mood = GetComponentInChildren<TrainPassangerMood>();
        // Only the player caches user controls; this code leaves the field unset on other cars.
        if (isPlayer)
            trainUserController = GetComponentInChildren<TrainUserControls>();
    }

    void Start()
    {
        bool inList = false;
        // This only logs; a train missing from GameController.trains is left in place.
        foreach (var train in GameController.Instance.trains)
        {
            if (train == this)
                inList = true;
        }
        if (!inList)
            Debug.Log("Unspawned train spoted: " + name);
    }

    void Update()
    {
        if (!isPlayer)
        {
            currentStation = player.currentStation;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (isPlayer)
        {
            // GetComponentInParent lets a hit on any child collider resolve to the owning Train.
            Train train = col.transform.GetComponentInParent<Train>();
            if (train)
            {
                if (train.trainController.isEventTrain)
                {
                    NGameMenu.Instance.OnLost();
                }
            }
        }
    }
}
