/*
 * Drives the in-game pause, game-over, win and help panels and the time scale around them. Pausing
 * and help set Time.timeScale to 0. Game over and win first run a coroutine that slows time over
 * about five real seconds, then freeze it, save through the shared game management instance and
 * open the matching panel. Restart and menu save only while the status is still PLAYING, and leave
 * the scene only if the file layer reported no error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMenuScript : MonoBehaviour
{
    /// <summary>
    /// Set by pausing, first-play help, game over and win; cleared only by OnEndOfResumeButtonClick
    /// and by closing the first-play help.
    /// </summary>
    private bool gameIsPaused = false;

    public GameObject pausePanelGameObject;
    private Animator pausePanelAnimator;

    public GameObject gameOverPanelGameObject;
    private Animator gameOverPanelAnimator;

    public GameObject winPanelGameObject;
    private Animator winPanelAnimator;

    public GameObject pauseButtonGameObject;
    public GameObject playerGameObject;


    /// <summary>
    /// Real-time length of each slow-motion coroutine: t drops by 0.1 every 0.1 real seconds,
    /// giving about 50 steps.
    /// </summary>
    private float slowMotionTime = 5f;

    public GameObject[] HelpPanelGameObjects;

    public bool GetGameIsPaused()
    {
        return gameIsPaused;
    }

    // Use this for initialization
    void Start()
    {

        GameManagement.gameCurrentStatus = GameManagement.GameStatus.PLAYING;
        pausePanelAnimator = pausePanelGameObject.GetComponent<Animator>();
        // Unscaled time keeps the panel animations running while Time.timeScale is 0.
        pausePanelAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        gameOverPanelAnimator = gameOverPanelGameObject.GetComponent<Animator>();
        gameOverPanelAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        winPanelAnimator = winPanelGameObject.GetComponent<Animator>();
        winPanelAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

        MusicPlayerScript.PlayGameplayMusic(GeneralScript.gameManagementInstance.selectedStageID);

        // On a first play the help panels open at once, with the game frozen.
        if (GameStorageManager.gameSave.isFirstPlay)
        {
            ShowFirstPlayHelp();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPauseButtonClick()
    {
        SFX.PlayClickSound();
        // Audio is paused even if the game was already paused; the flag check below guards only
        // the rest.
        AudioManager.PauseAudioSystem();
        if (!gameIsPaused)
        {
            pauseButtonGameObject.SetActive(false);

            gameIsPaused = true;
            Time.timeScale = 0;

            pausePanelGameObject.SetActive(true);
            pausePanelAnimator.SetInteger("pausePanelState", 1);
        }
    }

    public void OnRestartButtonClick()
    {
        SFX.PlayClickSound();
        // Saving happens only while the status is PLAYING; game over and win save at the end of
        // their slow-motion coroutine instead.
        if (GameManagement.gameCurrentStatus == GameManagement.GameStatus.PLAYING)
        {
            SaveOnPause();
        }
        // Restart the game
        if(!FileManager.isException && !FileManager.closingFileException)
        {
            GameManagement.gameCurrentStatus = GameManagement.GameStatus.PLAYING;
            GeneralScript.loadScriptInstance.LoadCurrentSceneAgain();
            if (Time.timeScale != 1f)
            {
                Time.timeScale = 1;
                // Physics step follows the time scale: 0.02 × 1 gives the usual 0.02 s step.
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
            }
            MusicPlayerScript.StopMusic();
            MusicPlayerScript.SetLoopState(true);
            MusicPlayerScript.ChangePitch(1f);
        }
        else
        {
            // File error flags are set, so no reload happens here; only ResetGameLevelAfterError
            // is recorded.
            GeneralScript.ResetGameLevelAfterError = true;
        }
        
    }

    public void OnMenuButtonClick()
    {
        SFX.PlayClickSound();
        if (GameManagement.gameCurrentStatus == GameManagement.GameStatus.PLAYING)
        {
            SaveOnPause();
        }
        // Back to Main Menu
        if (!FileManager.isException && !FileManager.closingFileException)
        {
            GameManagement.gameCurrentStatus = GameManagement.GameStatus.PLAYING;
            GeneralScript.loadScriptInstance.LoadMainMenuScene();
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            MusicPlayerScript.StopMusic();
            MusicPlayerScript.SetLoopState(true);
            MusicPlayerScript.ChangePitch(1f);
            // Audio paused by pausing or help is resumed before leaving for the menu.
            AudioManager.ResumeAudioSystem();
        }
        else
        {
            GeneralScript.loadMenuAfterError = true;
        }

    }

    public void OnResumeButtonClick()
    {
        SFX.PlayClickSound();
        if (gameIsPaused)
        {
            GameManagement.gameCurrentStatus = GameManagement.GameStatus.PLAYING;
            // Only starts the panel's closing animation; time, the pause flag and audio stay
            // frozen until OnEndOfResumeButtonClick runs.
            pausePanelAnimator.SetInteger("pausePanelState", -1);
        }
    }

    public void OnEndOfResumeButtonClick()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        gameIsPaused = false;
        pauseButtonGameObject.SetActive(true);
        AudioManager.ResumeAudioSystem();
    }


    public void StartGameOverPanel()
    {
        pauseButtonGameObject.SetActive(false);
        gameIsPaused = true;
        // The status check lets only the first of game over or win start a slow-motion coroutine.
        if (GameManagement.gameCurrentStatus == GameManagement.GameStatus.PLAYING)
        {
            // Go SlowMotion and then game over panel
            GameManagement.gameCurrentStatus = GameManagement.GameStatus.GAMEOVER;
            StartCoroutine(SlowMotionForGameOver(1f));
        }
        
    }

    //Slow motion coroutine
    IEnumerator SlowMotionForGameOver(float s)
    {

        float t = slowMotionTime;

        // Scale falls linearly with t: t = 5 gives 5 / 20 = 0.25, t = 1 gives 0.05, and
        // fixedDeltaTime follows, 0.02 × 0.25 = 0.005.
        while (t > 0)
        {
            //Slow down Time
            Time.timeScale = t / (slowMotionTime * 4);
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            // Pitch drops 0.02 per step, about 1.0 over the whole run, unless the player has
            // entered the won area.
            if (!PlayerScript.enteredWonArea) { 
                //Change Pitch
                MusicPlayerScript.AddToPitch(-0.02f);
            }
            // A realtime wait is needed because scaled time is being slowed toward zero.
            yield return new WaitForSecondsRealtime(0.1f);
            t -= 0.1f;
        }
        // Slow Motion ended.

        if (GameManagement.gameCurrentStatus == GameManagement.GameStatus.WON)
        {
            // Reached when StartWinPanel ran during this coroutine: it then only switches the
            // status to WON, so a win during game-over slow motion still ends on the win panel.
            Time.timeScale = 0;
            SaveOnWin();
            winPanelGameObject.SetActive(true);
            winPanelAnimator.SetInteger("pausePanelState", 1);
        }
        else
        {
            Time.timeScale = 0;
            SaveOnGameOver(); 
            gameOverPanelGameObject.SetActive(true);
            gameOverPanelAnimator.SetInteger("pausePanelState", 1);
        }
    }


    public void StartWinPanel()
    {
        pauseButtonGameObject.SetActive(false);
        gameIsPaused = true;

        if (GameManagement.gameCurrentStatus == GameManagement.GameStatus.PLAYING)
        {
            // Go SlowMotion and then win panel
            GameManagement.gameCurrentStatus = GameManagement.GameStatus.WON;
            StartCoroutine(SlowMotionForWin(1f));
        }
        else
        {
            GameManagement.gameCurrentStatus = GameManagement.GameStatus.WON;
        }
      
    }

    //Slow motion coroutine
    IEnumerator SlowMotionForWin(float s)
    {

        float t = slowMotionTime;

        while (t > 0)
        {
            //Slow down Time
            Time.timeScale = t / (slowMotionTime * 4);
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            yield return new WaitForSecondsRealtime(0.1f);
            t -= 0.1f;
        }
        // Slow Motion ended.
        Time.timeScale = 0;
        SaveOnWin();

        winPanelGameObject.SetActive(true);
        winPanelAnimator.SetInteger("pausePanelState", 1);
    }

    /// <summary>
    /// SaveOnPause, SaveOnWin and SaveOnGameOver all make the same call on the shared game
    /// management instance.
    /// </summary>
    public void SaveOnPause() 
    {

        GeneralScript.gameManagementInstance.SaveGameDataOnPauseAndGameOver();
        
    }

    public void SaveOnWin()
    {
        GeneralScript.gameManagementInstance.SaveGameDataOnPauseAndGameOver();
    }

    public void SaveOnGameOver()
    {
        GeneralScript.gameManagementInstance.SaveGameDataOnPauseAndGameOver();
    }

    public void OnHelp1ButtonClick()
    {
        // Help panels form a chain: each button opens the next panel and hides the previous one,
        // so the array needs at least three entries.
        HelpPanelGameObjects[0].SetActive(true);
    }
    public void OnHelp2ButtonClick()
    {
        HelpPanelGameObjects[1].SetActive(true);
        HelpPanelGameObjects[0].SetActive(false);
    }

    public void OnHelp3ButtonClick()
    {
        HelpPanelGameObjects[2].SetActive(true);
        HelpPanelGameObjects[1].SetActive(false);
    }

    public GameObject fuelWarningGO;

    //Panel Close
    public void OnCloseHelpButtonClick(GameObject helpPanelToClose)
    {
        // Only the first-play close undoes the freeze set by ShowFirstPlayHelp; later closes just
        // hide the panel and leave time as it is.
        if (GameStorageManager.gameSave.isFirstPlay)
        {
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            gameIsPaused = false;
            pauseButtonGameObject.SetActive(true);
            AudioManager.ResumeAudioSystem();

            GameSave gameSaveTemp = GameStorageManager.gameSave;
            gameSaveTemp.isFirstPlay = false;
            GeneralScript.gameManagementInstance.SaveOnFirstHelp(gameSaveTemp);
        }
        helpPanelToClose.SetActive(false);
    }

    public void ShowFirstPlayHelp()
    {
        AudioManager.PauseAudioSystem();
        pauseButtonGameObject.SetActive(false);

        // Same freeze as the pause button, but the first help panel opens instead of the pause
        // panel.
        gameIsPaused = true;
        Time.timeScale = 0;

        OnHelp1ButtonClick();
    }
}
