/*
 * Runs the main menu: on Start it plays menu music, decides whether to show the rating prompt and
 * writes the options save. Buttons toggle the settings, social, credits, mail and exit panels,
 * with a dark overlay behind most of them. Each options change is written at once; if the file
 * layer then reports an error, a retry flag is set, and the error check is called either way.
 * Outbound links go through Application.OpenURL, with UnityException logged rather than thrown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainMenuScript : MonoBehaviour
{

    public GameObject exitPanelGameObject;
    private Animator exitPanelAnimator;
    public GameObject exitButtonGameObject;

    /// <summary>
    /// Dark overlay shown behind open panels through ChangeBlackTransparentState.
    /// </summary>
    public GameObject BlackTrImage;

    public GameObject settingsPanelGameObject;
    public GameObject socialPanelGameObject;
    public GameObject gmailPanelGameObject;
    public GameObject creditsPanelGameObject;
    public Text gameVersionText;

    // Start is called before the first frame update
    void Start()
    {
        exitPanelAnimator = exitPanelGameObject.GetComponent<Animator>();
        // Unscaled time lets the exit dialog animate regardless of Time.timeScale.
        exitPanelAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        MusicPlayerScript.PlayMainMenuMusic1();
        gameVersionText.text = "1.0.0";

        // Prompt shows only when the play count is exactly 5 and it has been shown fewer than 2
        // times; each showing raises numberOfRecStarShown, so after the second one this test
        // fails.
        if (OptionsStorageManager.optionsSave.numberOfPlay == 5 && OptionsStorageManager.optionsSave.numberOfRecStarShown < 2)
        {
            ShowRecommendStar();
            OptionsSave optionsSaveTemp = OptionsStorageManager.optionsSave;
            optionsSaveTemp.numberOfRecStarShown = optionsSaveTemp.numberOfRecStarShown + 1;
            OptionsStorageManager.optionsSave = optionsSaveTemp;
            OptionsStorageManager.ApplyDataToOptionsElements(optionsSaveTemp);
            OptionsStorageManager.WriteOptionsData(optionsSaveTemp);
            // File error flags found after the write mark the options for a retry;
            // CheckWriteErrorForMessage runs whether or not they are set.
            if (FileManager.isException || FileManager.closingFileException)
            {
                GeneralScript.saveOptionsInErrorRetry = true;
            }
            GeneralScript.instance.CheckWriteErrorForMessage();
        }
        else
        {
            // No changes here: the current options are reapplied and written back unchanged.
            OptionsSave optionsSaveTemp = OptionsStorageManager.optionsSave;
            OptionsStorageManager.optionsSave = optionsSaveTemp;
            OptionsStorageManager.ApplyDataToOptionsElements(optionsSaveTemp);
            OptionsStorageManager.WriteOptionsData(optionsSaveTemp);
            if (FileManager.isException || FileManager.closingFileException)
            {
                GeneralScript.saveOptionsInErrorRetry = true;
            }
            GeneralScript.instance.CheckWriteErrorForMessage();
        }
    }

    public void OnPlayClick()
    {
        SFX.PlayPlayButtonSound();
        // Leaving for stage selection goes through the shared scene loader.
        GeneralScript.loadScriptInstance.LoadStagesScene();
    }

    public void OnSettingButtonClick()
    {
        SFX.PlayClickSound();
        ChangeBlackTransparentState(true);
        // Replaces the text set in Start with the stored game version.
        gameVersionText.text = "Version " + GameStorageManager.gameVersion;
        settingsPanelGameObject.SetActive(true);
    }

    public void OnCancelSettingsButtonClick()
    {
        SFX.PlayClickSound();
        ChangeBlackTransparentState(false);
        settingsPanelGameObject.SetActive(false);
    }

    public void OnSocialButtonClick()
    {
        SFX.PlayClickSound();
        ChangeBlackTransparentState(true);
        socialPanelGameObject.SetActive(true);
    }

    public void OnCancelSocialButtonClick()
    {
        SFX.PlayClickSound();
        ChangeBlackTransparentState(false);
        socialPanelGameObject.SetActive(false);
    }

    public void ShowCommentPage()
    {
        SFX.PlayClickSound();
        try
        {
            // Failure to open the link is caught and logged, so the menu keeps running.
            Application.OpenURL(StringsSource.linkMyketComment);
        }
        catch (UnityException)
        {
            Debug.Log("Please install Store app");
        }

    }

    public void ShowTeamOtherProductsPage()
    {
        SFX.PlayClickSound();
        try
        {
            Application.OpenURL(StringsSource.linkCafebazaarTeamOtherProductsPage);
        }
        catch (UnityException e)
        {
            Debug.Log(e.Message);
        }
    }

    public void ShowTelegramChannel()
    {
        SFX.PlayClickSound();
        try
        {
            Application.OpenURL(StringsSource.linkTelegramChannel);
        }
        catch (UnityException e)
        {
            Debug.Log(e.Message);
        }
    }

    public void ShowInstagramChannel()
    {
        SFX.PlayClickSound();
        try
        {
            Application.OpenURL(StringsSource.linkInstagramChannel);
        }
        catch (UnityException e)
        {
            Debug.Log(e.Message);
        }
    }

    public void ShowCredits()
    {
        SFX.PlayClickSound();
        ChangeBlackTransparentState(true);
        socialPanelGameObject.SetActive(false);
        creditsPanelGameObject.SetActive(true);
    }

    public void OnCancelCreditsButtonClick()
    {
        SFX.PlayClickSound();
        // Closing credits returns to the social panel and leaves the overlay on.
        creditsPanelGameObject.SetActive(false);
        socialPanelGameObject.SetActive(true);
    }
    public void ShowGmail()
    {
        SFX.PlayClickSound();
        ChangeBlackTransparentState(true);
        socialPanelGameObject.SetActive(false);
        gmailPanelGameObject.SetActive(true);
    }

    public void OnCancelGmailButtonClick()
    {
        SFX.PlayClickSound();
        gmailPanelGameObject.SetActive(false);
        socialPanelGameObject.SetActive(true);
    }

    public void ShowExitGameDialog()
    {
        SFX.PlayClickSound();
        ChangeBlackTransparentState(true);
        exitButtonGameObject.SetActive(false);
        exitPanelGameObject.SetActive(true);
        // State 2 plays the opening animation; OnNoExitClick sets -1 to close it.
        exitPanelAnimator.SetInteger("pausePanelState", 2);
    }

    public void OnYesExitClick()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void OnNoExitClick()
    {
        ChangeBlackTransparentState(false);
        // The exit button stays hidden until OnEndOfNoButtonClick runs.
        exitPanelAnimator.SetInteger("pausePanelState", -1);
    }

    public void OnEndOfNoButtonClick()
    {
        exitButtonGameObject.SetActive(true);
    }


    /// <summary>
    /// All panels share this one overlay, so the last call decides its state.
    /// </summary>
    public void ChangeBlackTransparentState(bool newState)
    {
        BlackTrImage.SetActive(newState);
    }

    public GameObject recommendStarPanelGO;
    public void ShowRecommendStar()
    {
        SFX.PlayClickSound();
        ChangeBlackTransparentState(true);
        recommendStarPanelGO.SetActive(true);
    }

    public void OnYesRecommendStarBtn()
    {

        SFX.PlayClickSound();
        try
        {
            // Same link and handling as ShowCommentPage.
            Application.OpenURL(StringsSource.linkMyketComment);
        }
        catch (UnityException)
        {
            Debug.Log("Please install Store app");
        }

        SFX.PlayClickSound();
        OptionsSave optionsSaveTemp = OptionsStorageManager.optionsSave;
        // Raising the play count from 5 to 6 means the exact-5 test in Start no longer matches.
        optionsSaveTemp.numberOfPlay = optionsSaveTemp.numberOfPlay + 1;
        OptionsStorageManager.optionsSave = optionsSaveTemp;
        OptionsStorageManager.ApplyDataToOptionsElements(optionsSaveTemp);
        OptionsStorageManager.WriteOptionsData(optionsSaveTemp);
        if (FileManager.isException || FileManager.closingFileException)
        {
            GeneralScript.saveOptionsInErrorRetry = true;
        }
        GeneralScript.instance.CheckWriteErrorForMessage();
        ChangeBlackTransparentState(false);
        recommendStarPanelGO.SetActive(false);
    }

    public void OnNoRecommendStarBtn()
    {
        SFX.PlayClickSound();
        OptionsSave optionsSaveTemp = OptionsStorageManager.optionsSave;
        // Lowering the count from 5 to 1 means the prompt shows again only when the count is
        // exactly 5 again.
        optionsSaveTemp.numberOfPlay = optionsSaveTemp.numberOfPlay - 4;
        OptionsStorageManager.optionsSave = optionsSaveTemp;
        OptionsStorageManager.ApplyDataToOptionsElements(optionsSaveTemp);
        OptionsStorageManager.WriteOptionsData(optionsSaveTemp);
        if (FileManager.isException || FileManager.closingFileException)
        {
            GeneralScript.saveOptionsInErrorRetry = true;
        }
        GeneralScript.instance.CheckWriteErrorForMessage();
        ChangeBlackTransparentState(false);
        recommendStarPanelGO.SetActive(false);
    }
}
