/*
 * Runs one passenger through a small state machine: wandering at a station, walking to the train
 * when it has stopped with open doors, riding inside with the AI frozen, and walking back out to a
 * station. Update polls the GameController and DoorsController singletons to choose when to board
 * or to give up. OnReach, when invoked, hands the passenger to the train's holder, and GoAway is a
 * coroutine that wakes the AI, walks to an exit and then calls GoToStation. All movement goes
 * through one target transform made in Awake, which the AI keeps following while it is reparented
 * or moved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PassangerController : MonoBehaviour {
    /// <summary>
    /// Gates boarding, and is cleared when the doors close before the passenger gets in.
    /// </summary>
    public bool canGoToTrain = false;

    public enum PState { idleOutside, goingInside, idleInside, goindOutside }
    AICharacterControl ai;
    public Transform target;

    Train train;

    public float idleDelay;
    float idleLastTime;

    float dist;
    /// <summary>
    /// Set when boarding starts and never cleared in this class, so Update starts boarding at most
    /// once per passenger.
    /// </summary>
    bool taken;

    public Collider col;
    public Station station;

    public PState state = PState.idleOutside;

    /// <summary>
    /// The AI starts disabled and is bound once to a new target transform; afterwards only that
    /// transform is moved.
    /// </summary>
    void Awake(){
        ai = GetComponent<AICharacterControl>();
        ai.enabled = false;
        target = new GameObject().transform;
        ai.SetTarget(target);
    }

	// Use this for initialization
	void Start () {
		// The int overload of Random.Range excludes the maximum, so the first wander waits 0, 1 or
		// 2 seconds.
		idleDelay = UnityEngine.Random.Range(0, 3);
    }
	
    /// <summary>
    /// Detaching and then parenting with a zero local position pins the target onto t, so it
    /// follows t as t moves.
    /// </summary>
    public void SetTarget(Transform t)
    {
        target.parent = null;
        target.parent = t;
        target.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Detaching first keeps the target fixed at pos instead of moving with an earlier parent.
    /// </summary>
    void SetTarget(Vector3 pos)
    {
        target.parent = null;
        target.position = pos;
    }

    /// <summary>
    /// Acts only from idleOutside; the Train is found among the nearest target's parents so that
    /// OnReach can later reach its holder.
    /// </summary>
    void GoInside()
    {

        if (state == PState.idleOutside)
        {
            taken = true;
            state = PState.goingInside;
            Transform nearestTarget = GameController.Instance.GetNearestTarget(transform.position);
            SetTarget(nearestTarget);
            train = nearestTarget.GetComponentInParent<Train>();
        }
    }

    /// <summary>
    /// Local position from the previous frame, used while riding to measure how far the passenger
    /// moved in one frame.
    /// </summary>
    Vector3 lastPosition;

    // Update is called once per frame
    void Update () {
        //Подходит ли поезд
        if (canGoToTrain && !taken)
        {
            if (GameController.Instance.IsTrainStopped)
            {
                if (DoorsController.Instance.isOpenDoors())
                {
                    GoInside();
                }
            }
        }

        if (state == PState.idleInside)
        {
            if (ai.agent)
            {
                // Example: with an agent speed of 3.5, a move of less than 0.233 or more than 3.5
                // in one frame freezes the passenger.
                if ((transform.localPosition - lastPosition).magnitude < (ai.agent.speed / 15) ||
                    (transform.localPosition - lastPosition).magnitude > ai.agent.speed)
                {
                    Disable();
                }
            }
            else
            {
                // Without a NavMeshAgent there is no movement to watch, so the passenger is frozen
                // at once.
                Disable();
            }
            lastPosition = transform.localPosition;
        }


        if (state == PState.goingInside)
        {
            // If the doors close before arrival, boarding is abandoned; since taken stays true and
            // canGoToTrain becomes false, the passenger does not try again.
            if (!DoorsController.Instance.isOpenDoors())
            {
                //Переходим в состояние блуждания
                SetTarget(GetTargetPosition());
                state = PState.idleOutside;
                canGoToTrain = false;
            }
        }

        if (state == PState.idleOutside)
        {
            // A new wander point is picked every idleDelay seconds, and each new delay is 1 to 4
            // seconds because the int overload excludes 5.
            if (Time.timeSinceLevelLoad > idleLastTime + idleDelay)
            {
                idleLastTime = Time.timeSinceLevelLoad;
                idleDelay = UnityEngine.Random.Range(1, 5);

                Vector3 goal = GetTargetPosition();
                

                ai.enabled = true;

                SetTarget(goal);
            }
        }
    }

    /// <summary>
    /// Uses the spawner collider when one is set, otherwise a box around the station's position
    /// offset by colliderPosition and sized by colliderSize; y is then flattened to the passenger's
    /// current height.
    /// </summary>
    Vector3 GetTargetPosition(){

        Vector3 position = new Vector3();

        if (col)
        {
            position = Utils.GetRandomPositionInsideCollider(col);
        }
        else
        {
            Vector3 stationColCenter = station.transform.position + station.colliderPosition;
            // Each axis is drawn separately within plus or minus half the box size around its
            // center.
            position = new Vector3(stationColCenter.x + UnityEngine.Random.Range(-station.colliderSize.x / 2, station.colliderSize.x / 2),
                                   stationColCenter.y + UnityEngine.Random.Range(-station.colliderSize.y / 2, station.colliderSize.y / 2),
                                   stationColCenter.z + UnityEngine.Random.Range(-station.colliderSize.z / 2, station.colliderSize.z / 2));
        }
        
        position.y = transform.position.y;
        return position;
    }

    /// <summary>
    /// Mirrors Disable: turns back on the agent, physics, character, animator, collider and AI that
    /// Disable turned off.
    /// </summary>
    void Enable(){            
        if(ai.agent)
        {
            ai.agent.enabled = true;
        }
        GetComponent<Rigidbody>().isKinematic = false;
        ai.character.enabled = true;
        ai.character.GetComponent<Animator>().enabled = true;
        ai.GetComponent<Collider>().enabled = true;
        ai.enabled = true;
    }
    /// <summary>
    /// Freezes the passenger for the ride by making its body kinematic and switching off its agent,
    /// character, animator, collider and AI.
    /// </summary>
    void Disable(){
        if (ai.agent)
        {
            ai.agent.enabled = false;
        }
        GetComponent<Rigidbody>().isKinematic = true;
        ai.character.enabled = false;
        ai.character.GetComponent<Animator>().enabled = false;
        ai.GetComponent<Collider>().enabled = false;
        ai.enabled = false;
        
        
    }
    
    /// <summary>
    /// Only changes state from goingInside, and relies on train having been set by GoInside.
    /// </summary>
    public void OnReach()
    {
        if (state == PState.goingInside)
        {
            state = PState.idleInside;
            train.holder.OnPassangerComes(this);
            station.passangers.Remove(this);
        }
    }

    public bool exitPointReached;

    public Transform exitPoint;

    /// <summary>
    /// Checks once per frame whether the passenger is within 0.5 units of the exit, then heads back
    /// to its own station and ends.
    /// </summary>
    public IEnumerator GoAway(Transform exit)
    {
        Enable();
        exitPoint = exit;
        SetTarget(exitPoint);
        while (!exitPointReached)
        {
            if ((exitPoint.position - transform.position).magnitude < 0.5f)
            {
                exitPointReached = true;
                GoToStation(station);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Picks the nearest spawner's collider as the new wander area, or null to fall back on the
    /// station box, then targets a random point there and returns to idleOutside.
    /// </summary>
    public void GoToStation(Station station)
    {
        
        if (station.spawnPoints.Length > 0){
            var spawnPoints = new List<Transform>(station.spawnPoints);
            // The comparer orders by squared distance from the passenger, so index 0 is the
            // nearest.
            spawnPoints.Sort(new Utils.TransformDistanceCompararer(transform.position));
            SetTarget(spawnPoints[0]);
        }

        if (station.spawner.Length > 0)
        {
            var spawners = new List<Transform>();
            foreach (var s in station.spawner)
            {
                spawners.Add(s.transform);
            }
            spawners.Sort(new Utils.TransformDistanceCompararer(transform.position));
            var spawner = spawners[0].GetComponent<PassangerSpawner>();
            col = spawner.col;
        }
        else
        {
            col = null;
        }
            SetTarget(GetTargetPosition());
        state = PState.idleOutside;
    }
}
