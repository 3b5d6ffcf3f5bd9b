/*
 * Runs one level: it tracks the passenger goal, tickets and the money display, and each frame
 * reports a win or a loss to NGameMenu. Instance finds or creates a single controller. The
 * passenger totals and the release checks add up over a cached list of TrainPassangersHolder,
 * which UpdateHolders fills from the scene. StartTrain and StopTrain switch canMove on every train
 * in the trains array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Looks in order at the cached field, then at a controller already in the scene, and otherwise
	/// creates a new object named "_GameController".
	/// </summary>
	public static GameController Instance
	{
		get
		{
			if (_instance)
			{
				return _instance;
			}
			GameController gameController = FindObjectOfType<GameController>();
			if (gameController)
			{
				_instance = gameController;
			}
			else
			{
				_instance = Utils.CreateEmpty(null).gameObject.AddComponent<GameController>();
				_instance.name = "_GameController";
			}
			return _instance;
		}
	}

	/// <summary>
	/// A spawner index of -1 means the tutorial goal is used. Any other index reads
	/// passangersTransferedToWin, so that array needs an entry for each spawner index.
	/// </summary>
	public int currentpassangersTransferedToWin
	{
		get
		{
			if (TrainSpawnManager.currentSpawner == -1)
			{
				return tutorialPassangersTransferedToWin;
			}
			return passangersTransferedToWin[TrainSpawnManager.currentSpawner];
		}
	}

	/// <summary>
	/// Like passangersMaxCount and passangersToExitCount, this needs holders to be filled by
	/// UpdateHolders or GetNearestTarget first. A null list throws in the foreach.
	/// </summary>
	public int passangersCountTotal
	{
		get
		{
			int total = 0;
			foreach (TrainPassangersHolder holder in holders)
			{
				total += holder.count;
			}
			return total;
		}
	}

	public int passangersMaxCount
	{
		get
		{
			int total = 0;
			foreach (TrainPassangersHolder holder in holders)
			{
				total += holder.capacity;
			}
			return total;
		}
	}

	public int passangersToExitCount
	{
		get
		{
			int total = 0;
			foreach (TrainPassangersHolder holder in holders)
			{
				total += holder.passangersForRelease.Count;
			}
			return total;
		}
	}

	public bool IsTrainStopped
	{
		get
		{
			// The train counts as stopped once its speed drops below 0.1.
			return Train.player.trainController.speed < 0.1f;
		}
	}

	/// <summary>
	/// Takes each holder's target for pos, sorts them by distance to pos and returns the nearest.
	/// It fills holders first if they are null.
	/// </summary>
	public Transform GetNearestTarget(Vector3 pos)
	{
		if (holders == null)
		{
			UpdateHolders();
		}
		List<Transform> targets = new List<Transform>();
		foreach (TrainPassangersHolder holder in holders)
		{
			targets.Add(holder.GetTarget(pos));
		}
		targets.Sort(new Utils.TransformDistanceCompararer(pos));
		return targets[0];
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Does nothing until an NGameMenu exists, because both end checks read its State.
		if (!NGameMenu.Instance)
		{
			return;
		}
		if (passangersCountLabel)
		{
			passangersCountLabel.text = passangersTransfered + "/" + currentpassangersTransferedToWin;
		}
		if (moneyLabel)
		{
			moneyLabel.text = Stats.Money.ToString();
			// The floating delta appears only when money drops. For example, lastMoney 500 and
			// Money 450 show "-50" and restart every tween on the label.
			if (Stats.Money < lastMoney)
			{
				moneyTweensLabel.text = (Stats.Money - lastMoney).ToString();
				moneyTweensLabel.gameObject.SetActive(true);
				if (moneyTweens == null)
				{
					moneyTweens = moneyTweensLabel.GetComponents<UITweener>();
				}
				foreach (UITweener tween in moneyTweens)
				{
					tween.ResetToBeginning();
					tween.PlayForward();
				}
			}
			// This is updated every frame, so each drop in money shows only once.
			lastMoney = Stats.Money;
		}
		// Both end checks only act in the Play state. The lost check runs first in the same
		// frame. If OnLost leaves State at Play, the won check can still fire.
		if (tickets >= maxTickets && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
		{
			NGameMenu.Instance.OnLost();
		}
		if (passangersTransfered >= currentpassangersTransferedToWin && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
		{
			if (Tutorial.isFirstTime)
			{
				Tutorial.isFirstTime = false;
			}
			NGameMenu.Instance.OnWon();
		}
	}

	public void UpdateHolders()
	{
		// Replaces the list with every holder in the scene right now. Call it again after holders
		// are created or destroyed.
		holders = new List<TrainPassangersHolder>(FindObjectsOfType<TrainPassangersHolder>());
	}

	public void StopTrain()
	{
		Debug.Log("train stopped");
		foreach (Train train in trains)
		{
			train.canMove = false;
		}
		// Also sets the player's throttle input to zero, so the train doesn't keep moving under
		// its own controller.
		Train.player.trainUserController.vertical = 0f;
	}

	/// <summary>
	/// Returns the TrainSpawner whose transform is closest to pos.
	/// </summary>
	private TrainSpawner GetSpawner(Vector3 pos)
	{
		List<Transform> spawners = new List<Transform>();
		foreach (TrainSpawner spawner in FindObjectsOfType<TrainSpawner>())
		{
			spawners.Add(spawner.transform);
		}
		spawners.Sort(new Utils.TransformDistanceCompararer(pos));
		return spawners[0].GetComponent<TrainSpawner>();
	}

	public void StartTrain()
	{
		foreach (Train train in trains)
		{
			train.canMove = true;
		}
	}

	public void GoToDepo()
	{
		// Loads the scene whose build index is one below the current one.
		Application.LoadLevel(Application.loadedLevel - 1);
	}

	public void MarkAllHoldersToRelease()
	{
		foreach (TrainPassangersHolder holder in holders)
		{
			holder.MarkPassangersForRelease();
		}
	}

	/// <summary>
	/// Returns true at the first holder that still has passengers marked for release.
	/// </summary>
	public bool HasAnyHoldersToRelease()
	{
		foreach (TrainPassangersHolder holder in holders)
		{
			if (holder.passangersForRelease.Count > 0)
			{
				return true;
			}
		}
		return false;
	}

	public void OffButton()
	{
		ButtonCamera.SetActive(false);
	}

	public void OnButton()
	{
		ButtonCamera.SetActive(true);
	}

	public void ActivateCameras()
	{
		CamerasTrain.Instance.ActivateCams();
	}

	private static GameController _instance;

	public UILabel passangersCountLabel;

	public UILabel moneyLabel;

	public UILabel moneyTweensLabel;

	public GameObject ButtonCamera;

	private UITweener[] moneyTweens;

	public int tickets;

	public int maxTickets;

	public int passangersTransfered;

	public int tutorialPassangersTransferedToWin;

	public int[] passangersTransferedToWin;

	public int vagonCount;

	public Train[] trains;

	private List<TrainPassangersHolder> holders;

	private float lastMoney;
}
