using UnityEngine;

/// <summary>
/// A label whose text comes from Localizator by key when it wakes, before the code that shows it
/// writes to it.
/// </summary>
public class LocalizedUILabel : UILabel {
	public string key;

	void Awake(){
		if(!Localizator.isInited){
			Localizator.Init();
		}
		text = Localizator.GetString(key);
	}
}
