/*
 * Shows the player's speed in km/h (25 m/s shows as 90) and switches the label and outline colors
 * while TrainSpeedControlManager reports overspeeding.
 */
using UnityEngine;

public class UISpeedometer : MonoBehaviour {

	public Color normColor;
	public Color normOutlineColor;
	public Color overSpeedColor;
	public Color overSpeedOutlineColor;
	public UILabel label;
	public UITexture lightsOn;
	public AnimationCurve curve;
	
	float startTime;
	// Use this for initialization
		
	void Start () {
		if(!label){
			label = GetComponent<UILabel>();
		}
		if(!label){
			Destroy(this);
		}	
	}
	
	// Update is called once per frame
	void Update () {
		label.text = Mathf.RoundToInt(Train.player.trainController.speed*3.6f).ToString();
		if(lightsOn){
			if(TrainSpeedControlManager.Instance.isOverSpeeding){
				
				// startTime is reset every frame while overspeeding, so the curve stays at time 0
				// and starts advancing only after the speeding stops.
				startTime = Time.timeSinceLevelLoad;
			}
			lightsOn.alpha = curve.Evaluate(Time.timeSinceLevelLoad-startTime);
		}
		if(TrainSpeedControlManager.Instance.isOverSpeeding){
			label.color = overSpeedColor;
			label.effectColor = overSpeedOutlineColor;
		}else{
			label.color = normColor;
			label.effectColor = normOutlineColor;
		}
	}
}
