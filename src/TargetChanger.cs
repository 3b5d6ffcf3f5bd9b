/*
 * Sends a passenger on to nextTarget when it hits this box while going inside and its current
 * target is a child of this object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TargetChanger : MonoBehaviour {
	
	public bool isChild;

	public Transform nextTarget;

	void Awake(){
		// With isChild set, the first child replaces whatever nextTarget the inspector set.
		if(this.isChild && this.transform.childCount > 0){
			this.nextTarget = this.transform.GetChild(0);
		}
	}

	void OnTriggerEnter(Collider col){
		PassangerController passanger = col.GetComponentInParent<PassangerController>();
		if(passanger && passanger.target.parent == this.transform && passanger.state == PassangerController.PState.goingInside){
			passanger.SetTarget(this.nextTarget);
		}
	}
}
