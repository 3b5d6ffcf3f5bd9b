using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key, read from Resources/localization.txt, one "key=text" a line.
/// </summary>
public static class Localizator {
	public static bool isInited;
	static Dictionary<string,string> strings = new Dictionary<string,string>();

	public static void Init(){
		foreach(string line in Resources.Load<TextAsset>("localization").text.Split('\n')){
			int i = line.IndexOf('=');
			if(i > 0){
				strings[line.Substring(0,i).Trim()] = line.Substring(i+1).Trim();
			}
		}
		isInited = true;
	}

	/// <summary>
	/// An unknown key is shown as the key itself.
	/// </summary>
	public static string GetString(string key){
		string text;
		return strings.TryGetValue(key,out text)?text:key;
	}
}
