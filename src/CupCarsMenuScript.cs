/*
 * Drives a car-selection menu. Clicking an unlocked car stores it as the selected car and loads
 * the customize scene; clicking a locked one opens a purchase panel. OnCarButtonClick caches the
 * clicked button's data in fields, and the Yes handler reads them later, so a purchase depends on
 * an earlier car click. Buying deducts coins, hides the button's lock visuals, marks the car
 * unlocked in the save and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CupCarsMenuScript : MonoBehaviour {
	public GameObject[] carButtonGameObjects;
	public GameObject blackTRPanel, buyCarPanel;
	public Button buyCarYesBtn;
	public Text buyCarPriceText;
	public GameObject buyCarNotEnoughCoinTextGO, arrowToStoreGO;
	public CoinUIScript coinUIScr;
	public RectTransform galleryRTransform;

	int carButtonID;
	string 		carGameObjectNameToLoad;
	GameObject 	carPrefab;
	int 		buyCoinValue;
	GameObject 	lockImageObject, buttonPricePanel, offBannerGO;
	CarButtonScript CarButtonScr;
	bool isLock = true;

	void Start () {
	}

	public void OnBackButtonClick()
	{
		SFX.PlayClickSound();
		GeneralScript.loadScriptInstance.LoadStagesScene ();
	}

	public void OnCarButtonClick (int BtnId)
	{
		SFX.PlayClickSound ();

		// BtnId is 1-based: BtnId 1 reads carButtonGameObjects[0].
		CarButtonScr = carButtonGameObjects[BtnId - 1].GetComponent<CarButtonScript>();
		carButtonID = CarButtonScr.carButtonID;
		// Lock state comes from the save, indexed with the button's own 1-based carButtonID, not
		// from the button itself.
		isLock = GameStorageManager.gameSave.carsList [carButtonID - 1].isLock;
		carGameObjectNameToLoad = CarButtonScr.carGameObjectNameToLoad;
		carPrefab = CarButtonScr.carPrefab;
		buyCoinValue = CarButtonScr.buyCoinValue;
		lockImageObject = CarButtonScr.lockImageObject;
		buttonPricePanel = CarButtonScr.buttonPricePanel;
		offBannerGO = CarButtonScr.offBannerGO;

		if (!isLock) 
		{
			SFX.PlayClickSound ();
			GeneralScript.gameManagementInstance.selectedCarName = carGameObjectNameToLoad;
			GeneralScript.gameManagementInstance.selectedCarID 	 = carButtonID;
			GeneralScript.gameManagementInstance.selectedCarPrefab = carPrefab;
			GeneralScript.loadScriptInstance.LoadCustomizeScene ();
		}
		else if (isLock) 
		{
			// The panel's controls are reset on every opening because an earlier opening may have
			// disabled Yes.
			blackTRPanel.SetActive (true);
			buyCarPanel.SetActive (true);
			buyCarPriceText.text =  "" + buyCoinValue;
			buyCarYesBtn.interactable = true;
			buyCarNotEnoughCoinTextGO.SetActive (false);
			arrowToStoreGO.SetActive (false);

			// For example, a price of 500 with 300 coins disables Yes and shows the store arrow,
			// while a price equal to the balance stays buyable.
			if (buyCoinValue > GeneralScript.resourcesManagementInstance.GetCoinNumber ()) 
			{
				buyCarYesBtn.interactable = false;
				buyCarNotEnoughCoinTextGO.SetActive (true);
				arrowToStoreGO.SetActive (true);
			}
		}
	}

	public void OnBuyCarNoButttonClick()
	{
		SFX.PlayClickSound();
		blackTRPanel.SetActive(false);
		buyCarPanel.SetActive(false);
		arrowToStoreGO.SetActive (false);
	}

	public void OnBuyCarYesButttonClick()
	{
		SFX.PlayClickSound ();
		// This handler does not compare balance and price; it assumes Yes is only clickable when
		// the earlier check passed.
		int coinBalance = GeneralScript.resourcesManagementInstance.GetCoinNumber () - buyCoinValue;
		GeneralScript.resourcesManagementInstance.SetCoinNumber (coinBalance);
		coinUIScr.ResetCoinUIText ();
		lockImageObject.SetActive(false);
		buttonPricePanel.SetActive(false);
		offBannerGO.SetActive (false);

		GameSave _gameSave = GameStorageManager.gameSave;
		// Resources are rebuilt from the balance after the deduction, so the save holds the new
		// coin count.
		_gameSave.resourcesSave = new ResourcesSave 
			(GeneralScript.resourcesManagementInstance.GetCoinNumber (), 
			 GeneralScript.resourcesManagementInstance.GetNitroNumber ()
			);
		_gameSave.carsList [carButtonID - 1].isLock = false;
		GeneralScript.gameManagementInstance.SaveOnBuyOneObject (_gameSave);

		blackTRPanel.SetActive(false);
		buyCarPanel.SetActive(false);

	}
}
