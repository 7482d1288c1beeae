using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The driving stages, played as a player would: from the customize page's Start, holding
/// keys or pressing the touch buttons, running frames.</summary>
public class DrivingTests
{
    /// <summary>A new save, the menu, the stage, its first car and Start; then the first-play help
    /// is closed unless it is kept.</summary>
    static void Drive(int stage, bool keepHelp = false)
    {
        // Each drive starts from a new save, so scores, coins and the help flag begin from their
        // defaults.
        Play.StartToMenu();
        foreach (string button in new[] { "Play", "Stage " + stage, "Car 1", "Start" })
        {
            Play.Do("click " + button);
            GameHost.Wait(2);
        }
        // The stage's scene is named by the prefix and the number, so stage 11 gives the prefix
        // followed by "11".
        Assert.Equal(StringsSource.prefixGameStages + stage, StandIn.ActiveSceneName);
        // A kept help leaves time at 0 and the car still, as the help test checks.
        if (keepHelp) return;
        // The help pages are stepped through in order before Close Help is clicked.
        Play.Do("click Help Page 2");
        Play.Do("click Help Page 3");
        Play.Do("click Close Help");
    }

    static Transform Car { get { return Play.Find<Transform>("Car Body"); } }

    static string Text(string name) { return Play.Find<Text>(name)?.text; }

    static int Score() { return ScoreManagement.instance.GetNewScoreInt(); }

    /// <summary>Runs frames until the condition holds, for at most a minute of play.</summary>
    static void Until(Func<bool> done)
    {
        // At 50 frames a second, 3000 frames are 60 s. The condition runs once more after the
        // loop, so a condition that presses buttons acts one extra time.
        for (int i = 0; i < 3000 && !done(); i++) GameHost.Wait(1);
        Assert.True(done());
    }

    /// <summary>After the slow motion, the panel shows the run's score.</summary>
    static void PanelShown(string panel)
    {
        // Text gives null while the panel is not there, and an empty score means the panel is not
        // filled in yet.
        Until(() => !string.IsNullOrEmpty(Text(panel + "Score")));
        Assert.Equal(0, Time.timeScale);
        // The score is shown as the whole number and " m", so 42 shows as "42 m".
        Assert.Equal(Score() + " m", Text(panel + "Score"));
    }

    [Fact]
    public void DrivingForwardRaisesTheScoreAndTheBestMakesPartsAheadFromTheNextLevelAndBrakes()
    {
        Drive(1);
        Play.Do("keys RightArrow");
        GameHost.Wait(50);
        Assert.InRange(Car.position.x, 5, 10);
        Assert.Equal(Score() + " m", Text("Score Text"));
        Assert.True(Score() > 0);
        // The camera stays 5 ahead of the car on x, checked to three decimal places.
        Assert.Equal(Car.position.x + 5, Play.Find<Transform>("Main Camera").position.x, 3);
        Assert.True(Play.Find<ParticleSystem>("Back Wheel Dust").emission.enabled);
        Assert.Equal("Car 1 Gas Loop", Car.GetComponents<AudioSource>()[1].clip.name);

        // The first end score is 4: the part made once the car has passed it is from level 2.
        Assert.Null(Play.Find<PartScript>("Level 2 Part"));
        Until(() => Car.position.x > 36);
        Assert.NotNull(Play.Find<PartScript>("Level 2 Part"));
        Assert.Null(Play.Find<PartScript>("Level 3 Part"));
        // The start ground is gone once the car has left it behind.
        Assert.Null(GameObject.Find("Start Ground"));
        Assert.True(LevelCreator.instance.newPart.transform.position.x > Car.position.x + 15);

        // Holding only Z releases RightArrow. The car stops within 15 frames and then stays put
        // for 10.
        Play.Do("keys Z");
        GameHost.Wait(15);
        float x = Car.position.x;
        GameHost.Wait(10);
        Assert.Equal(x, Car.position.x);
        Play.Do("click Pause");
        Play.Do("click Menu");
        // Menu writes the best score to the save before it leaves.
        Assert.Equal(Score(), Play.ReadSave().stagesList[0].stageBestScore);
        Assert.Empty(StandIn.exceptions);
    }

    [Fact]
    public void TouchButtonsPickUpCoinsNitroAndFuelAndSpendTheNitroInACupStage()
    {
        Drive(11);
        float x = Car.position.x;
        // No nitro has been picked up yet, so pressing it does not move the car.
        Play.Do("press Nitro");
        GameHost.Wait(20);
        Assert.Equal(x, Car.position.x);
        Play.Do("release Nitro");

        // Creeping over a row, each coin is taken on its own.
        Rigidbody2D body = Car.GetComponent<Rigidbody2D>();
        Play.Do("press Front");
        Until(() => Car.position.x > 6);
        Play.Do("release Front");
        Until(() =>
        {
            // Below 0.8 a single tap of Front pushes the car on; otherwise one frame runs.
            if (body.velocity.x < 0.8f) { Play.Do("press Front"); Play.Do("release Front"); }
            else GameHost.Wait(1);
            return Text("Coin Number Text") == "15";
        });
        Play.Do("press Front");
        Until(() => Car.position.x > 27);
        Assert.Equal("15", Text("Coin Number Text"));
        Assert.Equal("1/3", Text("Nitro Number Text"));
        // The fuel pick-up lies between x 27 and 31, so the slider must rise across that stretch.
        float fuel = Play.Find<Slider>("Fuel Slider").value;
        Until(() => Car.position.x > 31);
        Assert.True(Play.Find<Slider>("Fuel Slider").value > fuel);
        Play.Do("release Front");

        // Back to the start, then the nitro: it drives until its charge is spent.
        Play.Do("press Back");
        Until(() => Car.position.x < -5);
        Play.Do("release Back");
        // Braking brings the car to rest before the nitro is fired.
        Play.Do("press Brake");
        GameHost.Wait(15);
        Play.Do("release Brake");
        Play.Do("press Nitro");
        GameHost.Wait(10);
        // After 10 frames the charge is only partly spent.
        Assert.InRange(Play.Find<Slider>("Nitro Slider").value, 0.1f, 0.99f);
        Until(() => Text("Nitro Number Text") == "0/3");
        Assert.Equal(0, Play.Find<Slider>("Nitro Slider").value);
        Assert.True(Car.position.x > 30);
        Play.Do("release Nitro");

        // Past the third part's start the rows of parts and backgrounds show their fourth and hide their first.
        GameObject[] parts = Play.Find<SideScrollingActivatingMapOptimizer>("Map Optimizer").parts;
        GameObject[] backgrounds = Play.Find<BackgroundManager>("Cup Backgrounds").backgroundParts;
        Assert.True(parts[0].activeSelf && !parts[3].activeSelf);
        Play.Do("press Front");
        Until(() => Car.position.x > parts[2].transform.position.x + 1);
        Assert.True(!parts[0].activeSelf && parts[3].activeSelf);
        Assert.True(!backgrounds[0].activeSelf && backgrounds[3].activeSelf);
        Assert.Empty(StandIn.exceptions);
    }

    [Fact]
    public void AnEmptyTankTheFallTriggerAndTheDeathZoneEachEndTheRun()
    {
        Drive(1);
        // No key is held, so the fuel runs down with the car standing. The warning shows when the
        // slider is between 0.2 and 0.28.
        Until(() => Play.Find<Text>("Fuel Warning") != null);
        Assert.InRange(Play.Find<Slider>("Fuel Slider").value, 0.2f, 0.28f);
        PanelShown("Game Over ");

        Drive(1);
        // Driving left from the start reaches the fall trigger.
        Play.Do("keys LeftArrow");
        PanelShown("Game Over ");
        Assert.True(PlayerScript.enteredFallArea);

        // Rolling slowly into the pit drops the car into the water, which the driver's head meets.
        Drive(1);
        Play.Do("keys RightArrow");
        GameHost.Wait(25);
        // An empty key list releases RightArrow and leaves the car rolling.
        Play.Do("keys");
        PanelShown("Game Over ");
        // The flag is false again, so this run was ended by the water and not by the fall area.
        Assert.False(PlayerScript.enteredFallArea);
        Assert.InRange(Car.position.x, 10, 15.2f);
        Assert.Empty(StandIn.exceptions);
    }

    [Fact]
    public void TheStageEndWinsAndAfterTheSlowMotionThePanelShowsTheScoresAndTheSaveHoldsThem()
    {
        Drive(1);
        Play.Do("keys RightArrow");
        Until(() => GameManagement.gameCurrentStatus == GameManagement.GameStatus.WON);
        // During the slow motion time runs at a scale between 0 and 1.
        Assert.InRange(Time.timeScale, 0.01f, 0.99f);
        Assert.Equal("Win Music", MusicPlayerScript.instance.GetComponent<AudioSource>().clip.name);
        GameHost.Wait(100);
        Assert.Null(Play.Find<Text>("Win Score"));

        PanelShown("Win ");
        Assert.Equal(Score() + " m", Text("Win Best"));
        // A new save has no earlier score, so the previous best shows as 0 m.
        Assert.Equal("0 m", Text("Win Last"));
        GameSave save = Play.ReadSave();
        Assert.Equal(Score(), save.stagesList[0].stageBestScore);
        // A new save starts with 500 coins, and the run's coins are added to them.
        Assert.Equal(500 + int.Parse(Text("Coin Number Text")), save.resourcesSave.coinNumber);
        Assert.Empty(StandIn.exceptions);
    }

    [Fact]
    public void PauseFreezesTimeResumeRestoresItAndRestartAndMenuSaveFirst()
    {
        Drive(1);
        Play.Do("keys RightArrow");
        GameHost.Wait(40);
        Play.Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        float x = Car.position.x;
        GameHost.Wait(20);
        Assert.Equal(x, Car.position.x);
        Play.Do("click Resume");
        // A second Resume is clicked while the closing animation runs.
        Play.Do("click Resume");
        GameHost.Wait(Animator.ClipFrames);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Play.Find<Button>("Resume"));
        GameHost.Wait(10);
        Assert.True(Car.position.x > x);

        // A second Resume leaves nothing behind that would close the next pause.
        Play.Do("keys");
        Play.Do("click Pause");
        // The pause stays open for two animation lengths, which shows the second Resume was
        // dropped.
        GameHost.Wait(Animator.ClipFrames * 2);
        Assert.Equal(0, Time.timeScale);
        int score = Score();
        Play.Do("click Restart");
        // Restart writes the best score before the stage reloads.
        Assert.Equal(score, Play.ReadSave().stagesList[0].stageBestScore);
        GameHost.Wait(2);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(score + " m", Text("Best Score Text"));
        Assert.InRange(Car.position.x, -0.1f, 0.1f);

        Play.Do("keys RightArrow");
        GameHost.Wait(80);
        Play.Do("click Pause");
        score = Score();
        Play.Do("click Menu");
        Assert.Equal(score, Play.ReadSave().stagesList[0].stageBestScore);
        GameHost.Wait(3);
        Assert.Equal(StringsSource.sceneNameMainMenu, StandIn.ActiveSceneName);
        Assert.Empty(StandIn.exceptions);
    }

    [Fact]
    public void TheFirstPlayHelpPausesAndClosingItSavesThatItWasSeen()
    {
        Drive(1, keepHelp: true);
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Play.Find<Button>("Pause"));
        Play.Do("keys RightArrow");
        GameHost.Wait(20);
        // With time stopped, the held key does not move the car.
        Assert.InRange(Car.position.x, -0.1f, 0.1f);
        Play.Do("click Help Page 2");
        Assert.Null(Play.Find<Text>("Help 1 Text"));
        Play.Do("click Help Page 3");
        // The first-play flag stays set until the help is closed.
        Assert.True(Play.ReadSave().isFirstPlay);
        Play.Do("click Close Help");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.ReadSave().isFirstPlay);
        Assert.Null(Play.Find<Text>("Help 3 Text"));
        Assert.NotNull(Play.Find<Button>("Pause"));

        Play.Do("keys");
        Play.Do("click Pause");
        Play.Do("click Restart");
        GameHost.Wait(2);
        Assert.Null(Play.Find<Text>("Help 1 Text"));
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(StandIn.exceptions);
    }
}
