/*
 * Shows transferred passengers over the win target each frame. If a lights texture is set, its
 * alpha comes from curve, evaluated at the time since the count last changed.
 */
using UnityEngine;

public class UIPassangersCount : MonoBehaviour {
	public UILabel label;
	public UITexture lightsOn;
	public AnimationCurve curve;
	
	int lastValue;
	float startTime;
	// Use this for initialization
	void Start () {
		if(!label){
			label = GetComponent<UILabel>();
		}
		if(!label){
			Destroy(this);
		}	
		lastValue = GameController.Instance.tickets;
		// With -1, the curve is read at level time plus one until the first change.
		startTime = -1;
	}
	
	// Update is called once per frame
	void Update () {
		label.text = GameController.Instance.passangersTransfered + "/" + GameController.Instance.currentpassangersTransferedToWin;
		
		if(lightsOn){
			if(GameController.Instance.passangersTransfered != lastValue){
				startTime = Time.timeSinceLevelLoad;
				lastValue = GameController.Instance.passangersTransfered;
			}
			lightsOn.alpha = curve.Evaluate(Time.timeSinceLevelLoad-startTime);
		}
	}
}
