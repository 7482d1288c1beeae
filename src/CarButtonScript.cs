/*
 * Sets up one car button in the gallery from saved game data when the scene starts. It shows the
 * price, then shows or hides the lock image and price panel depending on the saved lock flag. It
 * also draws the saved body colour and wheel choice on the button's UI car, using sprites taken
 * from the prefab's CarCustomizeNumbers arrays.
 */
using UnityEngine;
using UnityEngine.UI;


public class CarButtonScript : MonoBehaviour {

	public int carButtonID;
	public string carName;
	public string carGameObjectNameToLoad;
	public GameObject carPrefab;
	public GameObject lockImageObject;
	Button carBtnComponent;

	private bool isLock = true;

	public GameObject buttonPricePanel;
	public GameObject offBannerGO;
	public Text buttonPriceText;
	public int buyCoinValue;


	CarCustomizeNumbers CarCustomizeNumbersScr;
	public GameObject uICar;
	private int selectedColorIndex;
	private int selectedWheelIndex;


	// Use this for initialization
	void Start () {
		carBtnComponent = gameObject.GetComponent<Button> ();

		buttonPriceText.text = string.Empty + buyCoinValue;

		SetForLock ();
		InitializeImage ();
	}
		


	void SetForLock(){
		// carButtonID is 1-based, so ID 1 reads carsList[0]; an ID of 0 or one past the list end
		// throws.
		isLock = GameStorageManager.gameSave.carsList [carButtonID-1].isLock;

		if (!isLock) {
			lockImageObject.SetActive (false);
			buttonPricePanel.SetActive (false);
			offBannerGO.SetActive (false);
		} else {
			lockImageObject.SetActive (true);
			buttonPricePanel.SetActive (true);
		}
	}
	void InitializeImage(){
		selectedColorIndex=GameStorageManager.gameSave.carsList [carButtonID-1].bodyColorCustomizeNumber;
		selectedWheelIndex=GameStorageManager.gameSave.carsList [carButtonID-1].wheelCustomizeNumber;


		//set the images
		CarCustomizeNumbersScr=carPrefab.GetComponent<CarCustomizeNumbers>();
		UICarScript uICarScr=uICar.GetComponent<UICarScript>();

		uICarScr.bodyImage.sprite 		= CarCustomizeNumbersScr.carBodies[selectedColorIndex];
		// One saved wheel number picks both wheel sprites and both ring sprites, so carWheels and
		// carRings need an entry at every index that can be saved.
		uICarScr.wheelLeftImage.sprite  = CarCustomizeNumbersScr.carWheels[selectedWheelIndex];
		uICarScr.wheelRightImage.sprite = CarCustomizeNumbersScr.carWheels[selectedWheelIndex];

		//update the rings
		uICarScr.ringLeftImage.sprite  = CarCustomizeNumbersScr.carRings[selectedWheelIndex];
		uICarScr.ringRightImage.sprite = CarCustomizeNumbersScr.carRings [selectedWheelIndex];

	}
}
