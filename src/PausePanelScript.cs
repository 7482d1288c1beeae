/*
 * Hides a pause or confirmation panel and hands control back to the game or main menu script on
 * the event handler. It also fills three labels with the current, best and last scores in metres.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanelScript : MonoBehaviour {

	public GameObject eventHandler;
	public Text scoreUIText;
	public Text scoreBestUIText;
	public Text scoreLastUIText;
	public bool isMainMenu;
	private int selectedStageIndex;
	public ScoreManagement scoreScript;

	public void InactivatePausePanel(){

		gameObject.SetActive(false);
		transform.position = new Vector3(0, 880, 0);
		if(!isMainMenu){
			eventHandler.GetComponent<GameMenuScript>().OnEndOfResumeButtonClick();
		}
		else{
			eventHandler.GetComponent<MainMenuScript>().OnEndOfNoButtonClick();
		}
	}

	public void SetUIScores(){
		// Subtracting 1 from the selected stage ID gives the zero-based index into stagesList that
		// is used for the best score.
		selectedStageIndex=GeneralScript.gameManagementInstance.selectedStageID-1;
		scoreUIText.text = "" + scoreScript.GetNewScoreInt() + " m";
		scoreBestUIText.text= "" +GameStorageManager.gameSave.stagesList[selectedStageIndex].stageBestScore+ " m";
		scoreLastUIText.text= "" + GameStorageManager.realLastScore + " m";
	}

}
