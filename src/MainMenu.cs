/*
 * Runs the menu as three screens, StartScreen, Garage and Map, switched by ChangeMode, which shows
 * the matching panel and refreshes the play and buy buttons. Play moves forward (StartScreen to
 * Garage to Map, then loads scene 1) and Back moves one step back. Buy asks the DepoController
 * found in Start to purchase the selected train or level. A train or level pick goes to the depo
 * first, then the buttons are refreshed from the depo's current indices, then the picked button is
 * dimmed.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public static MainMenu Instance;
	public MenuMode mode;
	public enum MenuMode{
		StartScreen,
		Garage,
		Map,
	}
	public UILabel buyLabel;
	public UIWidget buyButton;
	public UIWidget playButton;

	public UIWidget garage;
	public UIWidget map;
	public UIWidget startScreen;
	public UIButton[] garageButtons;
	public UIButton[] mapButtons;
	
	[HideInInspector]
	public DepoController depo;
	void Awake () {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		// depo must be found before ChooseTrain0 and ChooseLevel0, which call into it, so the menu
		// starts with train 0 and level 0 selected.
		depo = FindObjectOfType<DepoController>();
		ChangeMode(MenuMode.StartScreen);
		ChooseTrain0();
		ChooseLevel0();
		UpdatePlayBuyButton();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void ChangeMode(MenuMode newMode){
		mode = newMode;
		garage.gameObject.SetActive(mode == MenuMode.Garage);
		map.gameObject.SetActive(mode == MenuMode.Map);
		startScreen.gameObject.SetActive(mode == MenuMode.StartScreen);
		UpdatePlayBuyButton();
	}
	/// <summary>
	/// In Garage or Map, a locked selection hides Play and shows Buy with its price from the depo's
	/// price arrays; on the start screen both buttons are hidden.
	/// </summary>
	void UpdatePlayBuyButton(){
		if(mode == MenuMode.Garage){
			if(Stats.IsTrainAvailable(depo.currentTrainNum)){
				playButton.gameObject.SetActive(true);
				buyButton.gameObject.SetActive(false);
			}else{
				playButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
				buyLabel.text = depo.trainPrices[depo.currentTrainNum].ToString();
			}
		}else if(mode == MenuMode.Map){
			if(Stats.IsLevelAvailable(depo.currentLevelNum)){
				playButton.gameObject.SetActive(true);
				buyButton.gameObject.SetActive(false);
			}else{
				playButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
				buyLabel.text = depo.levelPrices[depo.currentLevelNum].ToString();
			}
		}else if(mode == MenuMode.StartScreen){
			buyButton.gameObject.SetActive(false);
			playButton.gameObject.SetActive(false);
		}
	}
	public void PlayButton(){
		SoundPlayer.Instance.PlayClick();
		if(mode == MenuMode.StartScreen){
			// On a first run the garage and map are skipped, and spawner index -1 is stored before
			// scene 1 loads.
			if(Tutorial.isFirstTime){
				TrainSpawnManager.currentSpawner = -1;
				Application.LoadLevel(1);
			}else{
				ChangeMode(MenuMode.Garage);
			}
		}else if(mode == MenuMode.Garage){
				ChangeMode(MenuMode.Map);	
		}else if(mode == MenuMode.Map){
				Application.LoadLevel(1);
		}
	}
	public void BackButton(){
		SoundPlayer.Instance.PlayClick();
		if(mode == MenuMode.Garage){
			ChangeMode(MenuMode.StartScreen);
		}else if(mode == MenuMode.Map){
			ChangeMode(MenuMode.Garage);
		}
	}
	public void BuyButton(){
		SoundPlayer.Instance.PlayClick();
		if(mode == MenuMode.Garage){
			depo.BuyTrain(depo.currentTrainNum);
		}else if(mode == MenuMode.Map){
			depo.BuyLevel(depo.currentLevelNum);
		}
		UpdatePlayBuyButton();
	}
		/// <summary>
		/// The selected button gets alpha 0.5 and every other button alpha 1, and the RGB values
		/// stay as they are.
		/// </summary>
		void SelectTrain(int i){
		SoundPlayer.Instance.PlayClick();
		foreach(UIButton ub in garageButtons){
			ub.defaultColor = new Color(ub.defaultColor.r,ub.defaultColor.g,ub.defaultColor.b,1);
		}
		garageButtons[i].defaultColor = new Color(garageButtons[i].defaultColor.r,garageButtons[i].defaultColor.g,garageButtons[i].defaultColor.b,0.5f);
	}
	void SelectLevel(int i){
		SoundPlayer.Instance.PlayClick();
		foreach(UIButton ub in mapButtons){
			ub.defaultColor = new Color(ub.defaultColor.r,ub.defaultColor.g,ub.defaultColor.b,1);
		}
		mapButtons[i].defaultColor = new Color(mapButtons[i].defaultColor.r,mapButtons[i].defaultColor.g,mapButtons[i].defaultColor.b,0.5f);
	}
	/// <summary>
	/// These are parameterless wrappers, one per index. depo.ChooseTrain runs first because
	/// UpdatePlayBuyButton reads depo.currentTrainNum.
	/// </summary>
	public void ChooseTrain0(){
		depo.ChooseTrain(0);
		UpdatePlayBuyButton();
		SelectTrain(0);
	}
	public void ChooseTrain1(){
		depo.ChooseTrain(1);
		UpdatePlayBuyButton();
		SelectTrain(1);
	}
	public void ChooseTrain2(){
		depo.ChooseTrain(2);
		UpdatePlayBuyButton();
		SelectTrain(2);
	}
	public void ChooseLevel0(){
		depo.ChooseLevel(0);
		UpdatePlayBuyButton();
		SelectLevel(0);
	}
	public void ChooseLevel1(){
		depo.ChooseLevel(1);
		UpdatePlayBuyButton();
		SelectLevel(1);
	}
	public void ChooseLevel2(){
		depo.ChooseLevel(2);
		UpdatePlayBuyButton();
		SelectLevel(2);
	}
}
