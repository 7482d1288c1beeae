using UnityEngine;

//dar har gameScene bayad stagesNumber &selectedStageName & selectedCarPrefab(by Drag and drop) & currentStageName &(lastStageName in driving scenes) ha customized shavand
public class GameManagement : MonoBehaviour {
    /// <summary>
    /// Status is static, so it survives scene loads and must be reset to PLAYING when leaving an
    /// error retry.
    /// </summary>
    public enum GameStatus { PLAYING = 1, WON = 2, GAMEOVER = -2 };
    public static GameManagement.GameStatus gameCurrentStatus = GameStatus.PLAYING;

    public int stagesNumber; //number of stages in every cup, in every real gameScene should customize with counting number of stages in cup 

    public string selectedStageName; //name of stage in cup, customize in every gameScene in developping with customizing 
    public int selectedStageID; //this values set automatically with extracting from selectedStageName in GamescenePage method, this calculation is global for all levels with same cup

    //for save data up to the saving file, intial values refer to data of non first time
    public string selectedCarName;
    public int selectedCarID;

    //for driving scenes
    public GameObject selectedCarGameObject;
    public GameObject selectedCarPrefab; //customize in every gameScene with drag and drop prefabs
    public string currentStageName; //name of current scene, customize in every gameScene by developper
    public string lastStageName; //name of previous game scene that is restartable, customize in every gameScene by developper

    //for cars scenes
    public int carsSceneNumber; //customize in every carsScene by developper


    //called for win time
    public void SaveGameDataOnWin()
    {
        // Expects the spawned car to have a child named "Car Body" carrying
        // OnGameResourcesManagement; without it this throws.
        OnGameResourcesManagement carOGRMInstance = selectedCarGameObject.transform.FindChild("Car Body").GetComponent<OnGameResourcesManagement>();

        //new score --> new game save
        GameSave newGameSave = ScoreManagement.instance.GetGameSaveWithNewScores();

        //new resources --> new game save
        newGameSave.resourcesSave = new ResourcesSave(carOGRMInstance.GetCoinNumber(), carOGRMInstance.GetNitroNumber());

        // The in-memory save is replaced before applying and writing, so a write failure still
        // leaves the new data in memory for SaveAfterError to retry.
        GameStorageManager.gameSave = newGameSave;

        //custimize game elements data
        GameStorageManager.ApplyDataToGameElements(newGameSave);

        //save new game data
        GameStorageManager.WriteGameData(newGameSave);
    }

    //called for game over or pausing
    public void SaveGameDataOnPauseAndGameOver() 
    {
        OnGameResourcesManagement carOGRMInstance = selectedCarGameObject.transform.FindChild("Car Body").GetComponent<OnGameResourcesManagement>();

        // Keeps the previous last score before GetGameSaveWithNewScores overwrites it;
        // selectedStageID is 1-based.
        GameStorageManager.realLastScore = GameStorageManager.gameSave.stagesList[GeneralScript.gameManagementInstance.selectedStageID - 1].stageLastScore;

        //new score --> new game save
        GameSave newGameSave = ScoreManagement.instance.GetGameSaveWithNewScores();

        //hard write new coin from car in level to origin resources
        GeneralScript.resourcesManagementInstance.AddCoinNumber(carOGRMInstance.GetCoinNumber());

        //new resources --> new game save
        newGameSave.resourcesSave = new ResourcesSave(GeneralScript.resourcesManagementInstance.GetCoinNumber(), carOGRMInstance.GetNitroNumber());

        GameStorageManager.gameSave = newGameSave;

        //custimize game elements data
        GameStorageManager.ApplyDataToGameElements(newGameSave);

        //save new game data
        GameStorageManager.WriteGameData(newGameSave);

        GeneralScript.instance.CheckWriteErrorForMessage();
        return;
    }

    //called for start or back buttons in carsCustomizeScene
    public void SaveCustomizeGameDataOnStartAndBack(int selectedColorIndex,int selectedWheelIndex,
        int selectedSpeedUpgradeLevel,int selectedAccelerationUpgradeLevel,int selectedBrakeUpgradeLevel,
        int selectedNitroUpgradeLevel,int selectedFuelUpgradeLevel)
    {
        //read current game saving file data
        // This aliases the shared save, so the edits below change
        // GameStorageManager.gameSave directly, even before it is assigned.
        GameSave newGameSave = GameStorageManager.gameSave;

        //Customize with new values
        newGameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].bodyColorCustomizeNumber = selectedColorIndex;
        newGameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].wheelCustomizeNumber = selectedWheelIndex;
        newGameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].speedUpgradeLevel = selectedSpeedUpgradeLevel;
        newGameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].accelerationUpgradeLevel = selectedAccelerationUpgradeLevel;
        newGameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].brakeUpgradeLevel = selectedBrakeUpgradeLevel;
        newGameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].nitroUpgradeLevel = selectedNitroUpgradeLevel;
        newGameSave.carsList[GeneralScript.gameManagementInstance.selectedCarID - 1].fuelUpgradeLevel = selectedFuelUpgradeLevel;

        //assign new values to gameSave Object
        GameStorageManager.gameSave = newGameSave;

        //save new game data in file
        GameStorageManager.WriteGameData(newGameSave);

        GeneralScript.instance.CheckWriteErrorForMessage();
        return;
    }

    //called for first game date and first level open
    public void SaveOnFirstHelp(GameSave newGameSave) {

        //apply new gameSave
        GameStorageManager.gameSave = newGameSave;

        //apply new gameSave parameter to game elements
        GameStorageManager.ApplyDataToGameElements(newGameSave);

        //write new gameSave on save file
        GameStorageManager.WriteGameData(newGameSave);

        GeneralScript.instance.CheckWriteErrorForMessage();
    }

    //called for buy coin page
    public void SaveOnBuyOneObject(GameSave newGameSave){

        //apply new gameSave
        GameStorageManager.gameSave = newGameSave;

        //apply new gameSave parameter to game elements
        GameStorageManager.ApplyDataToGameElements(newGameSave);

        //write new gameSave on save file
        GameStorageManager.WriteGameData(newGameSave);

        GeneralScript.instance.CheckWriteErrorForMessage();
        return;
    }

    /// <summary>
    /// Retries whichever write failed: options when the options flag is set, otherwise the game
    /// save, then runs the pending follow-up step.
    /// </summary>
    public void SaveAfterError() {
        if (GeneralScript.saveOptionsInErrorRetry)
        {
            GeneralScript.saveOptionsInErrorRetry = false;
            OptionsStorageManager.WriteOptionsData(OptionsStorageManager.optionsSave);
            // The options flag is set again on failure so the next retry writes options again
            // instead of the game save.
            if (FileManager.isException || FileManager.closingFileException)
                GeneralScript.saveOptionsInErrorRetry = true;
        }
        else
        {
            GameStorageManager.WriteGameData(GameStorageManager.gameSave);
        }


        //error message post-saving 
        if (FileManager.isException && !FileManager.closingFileException)
        {
            GeneralScript.instance.ShowFileErrorMessage(1);
        }
        else if (FileManager.closingFileException)
        {
            GeneralScript.instance.ShowFileErrorMessage(0);
        }
        else
        {
            GeneralScript.instance.DeactivateErrorPage();
            // Only one follow-up runs per successful retry, in this order of priority.
            if (GeneralScript.loadMenuAfterError)
            {
                GeneralScript.loadMenuAfterError = false;
                GameManagement.gameCurrentStatus = GameManagement.GameStatus.PLAYING;
                GeneralScript.loadScriptInstance.LoadMainMenuScene();
                Time.timeScale = 1;
                // Keeps the physics step at 0.02 seconds at the restored time scale of 1.
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                MusicPlayerScript.StopMusic();
                MusicPlayerScript.SetLoopState(true);
                MusicPlayerScript.ChangePitch(1.0f);
                AudioManager.ResumeAudioSystem();
            }
            else if (GeneralScript.ResetGameLevelAfterError)
            {
                GeneralScript.ResetGameLevelAfterError = false;
                GameManagement.gameCurrentStatus = GameManagement.GameStatus.PLAYING;
                GeneralScript.loadScriptInstance.LoadCurrentSceneAgain();
                if (Time.timeScale != 1)
                {
                    Time.timeScale = 1;
                    Time.fixedDeltaTime = 0.02f * Time.timeScale;
                }
                MusicPlayerScript.StopMusic();
                MusicPlayerScript.SetLoopState(true);
                MusicPlayerScript.ChangePitch(1.0f);
            }
            else if (GeneralScript.loadGameSceneAfterError)
            {
                GeneralScript.loadGameSceneAfterError = false;
                GeneralScript.loadScriptInstance.LoadGameSceneByName(GeneralScript.gameManagementInstance.selectedStageName);
            }
            
            //buy page
            else if (GeneralScript.saveGameAfterFreeCoinError)
            {
                GeneralScript.saveGameAfterFreeCoinError = false;
                GeneralScript.gameManagementInstance.SaveOnBuyOneObject(GameStorageManager.gameSave);
            }

            // custom page
            else if (GeneralScript.saveGameAfterCustomPageError)
            {
                GeneralScript.saveGameAfterCustomPageError = false;
                // Saving here can fail again; in that case the scene load is deferred to
                // loadGameSceneAfterError for the next retry.
                GeneralScript.gameManagementInstance.SaveOnBuyOneObject(GameStorageManager.gameSave);
                if (!FileManager.isException && !FileManager.closingFileException)
                {
                    GeneralScript.loadScriptInstance.LoadGameSceneByName(GeneralScript.gameManagementInstance.selectedStageName);
                }
                else
                {
                    GeneralScript.loadGameSceneAfterError = true;
                }
            }
        }
    }
}
