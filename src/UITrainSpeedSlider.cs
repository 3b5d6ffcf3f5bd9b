/*
 * Shows the train's speed as a fraction of maxSpeed and colors it against the control slider with
 * a 0.05 dead band. With control at 0.6, a speed of 0.5 gives green, a speed more than 0.05 above
 * control gives red, and anything else gives pale.
 */
using UnityEngine;

public class UITrainSpeedSlider : MonoBehaviour {

	public UISlider controlSlider;
	public UISlider slider;
	public UITexture texture;
	public Texture2D green;
	public Texture2D red;
	public Texture2D pale;

	Texture2D current;
	float val;
	
	// Update is called once per frame
	void Update () {
		val = Train.player.trainController.speed/Train.player.trainController.maxSpeed;
		slider.value = val;
		if(controlSlider.value-0.05f>slider.value){
			current = green;
		}else if(controlSlider.value+0.05f<slider.value){
			current = red;
		}else{
			current = pale;
		}
		if(texture.mainTexture!=current){
			texture.mainTexture = current;
		}
	}
}
