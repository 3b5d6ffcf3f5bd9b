using UnityEngine;

/// <summary>
/// First-run tutorial that shows the speed-lever hints until the train starts moving.
/// </summary>
public class Tutorial : MonoBehaviour {
	public GameObject speedLeverUIAnimation;
	public GameObject speedLeverGOAnimation;
	public bool waitingForUserToMove;

	// Use this for initialization
	void Start () {
		WarningManager.Instance.ShowWarning("menu_text_1");
		waitingForUserToMove = true;
	}

	/// <summary>
	/// Stores 0 when set to true and 1 when set to false; nothing stored yet reads as true.
	/// </summary>
	public static bool isFirstTime{
		set { PlayerPrefs.SetInt("isFirstTime", value ? 0 : 1); PlayerPrefs.Save(); }
		get {return PlayerPrefs.GetInt("isFirstTime", 0) == 0;}
	}
	
	// Update is called once per frame
	void Update () {
		// Hints stay visible while speed is under 1. Once the train moves, they are hidden for
		// good, because the flag never returns to true.
		if (waitingForUserToMove){
			if (Train.player.trainController.speed < 1f){
				speedLeverUIAnimation.SetActive(true);
				speedLeverGOAnimation.SetActive(true);
			}else{
				waitingForUserToMove = false;
			}
		}else{
			speedLeverUIAnimation.SetActive(false);
			speedLeverGOAnimation.SetActive(false);
		}
		
	}

	public void EndTutorial(){
		isFirstTime = false;
		// Loads the scene at build index 1.
		Application.LoadLevel(1);
	}

}
