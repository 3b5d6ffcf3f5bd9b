/*
 * Flashes the label green when its number rises and red when it falls, then eases the color back
 * to the starting color for as long as the text stays the same. Text that doesn't parse as an int
 * leaves the color unchanged.
 */
using UnityEngine;

public class UICoinsLabelColorer : MonoBehaviour {

	Color defaultColor;
	string lastValue;
	int lastIntValue;
	UILabel label;
	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel>();
		defaultColor = label.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(label.text != lastValue){
			int newVal;
			if(int.TryParse(label.text, out newVal)){
				if(newVal!=lastIntValue){
					if(newVal>lastIntValue){
						label.color = Color.green;
					}else{
						label.color = Color.red;
					}
					lastIntValue = newVal;
				}
			}
			lastValue = label.text;
		}else{
			label.color = Color.Lerp(label.color,defaultColor,RealTime.deltaTime);
		}
	}
}
