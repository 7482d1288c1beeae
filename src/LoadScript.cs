/*
 * Wraps scene loading by name for the persistent GeneralScript object. Game and main-menu loads
 * show the loading page, hide the current scene's "Main" object and run coroutines that load data
 * and then the scene. The main-menu path reads options, then game data, and stops before loading
 * the scene if FileManager reports an exception. The other methods load a scene directly, with no
 * page or data step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScript : MonoBehaviour {
    //for game scene
    public void LoadGameSceneByName(string gameSceneName)
    {
        GeneralScript.instance.loadingPage.SetActive(true);
        // GameObject.Find returns only active objects, so the current scene needs an active object
        // named "Main" when this runs.
        GameObject.Find("Main").SetActive(false);
        StartCoroutine(ReadyGameLoadingByName(gameSceneName));
    }

    IEnumerator ReadyGameLoadingByName(string gameSceneName)
    {
        // Waiting on the nested coroutine means the loading page is hidden only after LoadScene
        // has been called.
        yield return StartCoroutine(LoadGameByName(gameSceneName));
        GeneralScript.instance.loadingPage.SetActive(false);
    }

    IEnumerator LoadGameData()
    {
        // Replaces the shared save with whatever ReadGameData returns; callers check FileManager's
        // flags afterwards to learn whether the read failed.
        GameStorageManager.gameSave = GameStorageManager.ReadGameData();
        yield return 0;
    }

    IEnumerator LoadGameByName(string gameSceneName)
    {
        SceneManager.LoadScene(gameSceneName);
        yield return 0;
    }


    //for main menu scene
    public void LoadMainMenuScene()
    {
        GeneralScript.instance.loadingPage.SetActive(true);
        GameObject.Find("Main").SetActive(false);
        // Started by name so that GeneralScript.TryAgainLoading can restart the same coroutine in
        // the same way.
        StartCoroutine("ReadyMainMenuLoading");
    }


    IEnumerator ReadyMainMenuLoading()
    {
        yield return StartCoroutine("LoadMainMenuData");
        // Each step runs only if the previous read left both FileManager exception flags clear;
        // otherwise the coroutine ends with the loading page still shown.
        if (!FileManager.isException && !FileManager.closingFileException) {
            yield return StartCoroutine("LoadGameData");
            if (!FileManager.isException && !FileManager.closingFileException) {

                // Stored options and game data are applied before the main menu scene is loaded.
                OptionsStorageManager.ApplyDataToOptionsElements(OptionsStorageManager.optionsSave);
                GameStorageManager.ApplyDataToGameElements(GameStorageManager.gameSave);
                yield return StartCoroutine("LoadMainMenu");
                GeneralScript.instance.loadingPage.SetActive(false);
            }
        }
    }

    IEnumerator LoadMainMenuData()
    {
        OptionsStorageManager.optionsSave = OptionsStorageManager.ReadOptionsData();
        yield return 0;
    }

    IEnumerator LoadMainMenu()
    {
        SceneManager.LoadScene(StringsSource.sceneNameMainMenu);
        yield return 0;
    }

    //from other scenes
    public void LoadBackToMainMenuScene()
    {
        SceneManager.LoadScene(StringsSource.sceneNameMainMenu);
    }

    public void LoadStagesScene()
    {
        SceneManager.LoadScene(StringsSource.sceneNameStagesScene);
    }

    /// <summary>
    /// carsSceneNumber values 1 to 4 pick a cup's cars scene; any other value, including 0, loads
    /// the general cars scene.
    /// </summary>
    public void LoadCarsScene()
    {
        //cup 1
        if (GeneralScript.gameManagementInstance.carsSceneNumber == 1)
        {
            SceneManager.LoadScene(StringsSource.sceneNameCarsScene1);
        }
        //cup 2
        else if (GeneralScript.gameManagementInstance.carsSceneNumber == 2) 
        {
            SceneManager.LoadScene(StringsSource.sceneNameCarsScene2);
        }
        //cup 3
        else if (GeneralScript.gameManagementInstance.carsSceneNumber == 3) 
        {
            SceneManager.LoadScene(StringsSource.sceneNameCarsScene3);
        }
        //cup 4
        else if (GeneralScript.gameManagementInstance.carsSceneNumber == 4)
        {
            SceneManager.LoadScene(StringsSource.sceneNameCarsScene4);
        }
        else //GameScene
        {
            SceneManager.LoadScene(StringsSource.sceneNameCarsScene);
        }
        
    }

    public void LoadCustomizeScene()
    {
        SceneManager.LoadScene(StringsSource.sceneNameCustomizeScene);
    }

    public void LoadMarketScene()
    {
        SceneManager.LoadScene(StringsSource.sceneNameMarketScene);
    }

    public void LoadSceneByName(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void LoadCurrentSceneAgain()
    {
        // Reloads the active scene by its name, which restarts it from its initial state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public string GetCurrentSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
    
    IEnumerator WaitforRealTime(float sec)
    {
        yield return new WaitForSecondsRealtime(sec);
    }
}
