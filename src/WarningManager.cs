/*
 * Singleton that shows a localized message in one window for a limited time, styled as either help
 * or warning. Each ShowWarning cancels pending hides and resets the window, so only the newest
 * message's timer counts.
 */
using UnityEngine;

public class WarningManager : MonoBehaviour {
	public static WarningManager Instance;
	public float defaultLifeTime;
	public GameObject warningWindow;
	public UILabel warningLabel;

	public GameObject help;
	public GameObject warning;
	
	void Awake(){
		// A duplicate removes only this component, not its GameObject.
		if (Instance){
			Destroy(this);
		}else{
			Instance = this;
		}
	}

	public void ShowWarning(string header, bool isHelp = false, float lifeTime = -1){
		if (lifeTime < 0){
			lifeTime = defaultLifeTime;
		}
		// Clears any HideWarning still scheduled, so an older timer cannot close the new message
		// early.
		CancelInvoke();
		HideWarning();
		warningWindow.SetActive(true);

		// Localizator is initialized the first time a message is needed, before the header is
		// looked up.
		if(!Localizator.isInited) {
	        Localizator.Init();
	    }

		warningLabel.text = Localizator.GetString(header);

		help.SetActive(isHelp);
		warning.SetActive(!isHelp);
		Invoke("HideWarning", lifeTime);
	}

	void HideWarning(){
		warningWindow.SetActive(false);
	}
}
