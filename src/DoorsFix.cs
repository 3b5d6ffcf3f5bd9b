/*
 * Slides a pair of door panels apart along one axis. Start records the closed and open positions,
 * Open and Close set a goal, and Update moves the panels toward it each frame.
 */
using UnityEngine;

public class DoorsFix : MonoBehaviour
{
    public Vector3 axis;
    public Transform left;
    private Vector3 leftClosedPos;
    private Vector3 leftOpenPos;
    public Transform right;
    private Vector3 rightClosedPos;
    private Vector3 rightOpenPos;
    [Range(0.0f, 1.0f)]
    public float state;
    private float goal;

    // Use this for initialization
    void Start()
    {
        leftClosedPos = left.localPosition;
        // The left panel opens toward minus axis and the right toward plus axis, so the two
        // separate symmetrically from their closed spots.
        leftOpenPos = leftClosedPos - axis;
        rightClosedPos = right.localPosition;
        rightOpenPos = rightClosedPos + axis;
    }

    // Update is called once per frame
    void Update()
    {
        left.localPosition = Vector3.Lerp(leftClosedPos, leftOpenPos, state);
        right.localPosition = Vector3.Lerp(rightClosedPos, rightOpenPos, state);
        // Moves state toward goal by a deltaTime share of the gap each frame. For example, at 0.02
        // s per frame from 0 toward 1, state becomes 0.02. It approaches the goal without reaching
        // it exactly.
        state = Mathf.Lerp(state, goal, Time.deltaTime);        
    }

    public void Open()
    {
        goal = 1.0f;
    }

    public void Close()
    {
        goal = 0.0f;
    }
}
