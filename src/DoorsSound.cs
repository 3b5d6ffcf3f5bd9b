using UnityEngine;

/// <summary>
/// Plays the door opening and closing sounds. Instance finds an existing one or creates one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class DoorsSound : MonoBehaviour {
	static DoorsSound _instance;
	public AudioClip open;
	public AudioClip close;

	public static DoorsSound Instance{
		get{
			if(!_instance){
				_instance = FindObjectOfType<DoorsSound>();
			}
			if(!_instance){
				_instance = Utils.CreateEmpty(null).AddComponent<DoorsSound>();
				_instance.name = "_DoorsSound";
			}
			return _instance;
		}
	}

	public void PlayOpen(){
		SoundPlayer.Play(GetComponent<AudioSource>(), open);
	}

	public void PlayClose(){
		SoundPlayer.Play(GetComponent<AudioSource>(), close);
	}
}
