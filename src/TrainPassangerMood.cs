/*
 * Samples the player train's speed and holds the speed limit and turn flag that trigger zones
 * overwrite. A speed sample is taken every delay seconds, or sooner when speed has risen by more
 * than delta since the last sample. The mood falls back to Normal once, moodDelay seconds after
 * the level loads.
 */
using UnityEngine;


public class TrainPassangerMood : MonoBehaviour {
	[HideInInspector]
	public float speedLimit;
	public bool isTurn;
	public enum PassangerMood{
		VeryLeft,
		Left,
		Normal,
		Right,
		VeryRight
	}
	public PassangerMood currentPassangersMood;
	public float  delay = 1;
	public float delta = 5;
	public float defaultSpeedLimit = 110;
	public float turnDelta = 3;
	public float moodDelay = 5;
	Train train;
	float lastSpeedValue;
	float lastTimeCheckedSpeed;
	float lastMoodChange;
	// Use this for initialization
	void Start () {
		train = GetComponent<Train>();
		speedLimit = defaultSpeedLimit;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeSinceLevelLoad>lastTimeCheckedSpeed + delay){
			lastTimeCheckedSpeed = Time.timeSinceLevelLoad;
			lastSpeedValue = train.trainController.speed;
		}
		CheckFastAccel();
		if(Time.timeSinceLevelLoad>lastMoodChange + moodDelay){
			// Setting infinity means this reset can fire only once.
			lastMoodChange = float.PositiveInfinity;
			currentPassangersMood = PassangerMood.Normal;
		}
	}
	void CheckFastAccel(){
		if(train.trainController.speed-lastSpeedValue>delta){
			lastTimeCheckedSpeed = Time.timeSinceLevelLoad;
			lastSpeedValue = train.trainController.speed;
		}
	}
	void CheckFastBreake(){
		if(train.trainController.speed-lastSpeedValue>delta){
		}
	}
}
