using UnityEngine;

/// <summary>
/// Plays the menu click. Instance finds an existing one or creates one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour {
	static SoundPlayer _instance;
	public AudioClip click;

	public static SoundPlayer Instance{
		get{
			if(!_instance){
				_instance = FindObjectOfType<SoundPlayer>();
			}
			if(!_instance){
				_instance = Utils.CreateEmpty(null).AddComponent<SoundPlayer>();
				_instance.name = "_SoundPlayer";
			}
			return _instance;
		}
	}

	public void PlayClick(){
		Play(GetComponent<AudioSource>(), click);
	}

	/// <summary>
	/// Plays the clip on the source at the sound volume; with sound switched off nothing plays.
	/// </summary>
	public static void Play(AudioSource source, AudioClip clip){
		if(UserSettings.SoundEnabled){
			source.volume = UserSettings.SoundVolume;
			source.clip = clip;
			source.Play();
		}
	}
}
