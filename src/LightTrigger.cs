using UnityEngine;

public class LightTrigger : MonoBehaviour {
// enter is true to turn lights off when entering the street
// enter is false to turn lights on when leaving the street
	public bool enter = false;
	/// <summary>
	/// Fires for any collider entering; only enter decides lights off or on.
	/// </summary>
	void OnTriggerEnter() {
		if(enter) {
			TrainLights.Instance.Off();
			TrainLights.onStreet = true;
		}
		else {
			TrainLights.onStreet = false;
			TrainLights.Instance.On();
		}
	}
}
