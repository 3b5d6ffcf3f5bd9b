using UnityEngine;

/// <summary>
/// The left flag marks which side this exit belongs to.
/// </summary>
public class ExitNode : MonoBehaviour {
	public bool left;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
