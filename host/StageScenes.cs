using UnityEngine;
using UnityEngine.UI;

/// <summary>The driving scenes "Stage 1" to "Stage 15", and "Sandbox" for the scripts no menu
/// reaches. Each stage, left to right: the "Fall Trigger" below the start ground's left edge, the
/// car's start point, a pit with water on the death layer (a car at speed jumps it, a slow one falls
/// in), the track and the "Stage End". Stages 1 to 8 grow the track with LevelCreator, 9, 10 and 15
/// with LevelCreatorV1Simple; the cup stages 11 to 14 have a fixed row of parts and are played with
/// the touch buttons, the others with the keys.</summary>
public static class StageScenes
{
    const float PitStart = 10, PitEnd = 15.2f, PartWidth = 20, StageEnd = 85;
    static GameObject[] levelParts, simpleParts;
    static GameObject cupPart;

    public static void Register()
    {
        MakeParts();
        for (int id = 1; id <= 15; id++)
        {
            int stage = id;
            StandIn.RegisterScene(StringsSource.prefixGameStages + id, () => Stage(stage));
        }
        StandIn.RegisterScene("Sandbox", Sandbox);
    }

    /// <summary>The part assets: one a difficulty level for LevelCreator (each part offers the five
    /// levels, level n makes the level n part), two for LevelCreatorV1Simple, one for the cup rows.</summary>
    static void MakeParts()
    {
        levelParts = new GameObject[5];
        GameDifficultyLevelScript[] levels = new GameDifficultyLevelScript[5];
        for (int i = 0; i < 5; i++)
        {
            levelParts[i] = Part("Level " + (i + 1) + " Part");
            GameObject level = Build.Obj("Difficulty Level " + (i + 1));
            FriendPartsScript friends = level.AddComponent<FriendPartsScript>();
            friends.friendParts = new[] { levelParts[i] };
            friends.friendPartsDX = new[] { PartWidth };
            (levels[i] = level.AddComponent<GameDifficultyLevelScript>()).FriendPDLs = new[] { friends };
            StandIn.MakeAsset(level);
        }
        foreach (GameObject part in levelParts)
        {
            PartScript script = part.AddComponent<PartScript>();
            script.partName = part.name;
            script.parentLayerName = "Game Layer";
            script.GameDifficultyLevels_GDL = levels;
            StandIn.MakeAsset(part);
        }
        // Each simple part offers the other, level or a step up (A) or down (B).
        simpleParts = new[] { Part("Simple Part A"), Part("Simple Part B") };
        for (int i = 0; i < 2; i++)
        {
            PartScriptV1Simple script = simpleParts[i].AddComponent<PartScriptV1Simple>();
            script.partName = simpleParts[i].name;
            script.parentLayerName = "Game Layer";
            script.friendParts = new[] { simpleParts[1 - i], simpleParts[1 - i] };
            script.friendPartsDX = new[] { PartWidth, PartWidth };
            script.friendPartsDY = new[] { 0, i == 0 ? 0.5f : -0.5f };
        }
        foreach (GameObject part in simpleParts) StandIn.MakeAsset(part);
        cupPart = Part("Cup Part");
        Box("BlockBackGameObject", cupPart.transform, 0, 2.5f, 0.2f, 5, Layers.Ground).SetActive(false);
        StandIn.MakeAsset(cupPart);
    }

    /// <summary>A track part, its origin at its left edge on the ground: ground, StartPosition, three
    /// coins each under its own parent, a nitro and a fuel pickup.</summary>
    static GameObject Part(string name)
    {
        GameObject part = Build.Obj(name);
        Box("Ground", part.transform, PartWidth / 2, -2, PartWidth, 4, Layers.Ground);
        Build.Obj("StartPosition", part.transform);
        for (int i = 0; i < 3; i++)
        {
            // A coin hides its parent after its rise, so each coin has its own.
            Transform holder = Build.Obj("Coin Holder", part.transform, 4 + 0.8f * i, 1).transform;
            GameObject coin = Trigger("Coin", holder, 0, 0, 0.6f, 0.6f, "Coin", Layers.Collectable);
            coin.AddComponent<CoinScript>().MoveUpSpeed = new Vector2(0, 0.05f);
            Build.Animator(coin);
        }
        Trigger("Nitro Pickup", part.transform, 10, 1, 0.6f, 0.6f, "Nitro", Layers.Collectable);
        Trigger("Fuel Pickup", part.transform, 15, 1, 0.6f, 0.6f, "Fuel", Layers.Collectable);
        return part;
    }

    static GameObject Box(string name, Transform parent, float x, float y, float width, float height, int layer)
    {
        GameObject box = Build.Obj(name, parent, x, y);
        box.layer = layer;
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static GameObject Trigger(string name, Transform parent, float x, float y, float width, float height, string tag, int layer = 0)
    {
        GameObject trigger = Box(name, parent, x, y, width, height, layer);
        trigger.tag = tag;
        trigger.GetComponent<BoxCollider2D>().isTrigger = true;
        return trigger;
    }

    static GameObject Place(GameObject prefab, Transform parent, float x)
    {
        GameObject part = Object.Instantiate(prefab, parent);
        part.transform.position = new Vector3(x, 0, 0);
        return part;
    }

    static void Stage(int id)
    {
        bool cup = id >= 11 && id <= 14, simple = id == 9 || id == 10 || id == 15;
        GameObject handler = Build.Obj("Event Handler");
        GameSceneManagement scene = handler.AddComponent<GameSceneManagement>();
        GameMenuScript menu = handler.AddComponent<GameMenuScript>();
        InputManager input = handler.AddComponent<InputManager>();
        (input.keyboardInputType, input.touchJoystickInputType) = (!cup, cup);
        ScoreManagement score = handler.AddComponent<ScoreManagement>();
        handler.AddComponent<FPSDisplay>();

        Transform game = Build.Obj("Game Layer").transform;
        scene.carStartPoint = Build.Obj("Car Start Point", game).transform;
        (scene.dustColor, scene.dirtColor) = (new Color(0.8f, 0.7f, 0.5f), new Color(0.4f, 0.3f, 0.2f));
        scene.particleDustEnabled = scene.particleDirtEnabled = true;
        GameObject start = Box("Start Ground", game, (PitStart - 15) / 2, -2, PitStart + 15, 4, Layers.Ground);
        Trigger("Fall Trigger", game, -30, -17, 30, 26, "Fall Trigger");
        Trigger("Water", game, (PitStart + PitEnd) / 2, -5, PitEnd - PitStart, 6, "Untagged", Layers.Death);
        Trigger("Stage End", game, StageEnd, 10, 2, 40, "Stage End");
        if (cup) CupRow(game);
        else if (simple)
        {
            LevelCreatorV1Simple creator = Build.Add<LevelCreatorV1Simple>("Level Creator", game);
            creator.lastPart = start;
            creator.newPart = Place(simpleParts[0], game, PitEnd);
        }
        else
        {
            LevelCreator creator = Build.Add<LevelCreator>("Level Creator", game);
            creator.GDLEndScore = new float[] { 4, 10, 20, 40, 5000 };
            creator.lastPart = start;
            creator.newPart = Place(levelParts[0], game, PitEnd);
        }

        Transform ui = Build.Obj("Main").transform;
        score.scoreUIText = Build.Label("Score Text", ui);
        score.scoreBestUIText = Build.Label("Best Score Text", ui);
        Build.Add<Slider>("Nitro Slider", ui);
        Build.Add<Slider>("Fuel Slider", ui);
        Build.Label("Nitro Number Text", ui);
        Build.Label("Coin Number Text", ui);
        menu.fuelWarningGO = Build.Label("Fuel Warning", ui, "Low fuel").gameObject;
        menu.pauseButtonGameObject = Build.Button("Pause", ui, menu.OnPauseButtonClick).gameObject;
        string[] touch = { "Front", "Back", "Brake", "Nitro" };
        for (int i = 0; i < 4; i++)
        {
            Joystick button = Build.Add<Joystick>(touch[i], ui);
            button.myInputManager = input;
            button.gameObject.AddComponent<Image>().sprite = Build.Sprite(touch[i] + " Button");
            (button.isGoFrontButton, button.isGoBackButton, button.isGoStopButton, button.isGoNitroButton) = (i == 0, i == 1, i == 2, i == 3);
        }
        menu.pausePanelGameObject = Panel("Pause Panel", "", ui, menu, score, false);
        Build.Button("Resume", menu.pausePanelGameObject.transform, menu.OnResumeButtonClick);
        Build.Button("Help", menu.pausePanelGameObject.transform, menu.OnHelp1ButtonClick);
        menu.gameOverPanelGameObject = Panel("Game Over Panel", "Game Over ", ui, menu, score, true);
        menu.winPanelGameObject = Panel("Win Panel", "Win ", ui, menu, score, true);
        menu.HelpPanelGameObjects = new GameObject[3];
        string[] help = { cup ? "Front drives, Back reverses." : "The right arrow drives, the left arrow reverses.",
            cup ? "Brake stops; Nitro speeds up while a charge lasts." : "Z brakes; X speeds up while a nitro charge lasts.",
            "Pick up coins, nitro and fuel; reach the end before the fuel runs out." };
        for (int i = 0; i < 3; i++)
        {
            GameObject page = menu.HelpPanelGameObjects[i] = Build.Panel("Help " + (i + 1), ui);
            Build.Label("Help " + (i + 1) + " Text", page.transform, help[i]);
        }
        Build.Button("Help Page 2", menu.HelpPanelGameObjects[0].transform, menu.OnHelp2ButtonClick);
        Build.Button("Help Page 3", menu.HelpPanelGameObjects[1].transform, menu.OnHelp3ButtonClick);
        Build.Button("Close Help", menu.HelpPanelGameObjects[2].transform, () => menu.OnCloseHelpButtonClick(menu.HelpPanelGameObjects[2]));
    }

    /// <summary>A pause, game-over or win panel: the closing clip hides it and resumes; the opening
    /// clip of the game-over and win panels shows the scores. Its buttons restart and go to the menu.</summary>
    static GameObject Panel(string name, string prefix, Transform ui, GameMenuScript menu, ScoreManagement score, bool scores)
    {
        GameObject panel = Build.Panel(name, ui);
        PausePanelScript script = panel.AddComponent<PausePanelScript>();
        script.eventHandler = menu.gameObject;
        script.scoreScript = score;
        if (scores)
        {
            script.scoreUIText = Build.Label(prefix + "Score", panel.transform);
            script.scoreBestUIText = Build.Label(prefix + "Best", panel.transform);
            script.scoreLastUIText = Build.Label(prefix + "Last", panel.transform);
            Build.Animator(panel, ("pausePanelState=-1", "InactivatePausePanel"), ("pausePanelState=1", "SetUIScores"));
        }
        else Build.Animator(panel, ("pausePanelState=-1", "InactivatePausePanel"));
        Build.Button(prefix + "Restart", panel.transform, menu.OnRestartButtonClick);
        Build.Button(prefix + "Menu", panel.transform, menu.OnMenuButtonClick);
        return panel;
    }

    /// <summary>The cup stages' fixed row of five parts, three shown at a time, and a row of five
    /// backgrounds, both moved along by the car.</summary>
    static void CupRow(Transform game)
    {
        CupRowFollower follower = Build.Add<CupRowFollower>("Cup Row Follower", game);
        SideScrollingActivatingMapOptimizer map = follower.map = Build.Add<SideScrollingActivatingMapOptimizer>("Map Optimizer", game);
        map.parts = new GameObject[5];
        for (int i = 0; i < 5; i++) map.parts[i] = Place(cupPart, game, PitEnd + PartWidth * i);
        GameObject backgrounds = Build.Obj("Cup Backgrounds", game, -20, 3);
        backgrounds.AddComponent<BackgroundScript>().deltaZarib = new Vector2(0.3f, 0);
        BackgroundManager manager = follower.backgrounds = backgrounds.AddComponent<BackgroundManager>();
        manager.backgroundParts = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            manager.backgroundParts[i] = Build.Obj("Cup Background " + (i + 1), backgrounds.transform, PartWidth * i, 0);
            Build.Obj("StartPosition", manager.backgroundParts[i].transform);
        }
        foreach (GameObject[] row in new[] { map.parts, manager.backgroundParts })
            for (int i = 3; i < 5; i++) row[i].SetActive(false);
        (map.currentPart, map.nextPart) = (map.parts[1], map.parts[2]);
        (manager.currentPart, manager.nextPart) = (manager.backgroundParts[1], manager.backgroundParts[2]);
    }

    /// <summary>Opened with `load Sandbox`: a car driven by Player1 (wheel joints), one by Player2
    /// (hinge joints), an OverlapTestScript object over the ground and MainScriptOfGameplay.</summary>
    static void Sandbox()
    {
        Box("Ground", null, 0, -2, 200, 4, Layers.Ground);
        Build.Add<MainScriptOfGameplay>("Main Script");
        WheelJoint2D back1 = SandboxCar<WheelJoint2D>("Player1 Car", 0);
        back1.gameObject.AddComponent<Player1>().backWheel = back1;
        HingeJoint2D back2 = SandboxCar<HingeJoint2D>("Player2 Car", -10);
        back2.gameObject.AddComponent<Player2>().backWheel = back2;
        OverlapTestScript overlap = Build.Obj("Overlap Test", null, 10, 1).AddComponent<OverlapTestScript>();
        overlap.downBoxSize = new Vector3(1, 1, 0);
        overlap.downBoxOffsetOfCarBody = new Vector3(0, -1, 0);
        overlap.hitFromDownLayer = 1 << Layers.Ground;
    }

    /// <summary>A body with two wheels resting on the ground at x; returns its back (second) joint.</summary>
    static T SandboxCar<T>(string name, float x) where T : AnchoredJoint2D
    {
        GameObject body = Box(name, null, x, 1, 2.8f, 0.8f, 0);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<T>();
        foreach (float dx in new[] { 1.1f, -1.1f }) Build.Obj("Wheel", body.transform, dx, -0.5f).AddComponent<CircleCollider2D>();
        return body.AddComponent<T>();
    }
}

/// <summary>Plays the editor's part in the cup stages: the row's optimizer and background manager
/// follow the car, which no scene field can name before GameSceneManagement makes it.</summary>
public class CupRowFollower : MonoBehaviour
{
    public SideScrollingActivatingMapOptimizer map;
    public BackgroundManager backgrounds;

    void Start()
    {
        GameObject body = GameObject.FindGameObjectWithTag("Player");
        map.followedGameObject = backgrounds.followedGameObject = body;
        backgrounds.GetComponent<BackgroundScript>().cameraTransform = body.transform.parent.Find("Main Camera");
    }
}
