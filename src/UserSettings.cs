using UnityEngine;

/// <summary>
/// Sound settings stored in PlayerPrefs like Stats. Sound and music are on, at full volume, until
/// changed.
/// </summary>
public static class UserSettings {
	public static bool SoundEnabled{
		get{return PlayerPrefs.GetInt("SoundEnabled",1)!=0;}
	}
	public static bool MusicEnabled{
		get{return PlayerPrefs.GetInt("MusicEnabled",1)!=0;}
	}
	public static float SoundVolume{
		get{return PlayerPrefs.GetFloat("SoundVolume",1f);}
	}
	public static float MusicVolume{
		get{return PlayerPrefs.GetFloat("MusicVolume",1f);}
	}
	public static void SetSoundEnabled(bool enabled){
		PlayerPrefs.SetInt("SoundEnabled",enabled?1:0);
		PlayerPrefs.Save();
	}
	public static void SetSoundVolume(float volume){
		PlayerPrefs.SetFloat("SoundVolume",volume);
		PlayerPrefs.Save();
	}
	public static void SetMusicVolume(float volume){
		PlayerPrefs.SetFloat("MusicVolume",volume);
		PlayerPrefs.Save();
	}
}
