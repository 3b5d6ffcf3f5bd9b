using UnityEngine;

public class TTrigger3st : TTrigger {

	public TrainSpawner criteria;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	protected override void OnTriggerEnter(Collider col){
		// Enter events pass only while the spawner is active; exit events are not gated.
		if(this.criteria && this.criteria.active){
			base.OnTriggerEnter(col);
		}
	}
}
