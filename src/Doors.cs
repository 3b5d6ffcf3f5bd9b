/*
 * Slides the left and right panels apart along axis as state goes from 0 to 1. Open and Close set
 * the goal that state eases toward each frame.
 */
using UnityEngine;

public class Doors : MonoBehaviour {
	public Animation anim;
	public AnimationClip close;
	public AnimationClip open;

	public Vector3 axis;
	public Transform left;
	Vector3 leftClosedPos;
	Vector3 leftOpenPos;
	public Transform right;
	Vector3 rightClosedPos;
	Vector3 rightOpenPos;
	
	// 0 is closed
	// 1 is open
	[Range(0,1)]
	public float state = 0.0f;
	float goal = 0.0f;
	
	void Start () {
		if(left) {
			leftClosedPos = left.localPosition;
			leftOpenPos = leftClosedPos - axis;
		}
		if(right) {
			rightClosedPos = right.localPosition;
			rightOpenPos = rightClosedPos + axis;
		}
	}

	void Update () {
		if(left) {
			left.localPosition = Vector3.Lerp(leftClosedPos, leftOpenPos, state);
		}
		if(right) {
			right.localPosition = Vector3.Lerp(rightClosedPos, rightOpenPos, state);
		}

		// State covers a deltaTime fraction of the remaining gap each frame, so it nears the goal
		// without landing exactly on it.
		state = Mathf.Lerp(state, goal, Time.deltaTime);
	}

	public void Open() {
		// Checking goal keeps repeated Open calls from restarting the clip.
		if(anim && goal == 0) {
			anim.Play(open.name);
		}
		goal = 1.0f;
	}
	public void Close() {
		if(anim && goal == 1) {
			anim.Play(close.name);
		}
		goal = 0.0f;
	}
}
