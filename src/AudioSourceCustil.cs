using UnityEngine;

public class AudioSourceCustil : MonoBehaviour {

	AudioSource thisAudio;

	// Use this for initialization
	void Start () {
		// Volume is read once at start; later settings changes do not apply.
		thisAudio = gameObject.GetComponent<AudioSource>();
		if(UserSettings.SoundEnabled)
			thisAudio.volume = UserSettings.SoundVolume;
		else
			thisAudio.volume = 0f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
