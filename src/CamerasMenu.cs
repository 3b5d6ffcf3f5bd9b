/*
 * Cycles the menu cameras every 8 seconds, fading in a black screen half a second before each
 * switch. On the very first run it enables the play sprite and saves a firstLaunch flag.
 */
using System;
using UnityEngine;

[Serializable]
public class CamerasMenu : MonoBehaviour
{
	private void Start()
	{
		InvokeRepeating("ChangeCam", 8f, 8f);
		InvokeRepeating("EnableBlack", 7.5f, 8f);
		i = 0;
		firstLaunch = PlayerPrefs.GetInt("firstLaunch", 0);
		if (firstLaunch == 0)
		{
			PlayGame.enabled = true;
			PlayerPrefs.SetInt("firstLaunch", 1);
			PlayerPrefs.Save();
		}
	}

	private void EnableBlack()
	{
		BlackScreen.ResetToBeginning();
		BlackScreen.PlayForward();
	}

	private void ChangeCam()
	{
		// Moves to the next camera and wraps to index 0 after the last one, so three cameras run
		// 0→1→2→0.
		if (i < Cameras.Length - 1)
		{
			Cameras[i].SetActive(false);
			Cameras[++i].SetActive(true);
		}
		else
		{
			Cameras[i].SetActive(false);
			Cameras[i = 0].SetActive(true);
		}
	}

	public void LaunchGame()
	{
		// Uses the value read in Start, so the whole first session loads Berlin.
		if (firstLaunch == 0)
		{
			CustomLevelLoader.LoadLevel("Berlin");
		}
		else
		{
			CustomLevelLoader.LoadLevel("selectTrain");
		}
	}

	public GameObject[] Cameras;

	public TweenAlpha BlackScreen;

	public UISprite PlayGame;

	private int i;

	private int firstLaunch;
}
