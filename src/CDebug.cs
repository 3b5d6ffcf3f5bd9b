/*
 * Sends the message to Debug.Log and ignores the context object.
 */
using UnityEngine;

public static class CDebug {
	public static void Log(object message, Object context){
		Debug.Log(message);
	}
}
