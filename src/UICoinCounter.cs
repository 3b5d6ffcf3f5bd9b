/*
 * When NGameMenu reaches Win or Loss, reads passengers and tickets from GameController, credits
 * the gold to Stats.Money at once, and then plays a count-down. Passengers tick down first, each
 * adding 10 to the shown gold, then tickets tick down, each taking away 20. state runs from
 * passangers to tickets to none, and ticks get faster as they go.
 */
using UnityEngine;

public class UICoinCounter: MonoBehaviour {
	public transferState state;
	public enum transferState{
		tickets,
		passangers,
		none,
	}
	bool activated;
	public UILabel passangersCount;
	public UILabel ticketsCount;
	public UILabel goldCount;
	public float speed;
	public float minSpeed;
	float currSpeed;
	UIWidget widget;
	int passangersCountValue;
	int ticketsCountValue;
	[HideInInspector]
	public int goldCountValue;
	float startTime;
	float lastTimeMeasured;
	void Start () {
		widget = GetComponent<UIWidget>();
		widget.alpha = 0;
		currSpeed = speed;
	}
	
	void Update () {
		if(!activated){
			if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win || NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss){
				activated = true;
				StartCounters();
			}	
		}
		if(state == transferState.passangers){
			if(passangersCountValue<=0){
				passangersCountValue = 0;
				state = transferState.tickets;
				startTime = Time.realtimeSinceStartup;
				currSpeed = speed;
			}else{
				passangersCountValue = DecreaseValue(passangersCountValue,true);
			}
			passangersCount.text = passangersCountValue.ToString();
		}
		if(state == transferState.tickets){
			if(ticketsCountValue<=0){
				ticketsCountValue = 0;
				state = transferState.none;
				startTime = Time.realtimeSinceStartup;
				currSpeed = speed;
			}else{
				ticketsCountValue = DecreaseValue(ticketsCountValue,false);
			}
			ticketsCount.text = ticketsCountValue.ToString();
		}
		if(state != transferState.none){
			goldCount.text = goldCountValue.ToString(); 
		}
	}
	int DecreaseValue(int value, bool sum){
		float timePast = Time.realtimeSinceStartup - lastTimeMeasured;
		int res = value;
		// A tick fires once more real time than currSpeed has passed since the last tick.
		// currSpeed then moves toward zero by the fraction RealTime.deltaTime and is floored at
		// minSpeed.
		if(timePast > currSpeed){
			lastTimeMeasured = Time.realtimeSinceStartup;
			currSpeed = Mathf.Lerp(currSpeed,0,RealTime.deltaTime);
			if(currSpeed<minSpeed){
				currSpeed = minSpeed;
			}
			res--;
			goldCountValue+= sum ? 10 : -20;
			if(goldCountValue<0){
				goldCountValue = 0;
			}
		}
		return res;
	}
	
	void StartCounters(){
		startTime = Time.realtimeSinceStartup;
		passangersCountValue = GameController.Instance.passangersTransfered;
		ticketsCountValue = GameController.Instance.tickets;
		passangersCount.text = passangersCountValue.ToString();
		ticketsCount.text = ticketsCountValue.ToString();
		widget.alpha = 1;
		goldCountValue = 0;
		
		
		// For example, 12 passengers and 3 tickets give 120 − 60 = 60, which is added to Money,
		// and the display also ends at 60. A negative result adds nothing, and the shown gold is
		// clamped at 0.
		int goldForGame = passangersCountValue*10 - ticketsCountValue*20;
		if(goldForGame>0){
			Stats.Money+=goldForGame;
		}
		Debug.Log(goldForGame);
		state = transferState.passangers;
	}	
}
