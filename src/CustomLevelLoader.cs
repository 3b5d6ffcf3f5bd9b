/*
 * Passes the level name straight on to Application.LoadLevel.
 */
using UnityEngine;

public static class CustomLevelLoader {
	public static void LoadLevel(string name){
		Application.LoadLevel(name);
	}
}
