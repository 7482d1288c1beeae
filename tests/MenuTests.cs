/*
 * Drives the menus through typed commands and checks the scene names, screen objects, save file
 * and options file that result. Each fact starts a run with Play.StartToMenu in a fresh save
 * folder. Some facts restart in the same folder to show that the values they wrote are read back
 * at start. Go, ToCustomize and StageOpened wrap the waits a scene change needs. The facts share
 * static game state such as StandIn.exceptions and the GeneralScript instances, which is why
 * Play.cs turns off parallel test runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menus, driven as a player would: start, menu, stages, missions, cars, customize,
/// and the file errors met on the way.</summary>
public class MenuTests
{
    /// <summary>A command that opens a scene, then the frames that start its scripts.</summary>
    static void Go(string command)
    {
        Play.Do(command);
        // Two frames after the command give the newly opened scene's scripts their start before
        // the caller reads the scene name or looks up its objects.
        GameHost.Wait(2);
    }

    /// <summary>
    /// Needs the main menu to be open. Each of the three clicks opens a scene, so each goes through
    /// Go.
    /// </summary>
    static void ToCustomize()
    {
        Go("click Play");
        Go("click Stage 1");
        Go("click Car 1");
        Assert.Equal(StringsSource.sceneNameCustomizeScene, StandIn.ActiveSceneName);
    }

    static int Coins() { return GeneralScript.resourcesManagementInstance.GetCoinNumber(); }

    /// <summary>
    /// Waits for the stage scene's scripts, then expects the stage prefix plus the number, so stage
    /// 1 is the prefix followed by "1".
    /// </summary>
    static void StageOpened(int stage)
    {
        GameHost.Wait(2);
        Assert.Equal(StringsSource.prefixGameStages + stage, StandIn.ActiveSceneName);
    }

    [Fact]
    public void StartReachesTheMenuWithTheSavedCoinsAndSound()
    {
        // A first start in a new folder begins with 500 coins.
        string folder = Play.StartToMenu();
        Assert.Equal(500, Coins());
        GameSave save = Play.ReadSave();
        save.resourcesSave.coinNumber = 777;
        // Both files are written straight through the storage managers, so only the restart below
        // can bring the new values into the game.
        GameStorageManager.WriteGameData(save);
        OptionsSave options = OptionsStorageManager.ReadOptionsData();
        options.sfxOn = false;
        OptionsStorageManager.WriteOptionsData(options);

        Play.StartToMenu(folder);
        Assert.Equal(777, Coins());
        Assert.False(AudioManager.sfxOn);
        Assert.NotNull(Play.Find<Image>("Sound Off"));
        // An empty list means no script error was recorded during the run.
        Assert.Empty(StandIn.exceptions);
    }

    [Fact]
    public void FileErrorsShowTheirPanelsAndTryAgainRunsTheWaitingStep()
    {
        // A read that fails, or whose file cannot be closed, at start shows the loading error; Try
        // again reads again and opens the menu.
        string folder = Play.StartToMenu();
        foreach (string toggle in new[] { "click Test Read Error", "click Test Close Read Error" })
        {
            // Each pass restarts in the same folder, so the failure hits the read of an existing
            // save.
            GameHost.Start(folder);
            Play.Do(toggle);
            // The toggle is already on when the start-up reads run, so the game stays on the
            // start-up scene.
            GameHost.Wait(15);
            Assert.Equal(StringsSource.sceneNameStartUp, StandIn.ActiveSceneName);
            // Clicking the toggle again turns the failure off; otherwise Try Again would fail the
            // same way.
            Play.Do(toggle);
            Play.Do("click Try Again Loading");
            GameHost.Wait(10);
            Assert.Equal(StringsSource.sceneNameMainMenu, StandIn.ActiveSceneName);
            Assert.False(GeneralScript.instance.errorPage.activeSelf || GeneralScript.instance.loadingPage.activeSelf);
        }

        // A failed write on Start shows the saving panel; Try again writes and opens the stage.
        ToCustomize();
        Play.Do("click Test Write Error");
        Play.Do("click Start");
        // The failed write leaves the play count at 0 and the customize scene stays open.
        Assert.Equal(0, OptionsStorageManager.ReadOptionsData().numberOfPlay);
        Play.Do("click Test Write Error");
        Play.Do("click Try Again Saving");
        Assert.Equal(1, OptionsStorageManager.ReadOptionsData().numberOfPlay);
        StageOpened(1);

        // A file that cannot be closed shows the closing panel; Exit quits.
        Play.StartToMenu();
        Play.Do("click Test Close Write Error");
        // Any options write will do here; the sound button writes the options, as the sound test
        // shows.
        Play.Do("click Sound Button");
        Play.Do("click Exit");
        Assert.True(GameHost.Ended);
    }

    [Fact]
    public void MainMenuPanelsLinksExitAndTheRatingPromptAtTheFifthPlay()
    {
        string folder = Play.StartToMenu();
        // A fresh folder has a play count of 0, so no rating prompt appears.
        Assert.Null(Play.Find<Button>("Rate Yes"));
        Play.Do("click Settings");
        Assert.Equal("Version " + GameStorageManager.gameVersion, Play.Find<Text>("Version").text);
        Assert.Equal("Setting Slider Animation", Play.Find<Animator>("Setting Slider").state);
        Play.Do("click Close Settings");
        Play.Do("click Social");
        Play.Do("click Telegram");
        Assert.Equal(StringsSource.linkTelegramChannel, StandIn.lastOpenedUrl);
        Play.Do("click Credits");
        Play.Do("click Close Credits");
        Play.Do("click Close Social");
        Play.Do("click Exit Game");
        Play.Do("click Exit No");
        // Exit No starts the panel's closing clip, whose animation events run Animator.ClipFrames
        // (5) frames later; the panel is checked only after that wait.
        GameHost.Wait(Animator.ClipFrames);
        Assert.Null(Play.Find<Button>("Exit No"));
        Assert.NotNull(Play.Find<Button>("Exit Game"));

        // At the fifth play the prompt shows and counts its showing; Yes opens the store page and
        // moves the play count past 5.
        OptionsSave options = OptionsStorageManager.ReadOptionsData();
        options.numberOfPlay = 5;
        OptionsStorageManager.WriteOptionsData(options);
        Play.StartToMenu(folder);
        Assert.Equal(1, OptionsStorageManager.ReadOptionsData().numberOfRecStarShown);
        Play.Do("click Rate Yes");
        Assert.Equal(StringsSource.linkMyketComment, StandIn.lastOpenedUrl);
        Assert.Equal(6, OptionsStorageManager.ReadOptionsData().numberOfPlay);
        Play.Do("click Exit Game");
        Play.Do("click Exit Yes");
        Assert.True(GameHost.Ended);
    }

    [Fact]
    public void SoundButtonsSwitchEffectsAndMusicAndWriteTheOptions()
    {
        string folder = Play.StartToMenu();
        Play.Do("click Sound Button");
        Play.Do("click Music Button");
        OptionsSave options = OptionsStorageManager.ReadOptionsData();
        Assert.False(options.sfxOn || options.musicOn);
        Assert.NotNull(Play.Find<Image>("Music Off"));
        // This is the source on the running music player that the Music Button turns on and off.
        AudioSource music = MusicPlayerScript.instance.GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Play.Do("click Music Button");
        Assert.True(OptionsStorageManager.ReadOptionsData().musicOn);
        Assert.True(music.isPlaying);

        // Music saved off stays off after a new start, on the menu and in a stage.
        Play.Do("click Music Button");
        Play.StartToMenu(folder);
        // A restart makes a new music player, so the source is looked up again.
        music = MusicPlayerScript.instance.GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        ToCustomize();
        Play.Do("click Start");
        StageOpened(1);
        // The source found after the restart stays silent when the stage opens.
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void StagesBuyOneRefuseOneAndACupStageLeadsToItsCars()
    {
        Play.StartToMenu();
        Go("click Play");
        Play.Do("click Stage 2");
        // Starting from 500 coins, buying stage 2 at 200 leaves 300 coins.
        Assert.Equal("200", Play.Find<Text>("Buy Stage Price").text);
        Play.Do("click Buy Stage Yes");
        Assert.Equal("300", Play.Find<Text>("Coin Text").text);
        GameSave save = Play.ReadSave();
        // The stage list is zero-based, so index 1 is stage 2.
        Assert.False(save.stagesList[1].isLock);
        Assert.Equal(300, save.resourcesSave.coinNumber);

        Play.Do("click Stage 4");
        // Stage 4 costs more than the 300 coins left, so Yes is disabled and No leaves index 3
        // locked.
        Assert.False(Play.Find<Button>("Buy Stage Yes").interactable);
        Assert.NotNull(Play.Find<Text>("Buy Stage Not Enough Coins"));
        Play.Do("click Buy Stage No");
        Assert.True(Play.ReadSave().stagesList[3].isLock);

        // The arrow slides the row one page; a cup stage opens its cars, and the stages open again
        // at that page.
        Play.Do("click Right Arrow");
        // Twenty frames let the slide finish before the stage on that page is clicked.
        GameHost.Wait(20);
        Go("click Stage 11");
        Assert.Equal(StringsSource.sceneNameCarsScene1, StandIn.ActiveSceneName);
        Go("click Back");
        // The row reopens at the slid position, compared to one decimal place.
        Assert.Equal(-544, Play.Find<RectTransform>("Stages Gallery").localPosition.x, 1);
        Assert.Empty(StandIn.exceptions);
    }

    [Fact]
    public void MissionsAreShownLockedAndBackLeadsToTheStages()
    {
        Play.StartToMenu();
        Go("load Missions Scene");
        // Execute returns the refusal text instead of failing the way Play.Do would, so the locked
        // mission can be checked.
        Assert.Equal("Mission 1 cannot be clicked", GameHost.Execute("click Mission 1"));
        Assert.NotNull(Play.Find<Image>("Mission 1 Lock"));
        Go("click Back");
        Assert.Equal(StringsSource.sceneNameStagesScene, StandIn.ActiveSceneName);
    }

    [Fact]
    public void CarsBuyOneAndChooseIt()
    {
        Play.StartToMenu();
        Go("click Play");
        Go("click Stage 1");
        // The drag sets the row to x = -1088, the value checked again after Back.
        Play.Do("drag Cars Gallery -1088");
        Play.Do("click Car 2");
        Assert.Equal("300", Play.Find<Text>("Buy Car Price").text);
        Play.Do("click Buy Car Yes");
        GameSave save = Play.ReadSave();
        Assert.False(save.carsList[1].isLock);
        // 500 coins less the 300 price leaves 200; index 1 is car 2.
        Assert.Equal(200, save.resourcesSave.coinNumber);

        // A second click on the now-unlocked car chooses it instead of offering it for sale.
        Go("click Car 2");
        Assert.Equal(StringsSource.sceneNameCustomizeScene, StandIn.ActiveSceneName);
        Assert.Equal(2, GeneralScript.gameManagementInstance.selectedCarID);
        // The chosen prefab must be the same object CarPrefabs gives for car 2.
        Assert.Same(CarPrefabs.Car(2), GeneralScript.gameManagementInstance.selectedCarPrefab);
        Assert.Equal("Car 2 Body 1", Play.Find<Image>("Car Body").sprite.name);

        // The row opens again at the page the car was chosen on.
        Go("click Back");
        Assert.Equal(-1088, Play.Find<RectTransform>("Cars Gallery").localPosition.x);
        Assert.Empty(StandIn.exceptions);
    }

    [Fact]
    public void CustomizeBuysAColourAndUpgradeLevelsThenStartSavesAndOpensTheStage()
    {
        Play.StartToMenu();
        ToCustomize();
        Play.Do("click Color 2");
        Assert.Equal("100", Play.Find<Text>("Buy Color Price").text);
        Play.Do("click Buy Color Yes");
        Assert.Equal("Car 1 Body 2", Play.Find<Image>("Car Body").sprite.name);
        Assert.False(Play.ReadSave().carsList[0].bodyColorsLocks[1]);
        // 500 coins less the 100 colour price leaves 400; lock index 1 is Color 2.
        Assert.Equal(400, Coins());

        // The acceleration level is priced from its own table (120), not the speed table (100).
        Play.Do("click Acceleration Up");
        Assert.Equal("120", Play.Find<Text>("Buy Upgrade Price").text);
        Play.Do("click Buy Upgrade Yes");
        // 400 coins less 120 leaves 280, which is the saved coin count.
        Assert.Equal(280, Play.ReadSave().resourcesSave.coinNumber);
        Assert.Equal(1, Play.ReadSave().carsList[0].accelerationUpgradeUnlockedLevel);
        Slider level = Play.Find<Slider>("Acceleration Level");
        // With unlocked level 1 the slider reads 2.
        Assert.Equal(2, level.value);
        Play.Do("click Acceleration Down");
        Assert.Equal(1, level.value);
        // Moving down stops at slider value 1, where the Down button is disabled.
        Assert.False(Play.Find<Button>("Acceleration Down").interactable);
        Play.Do("click Acceleration Up");
        Assert.Equal(2, level.value);
        // Moving back up within the unlocked levels costs nothing.
        Assert.Equal(280, Coins());

        // Start writes the play count and the customization, paints the car and opens the stage.
        Play.Do("click Start");
        Assert.Equal(1, OptionsStorageManager.ReadOptionsData().numberOfPlay);
        CarSave car = Play.ReadSave().carsList[0];
        // The saved values sit one below the labels: Color 2 is saved as 1, and slider value 2 as
        // acceleration level 1.
        Assert.Equal(1, car.bodyColorCustomizeNumber);
        Assert.Equal(1, car.accelerationUpgradeLevel);
        // The car prefab itself is painted, so the stage that opens next gets the chosen colour.
        Assert.Equal("Car 1 Body 2", CarPrefabs.Car(1).GetComponent<CarScript>().bodySpriteRenderer.sprite.name);
        StageOpened(1);
    }
}
