using UnityEngine;

public class UIFade : MonoBehaviour {
	UIWidget widget;
	// Use this for initialization
	void Start () {
		widget = GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {
		// Eases towards transparent while at a station and opaque everywhere else. Each frame it
		// covers a fraction of the remaining gap.
		widget.alpha = Mathf.Lerp(widget.alpha,Train.player.currentStation? 0 : 1,Time.deltaTime);
	}
}
