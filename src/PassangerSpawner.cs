/*
 * Creates passengers at random points inside its collider at the spawner's height, giving each
 * this collider and the station so it wanders there afterwards; GetTarget returns a point chosen
 * the same way.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassangerSpawner : MonoBehaviour {
	[HideInInspector] // hide this property
    public PassangerController[] passangerPrefabs;
	public Collider col;

	public List<PassangerController> SpawnPassangers(int count, Station station){
		var passangers = new List<PassangerController>();
		// A count of zero or less returns an empty list.
		if (count > 0){
			for (int i = 0; i < count; i++)
			{
				Vector3 position = Utils.GetRandomPositionInsideCollider(col);
				position.y = transform.position.y;
				// The int overload excludes the maximum, so any index from 0 to Length - 1 can be
				// picked.
				var passanger = GameObject.Instantiate(passangerPrefabs[Random.Range(0, passangerPrefabs.Length)], position, Quaternion.identity) as PassangerController;
				
				// PassangerController uses col for wander points and station in OnReach and
				// GoAway.
				passanger.col = col;
				passanger.station = station;
				passangers.Add(passanger);
			}
		}
		return passangers;
	}

	public Vector3 GetTarget(){
		Vector3 position = Utils.GetRandomPositionInsideCollider(col);
				position.y = transform.position.y;
		return position;
	}
}
