/*
 * Leaves the tutorial for the depot menu. Click starts the coroutine, which runs up to its first
 * yield before scene 0 is requested, and keeps the object alive across the load. It then waits
 * each frame for a MainMenu and its depo, calls PlayButton on it, and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class UITutorialDepoButton : MonoBehaviour {
	UIWidget widget;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void Click(){
		StartCoroutine(ToDepo());
		Application.LoadLevel(0);
	}
	IEnumerator ToDepo(){
		Debug.Log("going to depo");
		transform.SetParent(null);
		Destroy(widget);
		DontDestroyOnLoad(gameObject);
		// If a load is already under way at that moment, the coroutine yields once and ends
		// without pressing Play.
		if(Application.isLoadingLevel){
			yield return null;
		}else{
			Debug.Log("finding mm");
			MainMenu mm = FindObjectOfType<MainMenu>();
			while(!mm){
				mm = FindObjectOfType<MainMenu>();
				yield return null;
			}
			DepoController dc = mm.depo;
			Debug.Log("finding dc");
			while(!dc){
				dc = mm.depo;
				yield return null;
			}
			if(mm && mm.depo){
				Debug.Log("depo loaded, going to garage");
				mm.PlayButton();
				Destroy(gameObject);
			}else{
				yield return null;
			}
		}
	}
}
