/*
 * Gathers every TTrigger present at Awake and lets callers switch their flags so that only a
 * chosen set stays activated.
 */
using System.Collections.Generic;
using UnityEngine;

public class TTriggerManager : MonoBehaviour {
	
	public static TTriggerManager Instance;

	public List<TTrigger> allTriggers;

	void Awake(){
		Instance = this;
		this.allTriggers = new List<TTrigger>(
			GameObject.FindObjectsOfType<TTrigger>()
		);
	}

	public void EnableTriggersOnly(List<TTrigger> triggers){
		// A null or empty list leaves every flag unchanged.
		if(triggers != null && triggers.Count > 0){
			foreach(TTrigger trigger in allTriggers){
				trigger.activated = false;
				if(triggers.Contains(trigger)){
					trigger.activated = true;
				}
			}
		}
	}
}
