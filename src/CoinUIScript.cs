/*
 * Shows a coin count in a UI Text, either a given value or the stored total from
 * ResourcesManagement. Its coin button records the current scene as lastStageName and then loads
 * the market scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinUIScript : MonoBehaviour {
    public Text coinText;
    public bool showCoinValue = false;
    public bool isCustomizeScene = false;

	// Use this for initialization
	void Start () {
		if(showCoinValue) {
            ResetCoinUIText();
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChangeCoinUIText(int coinValue) {
        coinText.text = string.Empty + coinValue;
    }

    public void ResetCoinUIText() {
        coinText.text = string.Empty + GeneralScript.resourcesManagementInstance.GetCoinNumber();
    }

    public void OnCoinButtonClick() {
        
        SFX.PlayClickSound();

        // Read before LoadMarketScene replaces the active scene, so it holds the name of the scene
        // the click came from.
        GeneralScript.gameManagementInstance.lastStageName = GeneralScript.loadScriptInstance.GetCurrentSceneName();
        //if in customize page
        if (isCustomizeScene) {
            //call to paused customize page
            GameObject.Find("Event Handler").GetComponent<CustomizeMenuScript>().ForMarketButtonclick();
        }

        GeneralScript.loadScriptInstance.LoadMarketScene();
    }
	
	
}
