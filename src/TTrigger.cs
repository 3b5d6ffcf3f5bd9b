/*
 * Runs lists of event delegates when a collider enters or leaves this trigger. A delegate list
 * runs only while activated is true and only if the collider passes a filter. The trigger then
 * destroys its object or clears activated, so at most one event fires until something sets
 * activated again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TTrigger : MonoBehaviour {
	
	[HideInInspector] public List<EventDelegate> onTriggerEnter = new List<EventDelegate>();
	[HideInInspector] public List<EventDelegate> onTriggerExit = new List<EventDelegate>();
	[HideInInspector] public List<EventDelegate> onTriggerStay = new List<EventDelegate>();

	public bool isCriteriaPlayer;
	public Transform criteria;
	public bool autoDestroy;

	public bool activated;

	protected virtual void OnTriggerEnter(Collider col){
		Excecute(this.onTriggerEnter, col);
	}

	void OnTriggerExit(Collider col){
		Excecute(this.onTriggerExit, col);
	}

	private void Excecute(List<EventDelegate> events, Collider col){
		bool excecute = false;
		// The checks go in order: the player train first, then the criteria transform, and
		// otherwise any collider passes.
		if(this.activated){
			if(this.isCriteriaPlayer){
				if(col.GetComponentInParent<Train>() == Train.player){
					EventDelegate.Execute(events);
					excecute = true;
				}
			}
			else if(this.criteria){
				// This passes when criteria is the collider's own transform or any ancestor of it.
				List<Transform> parentTransforms = new List<Transform>(
					col.GetComponentsInParent<Transform>()
				);
				if(parentTransforms.Contains(this.criteria)){
					EventDelegate.Execute(events);
					excecute = true;
				}
			}
			else{
				EventDelegate.Execute(events);
				excecute = true;
			}
		}


		// Enter and exit share the flag, so after an enter has fired, the matching exit does
		// nothing.
		if(excecute){
			if(autoDestroy){
				Destroy(this.gameObject);
			}
			else{
				this.activated = false;
			}
		}
	}
}
