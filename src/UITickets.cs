/*
 * Shows tickets over maxTickets. With a lights texture, it tints the label toward the overspeed
 * colors by that ratio (3 of 10 is 30% of the way) and turns the lights on after each change.
 */
using UnityEngine;

public class UITickets : MonoBehaviour {

	public Color normColor;
	public Color normOutlineColor;
	public Color overSpeedColor;
	public Color overSpeedOutlineColor;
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
		if(lightsOn){
			lightsOn.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		label.text = GameController.Instance.tickets + "/" + GameController.Instance.maxTickets;
		if(lightsOn){
			if(GameController.Instance.tickets != lastValue){
				// CancelInvoke drops the DisableLights calls queued on earlier frames, so the
				// first new call runs about one second after the change and the lights stay on
				// that long.
				CancelInvoke();
				lightsOn.gameObject.SetActive(true);
				lastValue = GameController.Instance.tickets;
			}
			Invoke("DisableLights",1);
			label.color = Color.Lerp(normColor,overSpeedColor,(float)GameController.Instance.tickets/GameController.Instance.maxTickets);
			label.effectColor = Color.Lerp(normOutlineColor,overSpeedOutlineColor,(float)GameController.Instance.tickets/GameController.Instance.maxTickets);
		}
	}
	void DisableLights(){
		lightsOn.gameObject.SetActive(false);
	}
}
