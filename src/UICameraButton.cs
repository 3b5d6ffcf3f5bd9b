using UnityEngine;

public class UICameraButton : MonoBehaviour {
	UIWidget widget;
	// Use this for initialization
	void Start () {
		widget = GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {
		// The button is visible only while the player's train is standing at a station.
		if(Train.player.currentStation){
			widget.alpha = 1;
		}else{
			widget.alpha = 0;
		}
	}
}
