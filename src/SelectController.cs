/*
 * Drives the train selection screen. It shows the money and the unlock cost, swings the camera
 * between two trains and saves the chosen train to PlayerPrefs "currentTrain" as 0 or 1. The
 * second train is selectable only when Money is at least needScores; otherwise a lock tween plays
 * and the play button is disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectController : MonoBehaviour
{
	private void Start()
	{
		// Raises negative money to 0. A "screenshot" build type sets it to 1500.
		if (Stats.Money < 0)
			Stats.Money = 0;
		if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
			Stats.Money = 1500;

		Scores.text = string.Empty + Stats.Money;
		needUnlock.text = string.Empty + needScores;

		locked = false;
		// Every visit to the screen starts with the first train selected.
		PlayerPrefs.SetInt("currentTrain", 0);
		PlayerPrefs.Save();

		// The play button becomes usable after 3 seconds.
		Invoke("ActivatePlay", 3f);
	}

	private void ActivatePlay()
	{
		PlayGameButton.enabled = true;
	}

	private void Update()
	{
	}

	public void ChangeTrain()
	{
		// i starts at 1, so the first call flips it to -1 and shows train 2, and the next call
		// goes back to train 1.
		this.i *= -1;
		CDebug.Log("GG = " + this.i, null);
		if (this.i < 0)
		{
			this.MainCam.delay = 0f;
			this.MainCam.from = this.MainCam.transform;
			this.MainCam.to = this.LookTrain_2;
			this.MainCam.ResetToBeginning();
			this.MainCam.PlayForward();
			this.AccessTrain();
		}
		else
		{
			this.Lock.enabled = false;
			this.MainCam.delay = 0f;
			this.MainCam.from = this.MainCam.transform;
			this.MainCam.to = this.LookTrain_1;
			this.MainCam.ResetToBeginning();
			this.MainCam.PlayForward();
			this.PlayGameButton.enabled = true;
			// The lock fades back out only if it was shown for the second train.
			if (this.locked)
			{
				this.Lock.PlayReverse();
			}
			PlayerPrefs.SetInt("currentTrain", 0);
			PlayerPrefs.Save();
		}
	}

	private void AccessTrain()
	{
		if (Stats.Money >= this.needScores)
		{
			PlayerPrefs.SetInt("currentTrain", 1);
			PlayerPrefs.Save();
			this.PlayGameButton.enabled = true;
			this.locked = false;
		}
		else
		{
			this.Lock.ResetToBeginning();
			this.Lock.PlayForward();
			this.locked = true;
			this.PlayGameButton.enabled = false;
		}
	}

	public void OnMainScreen()
	{
		CustomLevelLoader.LoadLevel("menu");
	}

	[Header("Общие параметры интерфейса:")]
	public UILabel Scores;

	public TweenAlpha Lock;

	public UILabel needUnlock;

	public UISprite PlayGameButton;

	[Header("Движения камеры:")]
	public TweenTransform MainCam;

	public Transform LookTrain_1;

	public Transform LookTrain_2;

	[Header("Сколько очков нужно чтобы разблокировать поезд:")]
	public int needScores;

	private bool locked;

	private int i = 1;
}
