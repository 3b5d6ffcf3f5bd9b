/*
 * Binds a slider to the player train's throttle value, vertical: moving the slider writes it, and
 * each frame the slider is set back from it. Speeds are in m/s and shown in km/h by multiplying by
 * 3.6; slider positions are fractions of maxSpeed.
 */
using UnityEngine;


[RequireComponent(typeof(UISlider))]
public class UISpeedLeveler : MonoBehaviour {

	public static bool autobotMode;
	public UILabel maxSpeedLabel;
	public UILabel recomendedSpeedLabel;
	public UISlider recomendedSlider;
	UISlider slider;
	// Use this for initialization
	void Awake () {
		slider = GetComponent<UISlider>();
		slider.onChange.Add(new EventDelegate(this,"OnChange"));
	}
	
	// Update is called once per frame
	void Update () {
		recomendedSpeedLabel.text = (TrainSpeedControlManager.Instance.speedRecomendation*3.6f).ToString("0");
		recomendedSlider.value = MpsToSliderValue(TrainSpeedControlManager.Instance.speedRecomendation);
		maxSpeedLabel.text = (Train.player.trainController.maxSpeed*3.6f).ToString();
		// In autobot mode the recommended slider's position becomes the throttle.
		if(autobotMode){
			Train.player.trainUserController.vertical = recomendedSlider.value;
		}
		slider.value = Train.player.trainUserController.vertical;
	}
	float MpsToSliderValue(float mps){
		return mps/Train.player.trainController.maxSpeed;
	}
	void OnChange(){
		Train.player.trainUserController.vertical = slider.value;
	}
}
