using UnityEngine;

/// <summary>
/// Turns this object to face the target every physics step.
/// </summary>
public class LookAtEr : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		transform.LookAt(target);
	}
}
