using UnityEngine;
using UnityEngine.UI;

public class StagesMenuScript : MonoBehaviour
{
	public GameObject[] StageButtonGameObjects;

	public GameObject blackTRPanel;
	public GameObject buyStagePanel;
	public Button buyStageYesBtn;
	public Text buyStagePriceText;
	public GameObject buyStageNotEnoughCoinTextGO;
	public GameObject arrowToStoreGO;

	public CoinUIScript coinUIScr;

	public RectTransform galleryRTransform;

	int stageButtonID;
	string stageSceneNameToLoad;
	int buyCoinValue;
	bool isLock = true;
	GameObject lockImageObject;
	GameObject buttonPricePanel;
	GameObject offBannerGO;
	StageButtonScript StageButtonScr;

	void Start()
	{
		Vector3 pos = galleryRTransform.localPosition;
		var lastPlayedStage = OptionsStorageManager.optionsSave.lastPlayedStage;
		// Each stage page is 544 units wide. For example, lastPlayedStage 3 shifts the gallery
		// left by 1632 so it opens on that stage.
		pos.x = pos.x - lastPlayedStage * 544;
		galleryRTransform.localPosition = pos;
	}

	public void OnBackButtonClick()
	{
		SFX.PlayClickSound();

		// This reverses the offset from Start. Rounding snaps a half-scrolled gallery to the
		// nearest page, so x = -1600 gives 2.94 and stores 3.
		float f = Mathf.Abs(galleryRTransform.anchoredPosition.x) / 544;
		f = Mathf.Round(f);
		OptionsStorageManager.optionsSave.lastPlayedStage = (int)f;

		GeneralScript.loadScriptInstance.LoadBackToMainMenuScene();
	}

	public void OnStageButtonClick(int BtnId)
	{
		SFX.PlayClickSound();

		stageButtonID = BtnId;
		// BtnId is 1-based, and both stagesList and StageButtonGameObjects must list stages in
		// button order.
		isLock = GameStorageManager.gameSave.stagesList[stageButtonID - 1].isLock;
		StageButtonScr = StageButtonGameObjects[stageButtonID - 1].GetComponent<StageButtonScript>();
		stageSceneNameToLoad = StageButtonScr.stageSceneNameToLoad;
		buyCoinValue = StageButtonScr.buyCoinValue;

		lockImageObject = StageButtonScr.lockImageObject;
		buttonPricePanel = StageButtonScr.buttonPricePanel;
		offBannerGO = StageButtonScr.offBannerGO;

		if (!isLock)
		{
			SFX.PlayClickSound();
			GeneralScript.gameManagementInstance.selectedStageName = stageSceneNameToLoad;
			GeneralScript.gameManagementInstance.selectedStageID = stageButtonID; //our stage ID is same as cup num

			float f = Mathf.Abs(galleryRTransform.anchoredPosition.x) / 544;
			f = Mathf.Round(f);
			OptionsStorageManager.optionsSave.lastPlayedStage = (int)f;

			checkForCupToLoad();
		}
		else
		{
			if (isLock)
			{
				blackTRPanel.SetActive(true);
				buyStagePanel.SetActive(true);
				buyStagePriceText.text = string.Empty + buyCoinValue;

				// The panel is shared by all locked stages, so the "not enough coins" state left
				// by an earlier stage is cleared first.
				buyStageYesBtn.interactable = true;
				buyStageNotEnoughCoinTextGO.SetActive(false);
				arrowToStoreGO.SetActive(false);

				// Having exactly the price in coins still allows buying.
				if (buyCoinValue > GeneralScript.resourcesManagementInstance.GetCoinNumber())
				{
					buyStageYesBtn.interactable = false;
					buyStageNotEnoughCoinTextGO.SetActive(true);
					arrowToStoreGO.SetActive(true);
				}
			}
		}
	}

	public void OnBuyStageNoButttonClick()
	{
		SFX.PlayClickSound();

		blackTRPanel.SetActive(false);
		buyStagePanel.SetActive(false);
		arrowToStoreGO.SetActive(false);
	}

	public void OnBuyStageYesButttonClick()
	{
		SFX.PlayClickSound();

		// Coins are not checked again here. The Yes button was disabled when coins were short.
		int temp = GeneralScript.resourcesManagementInstance.GetCoinNumber() - buyCoinValue;
		GeneralScript.resourcesManagementInstance.SetCoinNumber(temp);
		coinUIScr.ResetCoinUIText();

		// These are the button parts cached by the last OnStageButtonClick.
		lockImageObject.SetActive(false);
		buttonPricePanel.SetActive(false);
		offBannerGO.SetActive(false);

		//save unlocked; stage items/properties

        //this assures no loss of  (e.g. new cars pushed in)
		//object data that will be save on every buy operation
		//we need first to fetch gameSave from persistance data
		//(its stored in GameStorageManager.gameSave) to have latest save load
		//and then update to it our modified data/save
		//we do this because gameSave saving/updatation is critical since its used as data agent
		GameSave gameSave = GameStorageManager.gameSave;

		//resources save
		gameSave.resourcesSave = new ResourcesSave(GeneralScript.resourcesManagementInstance.GetCoinNumber(),
												   GeneralScript.resourcesManagementInstance.GetNitroNumber());

		//all stages info save
		gameSave.stagesList[stageButtonID - 1].isLock = false;

		// Saved after both the coin total and the unlock are written, so they persist together.
		GeneralScript.gameManagementInstance.SaveOnBuyOneObject(gameSave);

		blackTRPanel.SetActive(false);
		buyStagePanel.SetActive(false);

	}

	void checkForCupToLoad()
	{
		// Stages 11 to 14 use car scenes 1 to 4, and every other stage uses 0.
		if (stageButtonID == 11) //race stage, need carScene with race default number
		{
			GeneralScript.gameManagementInstance.carsSceneNumber = 1;
		}
		else if (stageButtonID == 12) //midnight stage, need carScene with midnight default number
		{
			GeneralScript.gameManagementInstance.carsSceneNumber = 2;
		}
		else if (stageButtonID == 13) //metro city stage, need carScene with metro city default number
		{
			GeneralScript.gameManagementInstance.carsSceneNumber = 3;
		}
		else if (stageButtonID == 14) //asteroid stage, need carScene with asteroid default number
		{
			GeneralScript.gameManagementInstance.carsSceneNumber = 4;
		}
		else
		{
			GeneralScript.gameManagementInstance.carsSceneNumber = 0;
		}

		GeneralScript.loadScriptInstance.LoadCarsScene();
	}
}
