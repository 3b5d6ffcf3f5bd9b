/*
 * Plays textures as a one-shot flipbook on a UITexture. After Play it waits delay seconds, then
 * advances speed frames per second until past the last one; for example, 5 textures at speed 10
 * take about half a second.
 */
using UnityEngine;

public class UITextureAnimator : MonoBehaviour {

	public Texture2D[] textures;
	public float delay;
	public float speed;
	float frame;
	UITexture tex;
	bool isPlaying;
	float lastFinish;
	
	// Use this for initialization
	void Start () {
		tex = GetComponent<UITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlaying){
			if(Time.timeSinceLevelLoad>(lastFinish + delay)){
				tex.mainTexture = textures[(int)frame];

				frame+=Time.deltaTime*speed;

				if(frame>=textures.Length){
					isPlaying = false;
				}
			}
		}
	}
	public void Play(){
		isPlaying = true;
		frame = 0;
		lastFinish = Time.timeSinceLevelLoad;
		
	}
}
