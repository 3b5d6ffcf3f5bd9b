using UnityEngine;

/// <summary>
/// Shows the button only while the main menu is in its Normal state.
/// </summary>
public class MGC : MonoBehaviour {
	public GameObject MGButton;
	NMenu.NMenuState prev;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The check runs only when the state differs from last frame's, so SetActive is not called
		// every frame.
		if (NMenu.Instance.State != prev){
			OnStateChanged();
			prev = NMenu.Instance.State;
		}
	}

	void OnStateChanged(){
		MGButton.SetActive(NMenu.Instance.State == NMenu.NMenuState.Normal);
	}
}
