/*
 * Each frame turns the listed objects on while the menu's state equals showOnlyOn, and off in
 * every other state.
 */
using UnityEngine;

public class NGameMenuStateShower : MonoBehaviour {
	public NGameMenu.NGameMenuState showOnlyOn;
	public GameObject[] objects;

	// Update is called once per frame
	void Update () {
		if (NGameMenu.Instance.State == showOnlyOn){
			foreach (var item in objects)
			{
				item.SetActive(true);
			}
		}else{
			foreach (var item in objects)
			{
				item.SetActive(false);
			}
		}
	}
}
