using UnityEngine;

public class MusicPlayerFix : MonoBehaviour {
    public float vol;
    static MusicPlayerFix instance;

	// Use this for initialization
	void Start () {
		// Only the script component is destroyed for duplicates, not its object.
		if(instance){
			Destroy(this);
		}
		else{
			instance = this;
		}
	}
	
	// Update is called once per frame
	void Update () {
        // A zero or negative vol leaves the player's volume untouched.
        if (vol > 0)
        {
            MenuMusic.Instance.GetComponent<AudioSource>().volume = vol;
        }
	}
}
