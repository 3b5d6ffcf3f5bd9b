using UnityEngine;

public class UITweenHelper : MonoBehaviour {
	public static UITweenHelper Instance;
	public UITweener slidersTween; 
	// Use this for initialization
	void Awake () {
		// The first instance wins. Later ones remove only this component, not their GameObject.
		if(!Instance){
			Instance = this;
		}else{
			Destroy(this);
		}
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
