/*
 * Registers a builder for the start-up scene and, when it runs, puts the scene together. It makes
 * the "General" object with GeneralScript and its helper components, and wires its loading page
 * and three file-error panels into GeneralScript fields, each panel's button calling a
 * GeneralScript handler. Next come the sound-effect and music players with their clips, then the
 * event system, and last the splash, whose animation event calls LoadMainMenu.
 */
using UnityEngine;

/// <summary>"Startup Scene": the kept game object with its loading and error pages, the sound
/// players, the event system and the splash that opens the menu when it ends.</summary>
public static class StartupScene
{
    public static void Register()
    {
        // The builder runs only when the scene is loaded by this name, so every object below is
        // made fresh on each load.
        StandIn.RegisterScene(StringsSource.sceneNameStartUp, BuildScene);
    }

    static void BuildScene()
    {
        GameObject general = Build.Obj("General");
        GeneralScript generalScript = general.AddComponent<GeneralScript>();
        general.AddComponent<LoadScript>();
        general.AddComponent<GameManagement>();
        general.AddComponent<ResourcesManagement>();
        generalScript.loadingPage = Build.Panel("Loading Page", general.transform);
        Build.Label("Loading Text", generalScript.loadingPage.transform, "Loading...");
        GameObject errorPage = Build.Panel("Error Page", general.transform);
        generalScript.errorPage = errorPage;
        // The three error panels are children of errorPage, so the page is the container for
        // whichever panel GeneralScript shows.
        generalScript.PanelClosingFileErrorGO = Build.Panel("Closing File Error Panel", errorPage.transform);
        Build.Label("Closing File Error Text", generalScript.PanelClosingFileErrorGO.transform, "A file could not be closed.");
        Build.Button("Exit", generalScript.PanelClosingFileErrorGO.transform, generalScript.ExitOnError);
        generalScript.PanelSavingFileError = Build.Panel("Saving File Error Panel", errorPage.transform);
        Build.Label("Saving File Error Text", generalScript.PanelSavingFileError.transform, "The game could not be saved.");
        Build.Button("Try Again Saving", generalScript.PanelSavingFileError.transform, generalScript.TryAgainSaving);
        generalScript.PanelLoadigFileError = Build.Panel("Loading File Error Panel", errorPage.transform);
        Build.Label("Loading File Error Text", generalScript.PanelLoadigFileError.transform, "The game could not be loaded.");
        Build.Button("Try Again Loading", generalScript.PanelLoadigFileError.transform, generalScript.TryAgainLoading);
        GameObject debug = Build.Obj("Debug Buttons", general.transform);
        // FileManager throws its test IOExceptions when GeneralScript's letToTestThrow flags are
        // set; these buttons call GeneralScript's ChangeTest methods.
        Build.Button("Test Write Error", debug.transform, generalScript.ChangeTestException);
        Build.Button("Test Read Error", debug.transform, generalScript.ChangeTestReadException);
        Build.Button("Test Close Write Error", debug.transform, generalScript.ChangeTestCloseWException);
        Build.Button("Test Close Read Error", debug.transform, generalScript.ChangeTestCloseRException);
        Build.Button("Test Consume", debug.transform, generalScript.ChangeTestConsume);

        GameObject sfxObject = Build.Obj("SFX");
        sfxObject.AddComponent<AudioSource>();
        SFX sfx = sfxObject.AddComponent<SFX>();
        sfx.clickSFX = Build.Clip("Click");
        sfx.playButtonSFX = Build.Clip("Play Button");
        sfx.startButtonSFX = Build.Clip("Start Button");
        sfx.coinCollectSFX = Build.Clip("Coin Collect");
        sfx.NitroCollectSFX = Build.Clip("Nitro Collect");
        sfx.fuelCollectSFX = Build.Clip("Fuel Collect");

        GameObject musicObject = Build.Obj("Music Player");
        AudioSource musicSource = musicObject.AddComponent<AudioSource>();
        MusicPlayerScript music = musicObject.AddComponent<MusicPlayerScript>();
        music.mainMenuMusic1 = Build.Clip("Main Menu Music", 60);
        // The clip is set before MusicPlayerScript.Start runs, so the PlayMusic call there plays
        // the menu music while AudioManager.musicOn keeps its default of true.
        musicSource.clip = music.mainMenuMusic1;
        music.winMusic = Build.Clip("Win Music", 5);
        music.volumeOfWinMusic = 0.8f;
        // Both arrays need 15 entries because PlayGameplayMusic(stageID) reads index stageID - 1.
        // For stage 15 it reads index 14.
        music.GameMusics = new AudioClip[15];
        music.musicClipVolumes = new float[15];
        for (int i = 0; i < 15; i++)
        {
            music.GameMusics[i] = Build.Clip("Stage " + (i + 1) + " Music", 60);
            // PlayGameplayMusic applies this 0.7 through SetMusicVolume, and PlayMainMenuMusic1
            // sets the volume back to 1.
            music.musicClipVolumes[i] = 0.7f;
        }

        Build.Add<UnityEventSystemScript>("Event System");
        Build.Obj("Main");
        StartUpScript startUp = Build.Add<StartUpScript>("Splash");
        Build.Animator(startUp.gameObject, ("Splash", "LoadMainMenu")).Play("Splash");
    }
}
