using UnityEngine;

/// <summary>
/// Assigns one random material at start. This instantiates a per-renderer copy.
/// </summary>
public class RandomMaterialChooser : MonoBehaviour {
	public Material[] mats;

	Renderer rend;
	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
		rend.material = mats[UnityEngine.Random.Range(0,mats.Length)];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
