/*
 * Stores progress in PlayerPrefs (passenger total, money and per-index unlock flags) and saves
 * every write at once. Index 0 counts as unlocked without a stored flag.
 */
using UnityEngine;

public static class Stats {
	public static int TotalPassangers{
		get{return PlayerPrefs.GetInt("TotalPassangers",0);}
		set{
			PlayerPrefs.SetInt("TotalPassangers",value);
			PlayerPrefs.Save();
		}
	}
	public static int Money{
		get{return PlayerPrefs.GetInt("Money",0);}
		set{
			PlayerPrefs.SetInt("Money",value);
			PlayerPrefs.Save();
		}
	}
	public static bool IsTrainAvailable(int i){
		if(i==0){
			return true;
		}
		// The key is "TrainAvailable_" plus the index, such as "TrainAvailable_2"; a missing key
		// reads as 0, meaning locked.
		return PlayerPrefs.GetInt("TrainAvailable_"+i,0)!=0;
	}
	public static void MakeTrainAvailable(int i){
		PlayerPrefs.SetInt("TrainAvailable_"+i,1);
		PlayerPrefs.Save();
	}
	public static bool IsLevelAvailable(int i){
		if(i==0){
			return true;
		}
		return PlayerPrefs.GetInt("LevelAvailable_"+i,0)!=0;
	}
	public static void MakeLevelAvailable(int i){
		PlayerPrefs.SetInt("LevelAvailable_"+i,1);
		PlayerPrefs.Save();
	}
}
