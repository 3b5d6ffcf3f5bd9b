/*
 * Runs the depot showroom. Selecting a train or level records the index and shows a preview, and
 * passes the index to TrainSpawnManager only when Stats reports it unlocked. Buying spends
 * Stats.Money, unlocks the index in Stats, then selects it again so the new unlock reaches
 * TrainSpawnManager. A preview is either a swapped texture or a live train instance with its
 * driving parts switched off.
 */
using UnityEngine;
using System.Collections.Generic;


public class DepoController : MonoBehaviour {
	public bool textureMode;
	public bool spawnVagons;
	public int currentLevelNum;
	public int currentTrainNum;
	public int currentPassangersCapacity;
	public int[] trainPrices;
	public int[] levelPrices;
	public List<Train> trainPrefabs;
	public List<Train> vagonPrefabs;
	public Texture2D[] levelTextures;

	public UITexture levelImageHolder;
	public Texture2D[] trainTextures;
	public UITexture trainTextureHolder;
	public Train currentTrain;
	public Train currentVagon;


	/// <summary>
	/// currentTrainNum changes even for a locked train, so the preview and the shown price follow
	/// the selection while the spawn choice stays on the last unlocked train.
	/// </summary>
	public void ChooseTrain(int i){
		currentTrainNum = i;
		SpawnTrain(i);
		if(Stats.IsTrainAvailable(i)){
			TrainSpawnManager.currentPrefab = i;
		}
	}
	public void ChooseLevel(int i){
		currentLevelNum = i;
		ShowLevelImage(i);
		if(Stats.IsLevelAvailable(i)){
			TrainSpawnManager.currentSpawner = i;
		}
	}
	public void BuyTrain(int i){
		// The price is read at the selected index, and the purchase goes through only if the money
		// left afterwards stays above zero.
		if(Stats.Money-trainPrices[currentTrainNum]>0){
			Stats.Money-=trainPrices[currentTrainNum];
			Stats.MakeTrainAvailable(i);
			ChooseTrain(i);
		}
	}
	public void BuyLevel(int i){
		if(Stats.Money-levelPrices[currentLevelNum]>0){
			Stats.Money-=levelPrices[currentLevelNum];
			Stats.MakeLevelAvailable(i);
			ChooseLevel(i);
		}
	}

	void SpawnTrain(int i){
		if(textureMode){
			trainTextureHolder.mainTexture = trainTextures[i];
		}else{
			// DestroyImmediate removes the old preview at once, so it is gone before the new model
			// appears at the same spot.
			if(currentTrain){
				DestroyImmediate(currentTrain.gameObject);
			}
			if(currentVagon){
				DestroyImmediate(currentVagon.gameObject);
			}
			currentTrain = (Train)Instantiate(trainPrefabs[i],transform.position,transform.rotation);
			// The train's behaviour, route following, controls, camera and lights are switched off
			// so the instance stays a still model in the depot.
			currentTrain.enabled = false;
			currentTrain.GetComponent<RouteFollower>().enabled = false;
			currentTrain.GetComponentInChildren<TrainPassangersHolder>().enabled = false;
			currentTrain.GetComponentInChildren<TrainUserControls>().enabled = false;
			currentTrain.GetComponentInChildren<TrainController>().enabled = false;
			currentTrain.GetComponentInChildren<Camera>().gameObject.SetActive(false);
			currentTrain.GetComponentInChildren<TrainLights>().gameObject.SetActive(false);
			if(spawnVagons){
				// The wagon is placed at the train's vagonLink so it sits coupled behind the
				// preview.
				currentVagon = (Train)Instantiate(vagonPrefabs[i],currentTrain.vagonLink.position,currentTrain.vagonLink.rotation);
				currentVagon.enabled = false;
				currentVagon.GetComponent<RouteFollower>().enabled = false;
				currentVagon.GetComponentInChildren<TrainPassangersHolder>().enabled = false;
				currentVagon.GetComponentInChildren<TrainController>().enabled = false;
			}
		}
	}
	void ShowLevelImage(int i){
		levelImageHolder.mainTexture = levelTextures[i];
	}
}
