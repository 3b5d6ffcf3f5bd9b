using UnityEngine;

/// <summary>
/// Empty component with no behaviour; its Start and Update do nothing.
/// </summary>
public class StationPassangerCol : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
