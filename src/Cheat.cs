/*
 * Grants money at startup when the build's unlock flag is set, and in the editor only binds keys
 * S, T, R and W to toggling autobot mode, skipping the tutorial, adding money and boosting train
 * speed.
 */
using UnityEngine;

public class Cheat : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (AMConfigsParser.AMBuildParamsInside.unlock){
			Stats.Money += 99999;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.isEditor){
			if (Input.GetKeyDown(KeyCode.S)){
				UISpeedLeveler.autobotMode = !UISpeedLeveler.autobotMode;
			}

			if (Input.GetKeyDown(KeyCode.T)){
				Tutorial.isFirstTime = false;
			}

			if (Input.GetKeyDown(KeyCode.R)){
				Stats.Money += 99999;
			}

			if (Input.GetKey(KeyCode.W)){
				Train.player.trainController.speed = 100f;
			}

			// Releasing W always sets speed to 20, not to the speed before the boost.
			if (Input.GetKeyUp(KeyCode.W)){
				Train.player.trainController.speed = 20f;
			}
		}
	}
}
