/*
 * Keeps one persistent object that exposes its LoadScript, GameManagement and ResourcesManagement
 * components through static fields, and owns the loading and file-error pages. Static flags record
 * what to do after a failed save is retried; GameManagement.SaveAfterError reads and clears them.
 * Error panels are picked by number: 0 for a file-closing error, 1 for saving and 2 for loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GeneralScript : MonoBehaviour {
    public static GeneralScript instance = null;

    public static LoadScript loadScriptInstance;
    public static GameManagement gameManagementInstance;
    public static ResourcesManagement resourcesManagementInstance;

    public GameObject loadingPage;
    public GameObject errorPage;
    public GameObject PanelClosingFileErrorGO; //deactive in initialize on start in Unity
    public GameObject PanelSavingFileError; //sazande : LoadScript   estefade: backToGameScene
    public GameObject PanelLoadigFileError; //sazande : LoadScript   estefade:

    public static bool loadMenuAfterError = false;
    public static bool ResetGameLevelAfterError = false;
    public static bool loadGameSceneAfterError = false;
    public static bool saveGameAfterFreeCoinError = false;
    public static bool saveGameAfterCustomPageError = false;
    public static bool saveOptionsInErrorRetry = false;


    public static bool testChangeConsume = true;

	public static bool letToTestThrowException = false;
    public static bool letToTestThrowReadException = false;
    public static bool letToTestThrowCloseWException = false;
    public static bool letToTestThrowCloseRException = false;

	// Use this for initialization
	void Start () {
		// Only the first instance to run Start fills the static references; any later copy
		// destroys its own GameObject, so the statics keep pointing at the first one.
		if (instance == null) {
            instance = this;
            loadScriptInstance = GetComponent<LoadScript>();
            gameManagementInstance = GetComponent<GameManagement>();
            resourcesManagementInstance = GetComponent<ResourcesManagement>();
            // Keeps this object, and with it the components behind the static references, alive
            // across scene loads.
            DontDestroyOnLoad(gameObject);

		} 
		else {
			Destroy(gameObject);
		}
	}

    //start on unity with number, without number handles by this
    public void ShowFileErrorMessage(int errorNumber) {
        // The shared error page is shown first, so any number other than 0, 1 or 2 shows the page
        // with no panel on it.
        instance.errorPage.SetActive(true);
        if (errorNumber == 0) {
            PanelClosingFileErrorGO.SetActive(true);
        }
        else if (errorNumber == 1) {
            PanelSavingFileError.SetActive(true);
        }
        else if (errorNumber == 2) {
            PanelLoadigFileError.SetActive(true);
        }
    }

    public void ExitOnError() {
        Application.Quit();
    }

    public void TryAgainSaving() {
        PanelSavingFileError.SetActive(false);
        // SaveAfterError repeats the failed write and, if it succeeds, hides the error page and
        // acts on whichever after-error flag is set.
        gameManagementInstance.SaveAfterError();
    }

    /// <summary>
    /// Hides the error page and runs the main-menu loading (the reads) again.
    /// </summary>
    public void TryAgainLoading() {
        PanelLoadigFileError.SetActive(false);
        DeactivateErrorPage();
        // Started by name, like LoadMainMenuScene does, so options and game data are read again
        // before the main menu scene loads.
        loadScriptInstance.StartCoroutine("ReadyMainMenuLoading");
    }

    public void DeactivateErrorPage() {
        instance.errorPage.SetActive(false);
    }

    public void ChangeTestException() {
		letToTestThrowException = !letToTestThrowException;
	}

    public void ChangeTestReadException() {
        letToTestThrowReadException = !letToTestThrowReadException;
    }

    public void ChangeTestCloseWException() {
        letToTestThrowCloseWException = !letToTestThrowCloseWException;
    }

    public void ChangeTestCloseRException() {
        letToTestThrowCloseRException = !letToTestThrowCloseRException;
    }

    public void CheckWriteErrorForMessage() {
        // closingFileException takes precedence: when both flags are set, panel 0 is shown, and
        // when neither is set, nothing happens.
        if (FileManager.isException && !FileManager.closingFileException) {
            instance.ShowFileErrorMessage(1);
        }
        else if (FileManager.closingFileException) {
            instance.ShowFileErrorMessage(0);
        }
    }

    public void ChangeTestConsume() {
        testChangeConsume = !testChangeConsume;
    }
}
