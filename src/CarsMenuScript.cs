using UnityEngine;
using UnityEngine.UI;

public class CarsMenuScript : MonoBehaviour {

	//FOR GALLERY
	public GameObject[] carButtonGameObjects;
	//FOR GALLERY


	//FOR BLACK PANEL
	public GameObject blackTRPanel;
	//FOR BLACK PANEL

	//FOR BUY CAR PANEL
	public GameObject buyCarPanel;
	public Button buyCarYesBtn;
	public Text buyCarPriceText;
	public GameObject buyCarNotEnoughCoinTextGO;
	public GameObject arrowToStoreGO;
	//FOR BUY CAR PANEL

	//FOR COIN TEXT
	public CoinUIScript coinUIScr;
	//FOR COIN TEXT

	//FOR HORIZONTAL SCROLLING
	public RectTransform galleryRTransform;
	//FOR HORIZONTAL SCROLLING
	private int carButtonID;
	private string carGameObjectNameToLoad;
	private GameObject carPrefab;
	private bool isLock = true;

	private int buyCoinValue;
	private GameObject lockImageObject;
	private GameObject buttonPricePanel;
	private GameObject offBannerGO;

	CarButtonScript CarButtonScr;


	//FOR GALLERY
	// Use this for initialization
	void Start () {
		Vector3 newPosition = galleryRTransform.localPosition;
		int lastPlayedCarID = OptionsStorageManager.optionsSave.lastPlayedCar;
		// Each gallery slot is 544 units wide, so slot 2 shifts the row left by 1088.
		// lastPlayedCar is a 0-based slot, not a carButtonID.
		newPosition.x -= lastPlayedCarID * 544f;
		galleryRTransform.localPosition = newPosition;
	}	
	//FOR GALLERYEND


	//FOR BACK BUTTON
	public void OnBackButtonClick(){
		SFX.PlayClickSound ();
		//save the newPosition to file
		float newPositionVal = Mathf.Abs (galleryRTransform.anchoredPosition.x) / 544;
		// Rounding snaps a mid-scroll position to the nearest slot. For example, x = -1200 gives
		// 2.21, which is saved as 2.
		newPositionVal = Mathf.Round (newPositionVal);
		OptionsStorageManager.optionsSave.lastPlayedCar = (int)newPositionVal;
		GeneralScript.loadScriptInstance.LoadStagesScene ();
	}
	//FOR BACK BUTTON END


	//TO BE CALLED BY THE CAR BUTTONS
	public void OnCarButtonClick(int BtnId){
		SFX.PlayClickSound ();
		carButtonID = BtnId;

		isLock = GameStorageManager.gameSave.carsList [carButtonID-1].isLock;


		// The tile's settings are copied into fields so the buy panel callbacks can act on this
		// car later.
		CarButtonScr = carButtonGameObjects [carButtonID - 1].GetComponent<CarButtonScript> ();
		carGameObjectNameToLoad=   CarButtonScr.carGameObjectNameToLoad;
		carPrefab =  CarButtonScr.carPrefab;
		buyCoinValue = CarButtonScr.buyCoinValue;
		lockImageObject = CarButtonScr.lockImageObject;
		buttonPricePanel = CarButtonScr.buttonPricePanel;
		offBannerGO = CarButtonScr.offBannerGO;
		//the car is not locked, so load the scene
		if (!isLock) {
			SFX.PlayClickSound ();

			GeneralScript.gameManagementInstance.selectedCarName = carGameObjectNameToLoad;
			GeneralScript.gameManagementInstance.selectedCarID=carButtonID;
			GeneralScript.gameManagementInstance.selectedCarPrefab=carPrefab;


			//save the newPosition to file
			float newPositionVal = Mathf.Abs (galleryRTransform.anchoredPosition.x) / 544;
			newPositionVal = Mathf.Round (newPositionVal);
			OptionsStorageManager.optionsSave.lastPlayedCar = (int)newPositionVal;

			GeneralScript.loadScriptInstance.LoadCustomizeScene ();
		}

		//the car is locked, show buy panel
		else if (isLock) {
			blackTRPanel.SetActive (true);
			buyCarPanel.SetActive (true);
			buyCarPriceText.text = string.Empty + buyCoinValue;

			// One panel serves every locked car, so its state is reset before the coin check.
			buyCarYesBtn.interactable = true;
			buyCarNotEnoughCoinTextGO.SetActive (false);
			arrowToStoreGO.SetActive (false);

			// A price equal to the coins still allows the purchase. Only a shortfall disables Yes.
			if (buyCoinValue > GeneralScript.resourcesManagementInstance.GetCoinNumber ()) {
				buyCarYesBtn.interactable = false;
				buyCarNotEnoughCoinTextGO.SetActive (true);
				arrowToStoreGO.SetActive (true);
			}
		}
	}
	//TO BE CALLED BY THE CAR BUTTONS

	//FUNCTIONS TO CALL FROM BUY CAR PANEL
	public void OnBuyCarNoButttonClick(){
		SFX.PlayClickSound ();
		blackTRPanel.SetActive (false);
		buyCarPanel.SetActive (false);
		arrowToStoreGO.SetActive (false);
	}
		
	/// <summary>
	/// This acts on the car from the last OnCarButtonClick and reads the fields it set. That method
	/// only enables Yes when the coins cover the price.
	/// </summary>
	public void OnBuyCarYesButttonClick(){
		SFX.PlayClickSound ();
		//save the coins afterwards
		int newCoinNumber = GeneralScript.resourcesManagementInstance.GetCoinNumber () - buyCoinValue;
		GeneralScript.resourcesManagementInstance.SetCoinNumber (newCoinNumber);
		coinUIScr.ResetCoinUIText ();

		//set the the lock objects and the click interactivity
		lockImageObject.SetActive (false);
		buttonPricePanel.SetActive (false);
		offBannerGO.SetActive (false);

		GameSave tmpGameSave = GameStorageManager.gameSave;
		// This is built after SetCoinNumber, so the written save already holds the spent coins.
		tmpGameSave.resourcesSave = new ResourcesSave (GeneralScript.resourcesManagementInstance.GetCoinNumber (),GeneralScript.resourcesManagementInstance.GetNitroNumber());
		tmpGameSave.carsList [carButtonID-1].isLock = false;

		GeneralScript.gameManagementInstance.SaveOnBuyOneObject (tmpGameSave);

		blackTRPanel.SetActive (false);
		buyCarPanel.SetActive (false);

	}
	//FUNCTIONS TO CALL FROM BUY CAR PANEL END
}
