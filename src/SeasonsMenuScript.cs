/*
 * Pages a row of stage buttons sideways with two arrow buttons. A click changes currentStageIndex,
 * disables both arrows and sets a direction flag. FixedUpdate then moves the container a fixed
 * step each tick until it has travelled one stage spacing, snaps it to that exact offset and
 * re-enables the arrows allowed at the new index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonsMenuScript : MonoBehaviour {

	public GameObject[] StageButtonGameObjects;
	private int currentStageIndex;
	private RectTransform stagesCollectionRTransform;
	public Button rightArrowButton; 
	public Button leftArrowButton; 
	public GameObject stagesBtnsCollectionGameObject;
	private float firstXPosition;
	private float newXPosition;
	private bool moveRight;
	private bool moveLeft;
	private float differenceBetweenStages = 880;
	public float stagesMoveSpeed = 4;

	void Start () {
		stagesCollectionRTransform = stagesBtnsCollectionGameObject.GetComponent<RectTransform>();
		// The spacing is measured at run time from the first two buttons, replacing the 880
		// default so it matches the real layout; the array must hold at least two buttons.
		differenceBetweenStages = StageButtonGameObjects [1].transform.position.x - StageButtonGameObjects [0].transform.position.x;
		Debug.Log ("****differenceBetweenStages*****"+differenceBetweenStages);
		Debug.Log ("****Screen current resolution width*****"+Screen.currentResolution.width);
		Debug.Log ("****Screen width*****"+Screen.width);
		Debug.Log ("****differenceBetweenStages*****"+differenceBetweenStages);
		if (currentStageIndex == GameStorageManager.stagesNumber - 1) {
			rightArrowButton.interactable = false;
		}else if (currentStageIndex == 0) {
			leftArrowButton.interactable = false;
		}
		// Speed scales with screen width relative to 1280, so the default 4 becomes 6 at a width
		// of 1920.
		stagesMoveSpeed = stagesMoveSpeed * Screen.width / 1280;
	}

	void FixedUpdate(){
		if (moveRight) {
			MoveStagesRight();
		}else if(moveLeft){
			MoveStagesLeft();
		}

	}

	public void OnBackButtonClick(){
		GeneralScript.loadScriptInstance.LoadBackToMainMenuScene();
	}

	public void OnRightArrowButtonClick(){
		if (currentStageIndex < GameStorageManager.stagesNumber - 1) {
			// Showing the next stage slides the container left, so this arrow sets moveLeft, and
			// the left arrow sets moveRight.
			currentStageIndex ++;
			rightArrowButton.interactable = false;
			leftArrowButton.interactable = false;
			firstXPosition = stagesCollectionRTransform.position.x;
			moveLeft = true;
		}
	}

	public void OnLeftArrowButtonClick(){
		if (currentStageIndex > 0) {
			currentStageIndex --;
			rightArrowButton.interactable = false;
			leftArrowButton.interactable = false;
			firstXPosition = stagesCollectionRTransform.position.x;
			moveRight = true;
		}
	}

	public void MoveStagesRight(){
		stagesCollectionRTransform.Translate (stagesMoveSpeed,0,0);
		newXPosition = stagesCollectionRTransform.position.x;
		// The last step usually overshoots, so the position is snapped to firstXPosition plus
		// exactly one spacing, which keeps repeated paging from drifting.
		if (newXPosition - firstXPosition >= differenceBetweenStages) {
			moveRight = false;
			Vector3 newPosition = new Vector3 (firstXPosition + differenceBetweenStages,stagesCollectionRTransform.position.y,stagesCollectionRTransform.position.z);
			stagesCollectionRTransform.position = newPosition;
			rightArrowButton.interactable = true;
			if (currentStageIndex == 0) {
				leftArrowButton.interactable = false;
			} else {
				leftArrowButton.interactable = true;
			}
		}
	}

	public void MoveStagesLeft(){
		stagesCollectionRTransform.Translate (-1 * stagesMoveSpeed,0,0);
		newXPosition = stagesCollectionRTransform.position.x;
		if (firstXPosition - newXPosition >= differenceBetweenStages) {
			moveLeft = false;
			Vector3 newPosition = new Vector3 (firstXPosition - differenceBetweenStages,stagesCollectionRTransform.position.y,stagesCollectionRTransform.position.z);
			stagesCollectionRTransform.position = newPosition;
			leftArrowButton.interactable = true;
			if (currentStageIndex == GameStorageManager.stagesNumber - 1) {
				rightArrowButton.interactable = false;
			} else {
				rightArrowButton.interactable = true;
			}
		}
	}

}
