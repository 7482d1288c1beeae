/*
 * Runs a car customization screen for the car chosen in the game manager. Start copies that car's
 * saved body color, wheel and five upgrade levels from GameStorageManager.gameSave into private
 * working fields, builds a UI car and per-button icons, and shows lock icons. The click handlers
 * change only those working fields; a locked color, wheel or upgrade level opens a buy panel, and
 * its Yes handler subtracts coins and writes the unlock to the save at once through
 * SaveOnBuyOneObject. The chosen look and levels reach the car prefab's renderers, physics values
 * and audio pitch only in ChangeCarPrefab, which runs when leaving through Back, Start or the
 * market button, each of which then saves the selections.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeMenuScript : MonoBehaviour {

    //---Script References
    public CoinUIScript coinUIScr;

    //---Game Object References
    public GameObject blackTRPanel;
    /// <summary>
    /// Each buy panel is switched on together with blackTRPanel, and both are switched off together
    /// by that panel's No or Yes handler.
    /// </summary>
    public GameObject buyColorPanel;
    public GameObject buyWheelPanel;
    public GameObject buyUpgradePanel;
    public Button buyColorYesBtn;
    public Button buyWheelYesBtn;
    public Button buyUpgradeYesBtn;
    public Text buyColorPriceText;
    public Text buyWheelPriceText;
    public Text buyUpgradePriceText;
    public Text upgradeLabelNameText;
    public GameObject buyColorNotEnoughCoinTextGO;
    public GameObject buyWheelNotEnoughCoinTextGO;
    public GameObject buyUpgradeNotEnoughCoinTextGO;
    /// <summary>
    /// Shown only when a price is higher than the current coin count; every opening of a buy panel
    /// hides it first, and the No handlers hide it again.
    /// </summary>
    public GameObject arrowToStoreGO;

    //---Variable Referances
    private GameObject carPrefab;
    /// <summary>
    /// Both components come from the selectedCarPrefab object itself, so ChangeCarPrefab edits that
    /// object rather than the UI copies built on this screen.
    /// </summary>
    private CarScript carScr;
    private CarCustomizeNumbers CarCustomizeNumbersScr;

    //---Game Object References
    private GameObject carUI;
    /// <summary>
    /// carUI is the main picture under uiCarPanel; previewCarUI is a throwaway copy built inside
    /// the buy-color panel and destroyed whenever that panel closes.
    /// </summary>
    private GameObject previewCarUI;

    //---Script References
    private UICarScript uiCarScr;
    private UICarScript previewUiCarScr;

    //---Variable Referances
    private int selectedColorIndex;
    /// <summary>
    /// Working selections: the color and wheel values index CarCustomizeNumbers sprite and price
    /// arrays, and each upgrade level runs from 0 to 9 while its slider shows level + 1.
    /// </summary>
    private int selectedWheelIndex;
    private int selectedSpeedUpgradeLevel;
    private int selectedAccelerationUpgradeLevel;
    private int selectedBrakeUpgradeLevel;
    private int selectedNitroUpgradeLevel;
    private int selectedFuelUpgradeLevel;
    public GameObject uiCarPanel;
    /// <summary>
    /// InitializeImages hides buttons counting down from index 5, so each of these two arrays needs
    /// at least six entries.
    /// </summary>
    public GameObject[] uiBodyColorsButtons;    //Button References
    public GameObject[] uiWheelsButtons;    //Button References
    /// <summary>
    /// Five sliders in the order speed, acceleration, brake, nitro, fuel; the handlers reach them
    /// with BtnId - 1 because the buttons pass 1 to 5.
    /// </summary>
    public UpgradeSliderScript[] upgradeSliderScript;

    //---Variable Referances
    private int selectedBtnID;
    /// <summary>
    /// Scratch value for the lock flag just read; it holds no state between calls.
    /// </summary>
    private bool isLock = true;
    /// <summary>
    /// Scratch values filled by OnLevelUpButtonClick; OnBuyUpgradeYesButttonClick reads the values
    /// left by the click that opened the upgrade panel, so nothing else may change them while that
    /// panel is open.
    /// </summary>
    private int selectedUpgradeLevel;
    private int selectedUpgradeUnlockedLevel;
    private int selectedUpgradeCoinValue;

    /// <summary>
    /// Everything else on this screen depends on the working fields filled here, so they are read
    /// before any image is built.
    /// </summary>
    void Start() {

        carPrefab = GeneralScript.gameManagementInstance.selectedCarPrefab;
        carScr = carPrefab.GetComponent<CarScript>();
        CarCustomizeNumbersScr = carPrefab.GetComponent<CarCustomizeNumbers>();

        // Cars are stored 0-based while selectedCarID is 1-based, hence the - 1 used on every
        // carsList access in this class.
        selectedColorIndex = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].bodyColorCustomizeNumber;
        selectedWheelIndex = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].wheelCustomizeNumber;
        selectedSpeedUpgradeLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].speedUpgradeLevel;
        selectedAccelerationUpgradeLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].accelerationUpgradeLevel;
        selectedBrakeUpgradeLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].brakeUpgradeLevel;
        selectedNitroUpgradeLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].nitroUpgradeLevel;
        selectedFuelUpgradeLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].fuelUpgradeLevel;

        // InitializeImages must come first because it builds the buttons' icons and highlights
        // from the indices just loaded; SetForLocks then only toggles the lock images.
        InitializeImages();
        SetForLocks();
    }

    void Update() {
    }

    /// <summary>
    /// Applies the selections to the prefab before saving them, so the cars scene sees the same
    /// values that were written.
    /// </summary>
    public void OnBackButtonClick() {
        SFX.PlayClickSound();
        ChangeCarPrefab();
        GeneralScript.gameManagementInstance.SaveCustomizeGameDataOnStartAndBack(selectedColorIndex, selectedWheelIndex, selectedSpeedUpgradeLevel, selectedAccelerationUpgradeLevel, selectedBrakeUpgradeLevel, selectedNitroUpgradeLevel, selectedFuelUpgradeLevel);
        GeneralScript.loadScriptInstance.LoadCarsScene();
    }

    /// <summary>
    /// Writes the selections into the in-memory save, counts one more play in the options, and
    /// writes the options file. Only if that write raised no FileManager error are the selections
    /// saved and the stage scene loaded; if the customization save then fails,
    /// loadGameSceneAfterError is set instead, and if the options write failed,
    /// saveGameAfterCustomPageError is set and neither save nor load runs here.
    /// </summary>
    public void OnStartButtonClick() {
        SFX.PlayStartButtonSound();

        ChangeCarPrefab();
        // The fields are changed on the object read from GameStorageManager.gameSave and that
        // object is assigned back afterwards.
        GameSave tempObject = GameStorageManager.gameSave;
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].bodyColorCustomizeNumber = selectedColorIndex;
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].wheelCustomizeNumber = selectedWheelIndex;
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].speedUpgradeLevel = selectedSpeedUpgradeLevel;
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].accelerationUpgradeLevel = selectedAccelerationUpgradeLevel;
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].brakeUpgradeLevel = selectedBrakeUpgradeLevel;
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].nitroUpgradeLevel = selectedNitroUpgradeLevel;
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].fuelUpgradeLevel = selectedFuelUpgradeLevel;
        GameStorageManager.gameSave = tempObject;

        OptionsSave tempOptionsObject = OptionsStorageManager.optionsSave;
        tempOptionsObject.numberOfPlay++;
        OptionsStorageManager.optionsSave = tempOptionsObject;
        // The options are applied to their elements before WriteOptionsData, so the shown options
        // and the written file carry the same play count.
        OptionsStorageManager.ApplyDataToOptionsElements(tempOptionsObject);
        OptionsStorageManager.WriteOptionsData(tempOptionsObject);

        // These FileManager flags are read right after WriteOptionsData, so here they describe the
        // options write.
        if (FileManager.isException || FileManager.closingFileException)
            GeneralScript.saveOptionsInErrorRetry = true;

        // Runs before the branch below, so any write error from the options save can be reported
        // whatever path follows.
        GeneralScript.instance.CheckWriteErrorForMessage();
        if (FileManager.isException == false && FileManager.closingFileException == false) {
            GeneralScript.gameManagementInstance.SaveCustomizeGameDataOnStartAndBack(selectedColorIndex, selectedWheelIndex, selectedSpeedUpgradeLevel, selectedAccelerationUpgradeLevel, selectedBrakeUpgradeLevel, selectedNitroUpgradeLevel, selectedFuelUpgradeLevel);

            // The same two flags are read again after SaveCustomizeGameDataOnStartAndBack, so this
            // time they describe the customization save.
            if (FileManager.isException == false && FileManager.closingFileException == false) {
                GeneralScript.loadScriptInstance.LoadGameSceneByName(GeneralScript.gameManagementInstance.selectedStageName);
            }
            else {
                GeneralScript.loadGameSceneAfterError = true;
            }
        }
        else {
            GeneralScript.saveGameAfterCustomPageError = true;
        }
    }

    /// <summary>
    /// Loops over the counts in CarCustomizeNumbers, not over the button arrays, so buttons past
    /// that count keep whatever lock image they had; a true flag shows the lock image, a false flag
    /// hides it.
    /// </summary>
    private void SetForLocks() {
        for (int i = 0; i < CarCustomizeNumbersScr.uiColorsGameObjects.Length; i++) {
            isLock = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].bodyColorsLocks[i];

            if (isLock == false) {
                uiBodyColorsButtons[i].GetComponent<CustomizeButtonScript>().lockImageGameObject.SetActive(false);
            }
            else {
                uiBodyColorsButtons[i].GetComponent<CustomizeButtonScript>().lockImageGameObject.SetActive(true);
            }
        }
        
        for (int i = 0; i < CarCustomizeNumbersScr.uiWheelsGameObjects.Length; i++) {
            isLock = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].wheelsLocks[i];

            if (isLock == false) {
                uiWheelsButtons[i].GetComponent<CustomizeButtonScript>().lockImageGameObject.SetActive(false);
            }
            else {
                uiWheelsButtons[i].GetComponent<CustomizeButtonScript>().lockImageGameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Builds the big UI car, highlights the saved color and wheel, adds an icon under each used
    /// button, hides the unused buttons, and sets up the five upgrade sliders.
    /// </summary>
    private void InitializeImages() {

        Vector3 tempVector3 = new Vector3(0, 0, 0);

        // Only x and y of position and scale come from CarCustomizeNumbers; z of both stays at the
        // 0 of this vector.
        carUI = Instantiate(CarCustomizeNumbersScr.uiCarGameObject, tempVector3, new Quaternion(), uiCarPanel.transform);
        tempVector3.x = CarCustomizeNumbersScr.uiCarLocalPosition.x;
        tempVector3.y = CarCustomizeNumbersScr.uiCarLocalPosition.y;
        carUI.transform.localPosition = tempVector3;
        tempVector3.x = CarCustomizeNumbersScr.uiCarLocalScale.x;
        tempVector3.y = CarCustomizeNumbersScr.uiCarLocalScale.y;
        carUI.transform.localScale = tempVector3;
        uiCarScr = carUI.GetComponent<UICarScript>();

        // The saved indices pick which buttons start highlighted; the click handlers later move
        // this highlight by switching the old one off and the new one on.
        uiBodyColorsButtons[selectedColorIndex].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(true);
        uiWheelsButtons[selectedWheelIndex].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(true);

        // These need uiCarScr, which is set just above, so they cannot run before the Instantiate.
        ChangeUICarColor();
        ChangeUICarWheel();

        // Each icon is made a child of its button and moved to first sibling, so in UI order it is
        // drawn first and sits behind the button's other children such as the lock and selected
        // images.
        for (int i = 0; i < CarCustomizeNumbersScr.uiColorsGameObjects.Length; i++) {
            tempVector3 = new Vector3(0, 0, 0);
            GameObject tempObject = Instantiate(CarCustomizeNumbersScr.uiColorsGameObjects[i], tempVector3, new Quaternion(), uiBodyColorsButtons[i].transform);
            tempVector3.x = 0;
            tempVector3.y = 0;
            tempObject.transform.localPosition = tempVector3;
            tempVector3.x = CarCustomizeNumbersScr.uiColorLocalScale.x;
            tempVector3.y = CarCustomizeNumbersScr.uiColorLocalScale.y;
            tempObject.transform.localScale = tempVector3;
            tempObject.transform.SetAsFirstSibling();
        }
        for (int i = 0; i < CarCustomizeNumbersScr.uiWheelsGameObjects.Length; i++) {
            tempVector3 = new Vector3(0, 0, 0);
            GameObject tempObject = Instantiate(CarCustomizeNumbersScr.uiWheelsGameObjects[i], tempVector3, new Quaternion(), uiWheelsButtons[i].transform);
            tempVector3.x = 0;
            tempVector3.y = 0;
            tempObject.transform.localPosition = tempVector3;
            tempVector3.x = CarCustomizeNumbersScr.uiWheelLocalScale.x;
            tempVector3.y = CarCustomizeNumbersScr.uiWheelLocalScale.y;
            tempObject.transform.localScale = tempVector3;
            tempObject.transform.SetAsFirstSibling();
        }

        // Hides buttons from index 5 down to the item count: with 4 colors, buttons 5 and 4 are
        // hidden; with 6 colors the loop body never runs.
        for (int i = 5; i >= CarCustomizeNumbersScr.uiColorsGameObjects.Length; i--) {
            uiBodyColorsButtons[i].SetActive(false);
        }
        for (int i = 5; i >= CarCustomizeNumbersScr.uiWheelsGameObjects.Length; i--) {
            uiWheelsButtons[i].SetActive(false);
        }

        // Order of the branches matches upgradeSliderScript: 0 speed, 1 acceleration, 2 brake, 3
        // nitro, 4 fuel.
        for (int i = 0; i < 5; i++) {
            if (i == 0)
                selectedUpgradeLevel = selectedSpeedUpgradeLevel;
            else if (i == 1)
                selectedUpgradeLevel = selectedAccelerationUpgradeLevel;
            else if (i == 2)
                selectedUpgradeLevel = selectedBrakeUpgradeLevel;
            else if (i == 3)
                selectedUpgradeLevel = selectedNitroUpgradeLevel;
            else if (i == 4)
                selectedUpgradeLevel = selectedFuelUpgradeLevel;

            // Slider shows level + 1, so level 0 shows 1 and level 9 shows 10.
            upgradeSliderScript[i].mySlider.value = selectedUpgradeLevel + 1;

            // At level 0 only the down button is disabled and at level 9 only the up button; any
            // other level leaves both buttons as they were set in the scene.
            if (selectedUpgradeLevel == 0)
                upgradeSliderScript[i].levelDownBtn.interactable = false;
            else if (selectedUpgradeLevel == 9)
                upgradeSliderScript[i].levelUpBtn.interactable = false;
        }
    }

    //Change UI
    private void ChangeUICarColor() {
        // Shares the carBodies array with ChangeCarPrefab and PreviewCarColor, so the picture and
        // the prefab use the same sprite for an index.
        uiCarScr.bodyImage.sprite = CarCustomizeNumbersScr.carBodies[selectedColorIndex];
    }
    /// <summary>
    /// Wheels and rings use the same index, so carWheels and carRings must be the same length and
    /// in the same order.
    /// </summary>
    private void ChangeUICarWheel() {
        uiCarScr.wheelLeftImage.sprite = CarCustomizeNumbersScr.carWheels[selectedWheelIndex];
        uiCarScr.wheelRightImage.sprite = CarCustomizeNumbersScr.carWheels[selectedWheelIndex];
        uiCarScr.ringLeftImage.sprite = CarCustomizeNumbersScr.carRings[selectedWheelIndex];
        uiCarScr.ringRightImage.sprite = CarCustomizeNumbersScr.carRings[selectedWheelIndex];
    }
    
    //Change Prefabs
    private void ChangeCarPrefab() {
        carScr.bodySpriteRenderer.sprite = CarCustomizeNumbersScr.carBodies[selectedColorIndex];

        carScr.wheelLeftSpriteRenderer.sprite = CarCustomizeNumbersScr.carWheels[selectedWheelIndex];
        carScr.wheelRightSpriteRenderer.sprite = CarCustomizeNumbersScr.carWheels[selectedWheelIndex];
        carScr.ringLeftSpriteRenderer.sprite = CarCustomizeNumbersScr.carRings[selectedWheelIndex];
        carScr.ringRightSpriteRenderer.sprite = CarCustomizeNumbersScr.carRings[selectedWheelIndex];

        // Each upgrade level indexes its own CarCustomizeNumbers array directly, so every array
        // needs an entry for each level from 0 to 9.
        carScr.carPlayerScript.goFrontMotorSpeed = CarCustomizeNumbersScr.speedUpgrades[selectedSpeedUpgradeLevel];
        carScr.carPlayerScript.goFrontMaxMotorTorque = CarCustomizeNumbersScr.accelerationTorqueUpgrades[selectedAccelerationUpgradeLevel];
        carScr.carPlayerScript.goStopMaxMotorTorque = CarCustomizeNumbersScr.brakeTorqueUpgrades[selectedBrakeUpgradeLevel];
        carScr.carOnGameResourcesManagement.nitroMax = CarCustomizeNumbersScr.nitroAmoutUpgrades[selectedNitroUpgradeLevel];
        carScr.carOnGameResourcesManagement.fuelMax = CarCustomizeNumbersScr.fuelAmoutUpgrades[selectedFuelUpgradeLevel];

        float myMark = 1;
        // Weighted mix of the two levels, each counted as level + 1 (1 to 10): acRateToSpeed is
        // the weight of acceleration and the rest goes to speed. Example: weight 0.4, speed level
        // 4 and acceleration level 9 give 5 * 0.6 + 10 * 0.4 = 7.
        float sum = (selectedSpeedUpgradeLevel + 1) * (1 - CarCustomizeNumbersScr.acRateToSpeed) + (selectedAccelerationUpgradeLevel + 1) * CarCustomizeNumbersScr.acRateToSpeed;
        // sum / 10 places the pitch between the minimum and maximum: with sum 7, min 0.8 and max
        // 1.2 the pitch is 0.8 + 0.4 * 0.7 = 1.08.
        myMark = CarCustomizeNumbersScr.minCarAudioPitch + (CarCustomizeNumbersScr.maxCarAudioPitch - CarCustomizeNumbersScr.minCarAudioPitch) * (sum / 10);
        // The same pitch goes to the first three audio sources, so carAudioSources needs at least
        // three entries.
        carScr.carAudioSources[0].pitch = myMark;
        carScr.carAudioSources[1].pitch = myMark;
        carScr.carAudioSources[2].pitch = myMark;
    }

    /// <summary>
    /// Moves one upgrade up a level when that level is already unlocked; otherwise it opens the buy
    /// panel with the price of the next level and keeps the details for
    /// OnBuyUpgradeYesButttonClick.
    /// </summary>
    public void OnLevelUpButtonClick(int BtnId) {
        SFX.PlayClickSound();
        
        //  0 -> Speed, 1 -> Acceleration, 2 -> Brake, 3 -> Nitro, 4 -> Fuel
        if ((BtnId - 1) == 0) {
            selectedUpgradeLevel = selectedSpeedUpgradeLevel;
            selectedUpgradeUnlockedLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].speedUpgradeUnlockedLevel;
            // The price is read at level + 1, which is the level the click would move to.
            selectedUpgradeCoinValue = CarCustomizeNumbersScr.speedCoinValue[selectedUpgradeLevel + 1];
        }
        else if ((BtnId - 1) == 1) {
            selectedUpgradeLevel = selectedAccelerationUpgradeLevel;
            selectedUpgradeUnlockedLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].accelerationUpgradeUnlockedLevel;
            selectedUpgradeCoinValue = CarCustomizeNumbersScr.accelerationCoinValue[selectedUpgradeLevel + 1];
        }
        else if ((BtnId - 1) == 2) {
            selectedUpgradeLevel = selectedBrakeUpgradeLevel;
            selectedUpgradeUnlockedLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].brakeUpgradeUnlockedLevel;
            selectedUpgradeCoinValue = CarCustomizeNumbersScr.brakeCoinValue[selectedUpgradeLevel + 1];
        }
        else if ((BtnId - 1) == 3) {
            selectedUpgradeLevel = selectedNitroUpgradeLevel;
            selectedUpgradeUnlockedLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].nitroUpgradeUnlockedLevel;
            selectedUpgradeCoinValue = CarCustomizeNumbersScr.nitroCoinValue[selectedUpgradeLevel + 1];
        }
        else if ((BtnId - 1) == 4) {
            selectedUpgradeLevel = selectedFuelUpgradeLevel;
            selectedUpgradeUnlockedLevel = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].fuelUpgradeUnlockedLevel;
            selectedUpgradeCoinValue = CarCustomizeNumbersScr.fuelCoinValue[selectedUpgradeLevel + 1];
        }

        isLock = false;
        // Locked when the next level is above the unlocked one. Example: level 3 with unlocked
        // level 3 gives 3 < 4, so the buy panel opens; with unlocked level 5 the step to 4 is
        // free.
        if (selectedUpgradeUnlockedLevel < selectedUpgradeLevel + 1) {
            isLock = true;
        }
        //is on unlocked level
        if (isLock == false) {
 
            // Level stops at 9, matching the level-up button that was disabled at 9.
            if (selectedUpgradeLevel < 9) {
                selectedUpgradeLevel++;
                // Leaving 0 enables the down button again, and reaching 9 disables the up button.
                if (selectedUpgradeLevel == 1)
                    upgradeSliderScript[BtnId - 1].levelDownBtn.interactable = true;

                else if (selectedUpgradeLevel == 9)
                    upgradeSliderScript[BtnId - 1].levelUpBtn.interactable = false;

                upgradeSliderScript[BtnId - 1].mySlider.value = selectedUpgradeLevel + 1;
            }

            // The change above was made on the scratch copy, so it has to be written back to the
            // matching working field.
            if ((BtnId - 1) == 0) {
                selectedSpeedUpgradeLevel = selectedUpgradeLevel;
            }
            else if ((BtnId - 1) == 1) {
                selectedAccelerationUpgradeLevel = selectedUpgradeLevel;
            }
            else if ((BtnId - 1) == 2) {
                selectedBrakeUpgradeLevel = selectedUpgradeLevel;
            }
            else if ((BtnId - 1) == 3) {
                selectedNitroUpgradeLevel = selectedUpgradeLevel;
            }
            else if ((BtnId - 1) == 4) {
                selectedFuelUpgradeLevel = selectedUpgradeLevel;
            }
        }
        else if (isLock == true) {
            // Stored so the Yes handler knows which slider and working field to update.
            selectedBtnID = BtnId;
            blackTRPanel.SetActive(true);
            buyUpgradePanel.SetActive(true);

            buyUpgradePriceText.text = "" + selectedUpgradeCoinValue;
            // The panel takes its label from the slider's own label, so it always names the
            // upgrade that was clicked.
            upgradeLabelNameText.text = upgradeSliderScript[selectedBtnID - 1].upgradeLabelText.text;
            buyUpgradeYesBtn.interactable = true;
            buyUpgradeNotEnoughCoinTextGO.SetActive(false);

            arrowToStoreGO.SetActive(false);

            // With too few coins the Yes button is disabled, so the Yes handler only runs with
            // enough coins for the shown price.
            if (selectedUpgradeCoinValue > GeneralScript.resourcesManagementInstance.GetCoinNumber()) {
                buyUpgradeYesBtn.interactable = false;
                buyUpgradeNotEnoughCoinTextGO.SetActive(true);
                arrowToStoreGO.SetActive(true);
            }
        }
    }

    public void OnBuyUpgradeNoButttonClick() {
        SFX.PlayClickSound();
        blackTRPanel.SetActive(false);
        buyUpgradePanel.SetActive(false);
        arrowToStoreGO.SetActive(false);
    }

    /// <summary>
    /// Spends the price found by the level-up click, raises both the unlocked level and the level
    /// by one, and saves the new unlocked level with the coin count. Example: level 3 with unlocked
    /// level 3 costs coinValue[4] and ends at level 4 with unlocked level 4.
    /// </summary>
    public void OnBuyUpgradeYesButttonClick() {
        SFX.PlayClickSound();

        int tempValue = GeneralScript.resourcesManagementInstance.GetCoinNumber() - selectedUpgradeCoinValue;
        GeneralScript.resourcesManagementInstance.SetCoinNumber(tempValue);
        // The coin display is refreshed from the new count straight after SetCoinNumber.
        coinUIScr.ResetCoinUIText();

        if (selectedUpgradeLevel < 9) {
            selectedUpgradeUnlockedLevel++;
            selectedUpgradeLevel++;

            if (selectedUpgradeLevel == 1)
                upgradeSliderScript[selectedBtnID - 1].levelDownBtn.interactable = true;

            else if (selectedUpgradeLevel == 9)
                upgradeSliderScript[selectedBtnID - 1].levelUpBtn.interactable = false;

            upgradeSliderScript[selectedBtnID - 1].mySlider.value = selectedUpgradeLevel + 1;
        }

        // selectedBtnID here is the 1-based id saved when the panel opened, hence the same - 1
        // mapping as in the level handlers.
        if ((selectedBtnID - 1) == 0) {
            selectedSpeedUpgradeLevel = selectedUpgradeLevel;
        }
        else if ((selectedBtnID - 1) == 1) {
            selectedAccelerationUpgradeLevel = selectedUpgradeLevel;
        }
        else if ((selectedBtnID - 1) == 2) {
            selectedBrakeUpgradeLevel = selectedUpgradeLevel;
        }
        else if ((selectedBtnID - 1) == 3) {
            selectedNitroUpgradeLevel = selectedUpgradeLevel;
        }
        else if ((selectedBtnID - 1) == 4) {
            selectedFuelUpgradeLevel = selectedUpgradeLevel;
        }

        GameSave tempObject = GameStorageManager.gameSave;
        // The save's resources are rebuilt from the current coin and nitro counts, so the coins
        // just spent are stored in the same write as the unlock.
        tempObject.resourcesSave = new ResourcesSave(GeneralScript.resourcesManagementInstance.GetCoinNumber(), GeneralScript.resourcesManagementInstance.GetNitroNumber());
        // Only the unlocked level is written here; the level now in use reaches the save through
        // the Back, Start or market paths.
        if ((selectedBtnID - 1) == 0) {
            tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].speedUpgradeUnlockedLevel = selectedUpgradeUnlockedLevel;
        }
        else if ((selectedBtnID - 1) == 1) {
            tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].accelerationUpgradeUnlockedLevel = selectedUpgradeUnlockedLevel;
        }
        else if ((selectedBtnID - 1) == 2) {
            tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].brakeUpgradeUnlockedLevel = selectedUpgradeUnlockedLevel;
        }
        else if ((selectedBtnID - 1) == 3) {
            tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].nitroUpgradeUnlockedLevel = selectedUpgradeUnlockedLevel;
        }
        else if ((selectedBtnID - 1) == 4) {
            tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].fuelUpgradeUnlockedLevel = selectedUpgradeUnlockedLevel;
        }
        GeneralScript.gameManagementInstance.SaveOnBuyOneObject(tempObject);

        blackTRPanel.SetActive(false);
        buyUpgradePanel.SetActive(false);
    }

    /// <summary>
    /// Lowering a level never needs a purchase, so no lock or price is checked here.
    /// </summary>
    public void OnLevelDownButtonClick(int BtnId) {
        SFX.PlayClickSound();
        
        //  0 -> Speed, 1 -> Acceleration, 2 -> Brake, 3 -> Nitro, 4 -> Fuel
        if ((BtnId - 1) == 0) {
            selectedUpgradeLevel = selectedSpeedUpgradeLevel;
        }
        else if ((BtnId - 1) == 1) {
            selectedUpgradeLevel = selectedAccelerationUpgradeLevel;
        }
        else if ((BtnId - 1) == 2) {
            selectedUpgradeLevel = selectedBrakeUpgradeLevel;
        }
        else if ((BtnId - 1) == 3) {
            selectedUpgradeLevel = selectedNitroUpgradeLevel;
        }
        else if ((BtnId - 1) == 4) {
            selectedUpgradeLevel = selectedFuelUpgradeLevel;
        }


        // Level stops at 0; leaving 9 by reaching 8 enables the up button again, and reaching 0
        // disables the down button.
        if (selectedUpgradeLevel > 0) {
            selectedUpgradeLevel--;

            if (selectedUpgradeLevel == 0)
                upgradeSliderScript[BtnId - 1].levelDownBtn.interactable = false;

            else if (selectedUpgradeLevel == 8)
                upgradeSliderScript[BtnId - 1].levelUpBtn.interactable = true;

            upgradeSliderScript[BtnId - 1].mySlider.value = selectedUpgradeLevel + 1;
        }

        
        if ((BtnId - 1) == 0) {
            selectedSpeedUpgradeLevel = selectedUpgradeLevel;
        }
        else if ((BtnId - 1) == 1) {
            selectedAccelerationUpgradeLevel = selectedUpgradeLevel;
        }
        else if ((BtnId - 1) == 2) {
            selectedBrakeUpgradeLevel = selectedUpgradeLevel;
        }
        else if ((BtnId - 1) == 3) {
            selectedNitroUpgradeLevel = selectedUpgradeLevel;
        }
        else if ((BtnId - 1) == 4) {
            selectedFuelUpgradeLevel = selectedUpgradeLevel;
        }
    }

    /// <summary>
    /// BtnId is a 0-based color index here. An unlocked color moves the highlight and repaints the
    /// UI car; a locked one opens the buy panel with that color's price and a preview built from
    /// it.
    /// </summary>
    public void OnColorCustomizeButtonClick(int BtnId) {
        SFX.PlayClickSound();

        isLock = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].bodyColorsLocks[BtnId];
        if (isLock == false) {
            uiBodyColorsButtons[selectedColorIndex].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(false);
            selectedColorIndex = BtnId;
            uiBodyColorsButtons[BtnId].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(true);
            ChangeUICarColor();
        }
        else if (isLock == true) {
            selectedBtnID = BtnId;
            blackTRPanel.SetActive(true);
            buyColorPanel.SetActive(true);

            buyColorPriceText.text = "" + CarCustomizeNumbersScr.bodiesCoinValue[BtnId];
            buyColorYesBtn.interactable = true;
            buyColorNotEnoughCoinTextGO.SetActive(false);

            arrowToStoreGO.SetActive(false);

            // A new preview is built each time the panel opens; both the No and Yes handlers
            // destroy it.
            PreviewCarColor();

            
            // With too few coins the Yes button is disabled and the note and store arrow are
            // shown.
            if (CarCustomizeNumbersScr.bodiesCoinValue[BtnId] > GeneralScript.resourcesManagementInstance.GetCoinNumber()) {
                buyColorYesBtn.interactable = false;
                buyColorNotEnoughCoinTextGO.SetActive(true);
                arrowToStoreGO.SetActive(true);
            }
        }
    }

    public void OnBuyColorNoButttonClick() {
        SFX.PlayClickSound();
        blackTRPanel.SetActive(false);
        buyColorPanel.SetActive(false);
        arrowToStoreGO.SetActive(false);
        Destroy(previewCarUI);
    }

    /// <summary>
    /// Charges the color's price, hides its lock, moves the highlight to it, and saves the coin
    /// count with the unlock in one write.
    /// </summary>
    public void OnBuyColorYesButttonClick() {
        SFX.PlayClickSound();
        int tempValue = GeneralScript.resourcesManagementInstance.GetCoinNumber() - CarCustomizeNumbersScr.bodiesCoinValue[selectedBtnID];
        GeneralScript.resourcesManagementInstance.SetCoinNumber(tempValue);
        coinUIScr.ResetCoinUIText();

        uiBodyColorsButtons[selectedBtnID].GetComponent<CustomizeButtonScript>().lockImageGameObject.SetActive(false);

        // The old highlight is switched off before selectedColorIndex changes, since afterwards
        // that index no longer points to the old button.
        uiBodyColorsButtons[selectedColorIndex].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(false);
        selectedColorIndex = selectedBtnID;
        uiBodyColorsButtons[selectedBtnID].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(true);

        ChangeUICarColor();

        GameSave tempObject = GameStorageManager.gameSave;
        tempObject.resourcesSave = new ResourcesSave(GeneralScript.resourcesManagementInstance.GetCoinNumber(), GeneralScript.resourcesManagementInstance.GetNitroNumber());
        // Only the lock flag is stored now; the new color index itself is saved through the Back,
        // Start or market paths.
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].bodyColorsLocks[selectedBtnID] = false;
        GeneralScript.gameManagementInstance.SaveOnBuyOneObject(tempObject);
        
        blackTRPanel.SetActive(false);
        buyColorPanel.SetActive(false);
        Destroy(previewCarUI);
    }

    /// <summary>
    /// Same flow as colors but for wheels, without a preview picture.
    /// </summary>
    public void OnWheelCustomizeButtonClick(int BtnId) {
        SFX.PlayClickSound();
        
        isLock = GameStorageManager.gameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].wheelsLocks[BtnId];
        if (isLock == false){
            //Unselect Current
            uiWheelsButtons[selectedWheelIndex].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(false);

            //Select New
            selectedWheelIndex = BtnId;
            uiWheelsButtons[BtnId].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(true);

            //Change Wheel
            ChangeUICarWheel();
        }
        else if (isLock == true) {
            selectedBtnID = BtnId;
            blackTRPanel.SetActive(true);
            buyWheelPanel.SetActive(true);

            buyWheelPriceText.text = "" + CarCustomizeNumbersScr.wheelsCoinValue[BtnId];
            buyWheelYesBtn.interactable = true;
            buyWheelNotEnoughCoinTextGO.SetActive(false);

            arrowToStoreGO.SetActive(false);

            if (CarCustomizeNumbersScr.wheelsCoinValue[BtnId] > GeneralScript.resourcesManagementInstance.GetCoinNumber()) {
                buyWheelYesBtn.interactable = false;
                buyWheelNotEnoughCoinTextGO.SetActive(true);
                arrowToStoreGO.SetActive(true);
            }
        }
    }

    public void OnBuyWheelNoButttonClick() {
        SFX.PlayClickSound();
        blackTRPanel.SetActive(false);
        buyWheelPanel.SetActive(false);
        arrowToStoreGO.SetActive(false);
    }

    /// <summary>
    /// Charges the wheel's price, hides its lock, moves the highlight, and saves coins and the
    /// unlock together.
    /// </summary>
    public void OnBuyWheelYesButttonClick() {
        SFX.PlayClickSound();
        int tempValue = GeneralScript.resourcesManagementInstance.GetCoinNumber() - CarCustomizeNumbersScr.wheelsCoinValue[selectedBtnID];
        GeneralScript.resourcesManagementInstance.SetCoinNumber(tempValue);
        coinUIScr.ResetCoinUIText();

        uiWheelsButtons[selectedBtnID].GetComponent<CustomizeButtonScript>().lockImageGameObject.SetActive(false);

        uiWheelsButtons[selectedWheelIndex].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(false);
        selectedWheelIndex = selectedBtnID;
        uiWheelsButtons[selectedBtnID].GetComponent<CustomizeButtonScript>().selectedImageGameObject.SetActive(true);

        ChangeUICarWheel();

        GameSave tempObject = GameStorageManager.gameSave;
        tempObject.resourcesSave = new ResourcesSave(GeneralScript.resourcesManagementInstance.GetCoinNumber(), GeneralScript.resourcesManagementInstance.GetNitroNumber());
        tempObject.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].wheelsLocks[selectedBtnID] = false;
        GeneralScript.gameManagementInstance.SaveOnBuyOneObject(tempObject);

        blackTRPanel.SetActive(false);
        buyWheelPanel.SetActive(false);
    }

    /// <summary>
    /// Applies and saves the selections like the Back button but loads no scene and plays no sound.
    /// </summary>
    public void ForMarketButtonclick() {
        ChangeCarPrefab();
        GeneralScript.gameManagementInstance.SaveCustomizeGameDataOnStartAndBack(selectedColorIndex, selectedWheelIndex, selectedSpeedUpgradeLevel, selectedAccelerationUpgradeLevel, selectedBrakeUpgradeLevel, selectedNitroUpgradeLevel, selectedFuelUpgradeLevel);
    }

    /// <summary>
    /// Builds a second UI car in the buy-color panel that shows the offered color, so it can be
    /// seen before buying.
    /// </summary>
    private void PreviewCarColor() {

        // y = 28 places the preview 28 units above the panel's centre; z of position and scale
        // stays 0.
        Vector3 tempVector3 = new Vector3(0, 28, 0);

        previewCarUI = Instantiate(CarCustomizeNumbersScr.uiCarGameObject, tempVector3, new Quaternion(), buyColorPanel.transform);
        previewCarUI.transform.localPosition = tempVector3;
        tempVector3.x = CarCustomizeNumbersScr.uiCarLocalScale.x;
        tempVector3.y = CarCustomizeNumbersScr.uiCarLocalScale.y;
        previewCarUI.transform.localScale = tempVector3;
        previewUiCarScr = previewCarUI.GetComponent<UICarScript>();

        // The body uses the offered color from selectedBtnID, while the wheels keep the currently
        // chosen wheel.
        previewUiCarScr.bodyImage.sprite = CarCustomizeNumbersScr.carBodies[selectedBtnID];
        
        //Set Before Restored Values To Wheels
        previewUiCarScr.wheelLeftImage.sprite = CarCustomizeNumbersScr.carWheels[selectedWheelIndex];
        previewUiCarScr.wheelRightImage.sprite = CarCustomizeNumbersScr.carWheels[selectedWheelIndex];
        previewUiCarScr.ringLeftImage.sprite = CarCustomizeNumbersScr.carRings[selectedWheelIndex];
        previewUiCarScr.ringRightImage.sprite = CarCustomizeNumbersScr.carRings[selectedWheelIndex];
    }
}
