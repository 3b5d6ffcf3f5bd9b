using System;
using UnityEngine;

[RequireComponent(typeof (ThirdPersonCharacter))]
[RequireComponent(typeof (NavMeshAgent))]
public class AICharacterControl : MonoBehaviour
{
    public NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
    public ThirdPersonCharacter character { get; private set; } // the character we are controlling
    public float targetChangeTolerance = 1f;     // how far must the target move away from the last position before updating the destination
    private Vector3 targetPos;

    public Transform target;                                    // target to aim for

    private Vector3 direction;

    public bool newSystem;
    public float lerp;
    private float speed = .5f;
    public float maxSpeed;
    public float minSpeed;

    private Vector3 vel;

    // Use this for initialization
    private void Awake ()
    {
        // get the components on the object we need ( should not be null due to require component so no need to check )
        agent = GetComponentInChildren<NavMeshAgent>();
        character = GetComponent<ThirdPersonCharacter>();

        if (newSystem && agent)
        {
            agent.enabled = false;
        }

        speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
	}
	

	// Update is called once per frame
	private void Update ()
	{
	    if (target != null)
	    {
	        if (newSystem)
	        {
	            // targetPos changes only when the target has moved more than targetChangeTolerance
	            // from it, so small target jitter keeps the old goal. It starts at the zero
	            // vector.
	            if ((target.position - targetPos).magnitude > targetChangeTolerance)
	            {
	                targetPos = target.position;
	            }

                // Vector3.Lerp clamps t to 1. For example, lerp 5 at 60 fps blends about 0.083 of
                // the way toward the new velocity each frame.
                vel = Vector3.Lerp(vel, (targetPos - transform.position).normalized * speed, Time.deltaTime * lerp);
                direction = Vector3.Lerp(direction, targetPos, Time.deltaTime * lerp);

	            // Distance is measured to the live target, not targetPos, so the character stops
	            // within tolerance of where the target actually is.
	            if ((target.position - transform.position).magnitude > targetChangeTolerance)
	            {
	                character.Move(vel, false, false, direction);
	            }
                else
                {
                    // A point 100 units ahead keeps the current facing while standing still.
                    character.Move(Vector3.zero, false, false, transform.position + transform.forward * 100f); 
                }
	        }
	        else
	        {
	            if ((target.position - targetPos).magnitude > targetChangeTolerance)
	            {
	                targetPos = target.position;
	                agent.SetDestination(targetPos);
	            }
	            // The agent may sit on a child, so it is kept at the character's position.
	            agent.transform.position = transform.position;
	            character.Move(agent.desiredVelocity, false, false, targetPos);
	        }
           
	    }
        else
        {
            // We still need to call the character's move function, but we send zeroed input as the move param.
            character.Move(Vector3.zero, false, false, transform.position + transform.forward * 100f);
        }
	}

    public void SetTarget(Transform target)
    {
        this.target = target;
    }
}
