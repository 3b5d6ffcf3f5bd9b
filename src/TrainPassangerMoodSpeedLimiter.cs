/*
 * Trigger zone that, while the player's train stays inside, puts the zone's speedLimit on the
 * train's mood and sets isTurn. Leaving restores defaultSpeedLimit and clears the flag; other
 * trains are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TrainPassangerMoodSpeedLimiter : MonoBehaviour {
	public float speedLimit;
	void OnTriggerStay(Collider col){
		Train t = col.GetComponentInParent<Train>();
		if(t == Train.player){
			t.mood.speedLimit = speedLimit;
			t.mood.isTurn = true;
		}
	}
	void OnTriggerExit(Collider col){
		Train t = col.GetComponentInParent<Train>();
		if(t == Train.player){
			t.mood.speedLimit = t.mood.defaultSpeedLimit;
			t.mood.isTurn =false;
		}
	}
}
