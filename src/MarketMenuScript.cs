using UnityEngine;

public class MarketMenuScript : MonoBehaviour
{
	public CoinUIScript coinUIScr;
	public int freeCoinValue; //customize in editor

	public void OnBackButtonClick()
	{
		SFX.PlayClickSound();
		// lastStageName is the page whose coin button opened the market.
		GeneralScript.loadScriptInstance.LoadSceneByName(GeneralScript.gameManagementInstance.lastStageName);
	}

	public void OnTelegramFreeCoinButtonClick()
	{
		OpenLink(StringsSource.linkTelegramChannel);
		// The free coins are given only the first time.
		if (!OptionsStorageManager.optionsSave.telegramFreeCoinActivated)
		{
			OptionsStorageManager.optionsSave.telegramFreeCoinActivated = true;
			GiveFreeCoins();
		}
	}

	public void OnInstagramFreeCoinButtonClick()
	{
		OpenLink(StringsSource.linkInstagramChannel);
		if (!OptionsStorageManager.optionsSave.instaFreeCoinActivated)
		{
			OptionsStorageManager.optionsSave.instaFreeCoinActivated = true;
			GiveFreeCoins();
		}
	}

	void OpenLink(string link)
	{
		SFX.PlayClickSound();
		try
		{
			Application.OpenURL(link);
		}
		catch (UnityException e)
		{
			Debug.Log(e.Message);
		}
	}

	void GiveFreeCoins()
	{
		GeneralScript.resourcesManagementInstance.AddCoinNumber(freeCoinValue);
		coinUIScr.ResetCoinUIText();

		// The stored game save takes the new coins first, so a retry after an error writes them.
		GameSave gameSave = GameStorageManager.gameSave;
		gameSave.resourcesSave = new ResourcesSave(GeneralScript.resourcesManagementInstance.GetCoinNumber(),
												   GeneralScript.resourcesManagementInstance.GetNitroNumber());

		// Options are written before the game save. If that write failed, Try again writes the
		// options, then the game save.
		OptionsStorageManager.WriteOptionsData(OptionsStorageManager.optionsSave);
		if (FileManager.isException || FileManager.closingFileException)
		{
			GeneralScript.saveOptionsInErrorRetry = true;
			GeneralScript.saveGameAfterFreeCoinError = true;
			GeneralScript.instance.CheckWriteErrorForMessage();
		}
		else
		{
			GeneralScript.gameManagementInstance.SaveOnBuyOneObject(gameSave);
		}
	}
}
