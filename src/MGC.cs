using UnityEngine;

/// <summary>
/// Shows the button only while the main menu is on its start screen.
/// </summary>
public class MGC : MonoBehaviour {
	public GameObject MGButton;
	MainMenu.MenuMode prev;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The check runs only when the state differs from last frame's, so SetActive is not called
		// every frame.
		if (MainMenu.Instance.mode != prev){
			OnStateChanged();
			prev = MainMenu.Instance.mode;
		}
	}

	void OnStateChanged(){
		MGButton.SetActive(MainMenu.Instance.mode == MainMenu.MenuMode.StartScreen);
	}
}
