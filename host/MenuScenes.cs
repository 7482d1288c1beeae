/*
 * Register ties each menu scene name to a method that builds that scene's objects in code and
 * wires their buttons to the scene's menu script. Shared builders make the repeated parts: tiles
 * in a scrolled gallery, buy panels with price, Yes, No and a short-coins note, the coin button,
 * the black panel and the arrow. Panels and most overlay images start hidden for the scripts to
 * show. A Button is added to each clickable script's own object, so the click command reaches it
 * by that object's name.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The menu scenes: "MainMenu", "Stages Scene", "Missions Scene", "Cars Scene", the four
/// cup cars scenes and "Customize Scene".</summary>
public static class MenuScenes
{
    /// <summary>A stage or car page's width in the scrolled rows.</summary>
    const int Page = 544;

    public static void Register()
    {
        // Clears the cached car prefabs, so the first car tile of this run makes them afresh.
        CarPrefabs.Reset();
        StandIn.RegisterScene(StringsSource.sceneNameMainMenu, MainMenu);
        StandIn.RegisterScene(StringsSource.sceneNameStagesScene, Stages);
        StandIn.RegisterScene("Missions Scene", Missions);
        StandIn.RegisterScene(StringsSource.sceneNameCarsScene, Cars);
        for (int cup = 1; cup <= 4; cup++)
        {
            // A copy per turn, so each scene's lambda keeps its own cup number instead of the loop
            // variable shared by every turn.
            int c = cup;
            StandIn.RegisterScene("Cup " + c + " Cars Scene", () => CupCars(c));
        }
        StandIn.RegisterScene(StringsSource.sceneNameCustomizeScene, Customize);
    }

    static void MainMenu()
    {
        MainMenuScript menu = Build.Add<MainMenuScript>("Event Handler");
        Build.Label("Farsi Title", null).gameObject.AddComponent<TestFarsi1>().TEXT1 = "سلام";
        Build.Button("Play", null, menu.OnPlayClick);
        menu.BlackTrImage = Black();

        SettingSliderScript slider = Build.Add<SettingSliderScript>("Setting Slider");
        Build.Animator(slider.gameObject);
        SoundButton sound = Build.Add<SoundButton>("Sound Button", slider.transform);
        sound.sfxOff = Img("Sound Off", sound.transform, "Off", false).gameObject;
        Clickable(sound, sound.changeOffSound);
        SoundButton music = Build.Add<SoundButton>("Music Button", slider.transform);
        music.musicOff = Img("Music Off", music.transform, "Off", false).gameObject;
        Clickable(music, music.changeOffSound);

        // One click runs both the menu's handler and the slider's animation; Close Settings below
        // runs the matching pair.
        Build.Button("Settings", null, () => { menu.OnSettingButtonClick(); slider.PlaySettingSliderAnimation(); });
        Transform settings = (menu.settingsPanelGameObject = Build.Panel("Settings Panel", null)).transform;
        menu.gameVersionText = Build.Label("Version", settings);
        Build.Button("Close Settings", settings, () => { menu.OnCancelSettingsButtonClick(); slider.PlaySettingSliderBackAnimation(); });

        Build.Button("Social", null, menu.OnSocialButtonClick);
        Transform social = (menu.socialPanelGameObject = Build.Panel("Social Panel", null)).transform;
        Build.Button("Comment", social, menu.ShowCommentPage);
        Build.Button("Other Products", social, menu.ShowTeamOtherProductsPage);
        Build.Button("Telegram", social, menu.ShowTelegramChannel);
        Build.Button("Instagram", social, menu.ShowInstagramChannel);
        Build.Button("Credits", social, menu.ShowCredits);
        Build.Button("Mail", social, menu.ShowGmail);
        Build.Button("Close Social", social, menu.OnCancelSocialButtonClick);
        // Top-level panels, not children of the social panel, so hiding that panel leaves them as
        // they are.
        menu.creditsPanelGameObject = Build.Panel("Credits Panel", null);
        Build.Button("Close Credits", menu.creditsPanelGameObject.transform, menu.OnCancelCreditsButtonClick);
        menu.gmailPanelGameObject = Build.Panel("Mail Panel", null);
        Build.Button("Close Mail", menu.gmailPanelGameObject.transform, menu.OnCancelGmailButtonClick);

        menu.exitButtonGameObject = Build.Button("Exit Game", null, menu.ShowExitGameDialog).gameObject;
        GameObject exit = menu.exitPanelGameObject = Build.Panel("Exit Panel", null);
        PausePanelScript pause = exit.AddComponent<PausePanelScript>();
        pause.isMainMenu = true;
        pause.eventHandler = menu.gameObject;
        // When the clip for pausePanelState = -1 ends, the animator calls InactivatePausePanel on
        // the exit panel's object.
        Build.Animator(exit, ("pausePanelState=-1", "InactivatePausePanel"));
        Build.Button("Exit Yes", exit.transform, menu.OnYesExitClick);
        Build.Button("Exit No", exit.transform, menu.OnNoExitClick);

        menu.recommendStarPanelGO = Build.Panel("Rate Panel", null);
        Build.Button("Rate Yes", menu.recommendStarPanelGO.transform, menu.OnYesRecommendStarBtn);
        Build.Button("Rate No", menu.recommendStarPanelGO.transform, menu.OnNoRecommendStarBtn);
    }

    static void Stages()
    {
        StagesMenuScript menu = Build.Add<StagesMenuScript>("Event Handler");
        SeasonsMenuScript seasons = menu.gameObject.AddComponent<SeasonsMenuScript>();
        RectTransform gallery = menu.galleryRTransform = Gallery("Stages Gallery");
        seasons.stagesBtnsCollectionGameObject = gallery.gameObject;
        seasons.stagesMoveSpeed = 32;
        // Shared scroll points at ±1.5 and ±0.5 page widths, that is ±816 and ±272.
        GameObject left = Build.Obj("Point Left", null, -1.5f * Page, 0), right = Build.Obj("Point Right", null, 1.5f * Page, 0);
        GameObject left2 = Build.Obj("Point Left 2", null, -0.5f * Page, 0), right2 = Build.Obj("Point Right 2", null, 0.5f * Page, 0);
        GameObject[] buttons = new GameObject[15];
        for (int id = 1; id <= 15; id++)
        {
            // Copied so each tile's click passes its own stage number.
            int stage = id;
            StageButtonScript s = Build.Add<StageButtonScript>("Stage " + id, gallery);
            Clickable(s, () => menu.OnStageButtonClick(stage));
            // Tiles sit one page apart: stage 1 at 0, stage 15 at 14·544 = 7616.
            s.transform.localPosition = new Vector3((id - 1) * Page, 0, 0);
            s.stageButtonID = id;
            // Name and scene to load are the same string: the stage prefix plus the id.
            s.stageName = s.stageSceneNameToLoad = StringsSource.prefixGameStages + id;
            // Stage 1 costs 0; stage 15 costs 14·200 = 2800.
            s.buyCoinValue = (id - 1) * 200;
            (s.lockImageObject, s.buttonPricePanel, s.buttonPriceText, s.offBannerGO) = TileParts(s.transform);
            s.awardImageObject = Img(s.name + " Award", s.transform, "Award", false).gameObject;
            s.scorePText = Build.Label(s.name + " Score", s.transform);
            // Score, progress and distance flag all start hidden.
            s.scorePText.gameObject.SetActive(false);
            s.myProgressSlider = Build.Add<Slider>(s.name + " Progress", s.transform);
            s.myProgressSlider.gameObject.SetActive(false);
            s.maxDistanceGO = Img(s.name + " Max Distance", s.transform, "Flag", false).gameObject;
            // Each tile also gets scroll data: the four shared points and a scale range of 0.8 to
            // 1.
            ScrollRectItemScript scroll = s.gameObject.AddComponent<ScrollRectItemScript>();
            (scroll.pointLeftGOb, scroll.pointRightGOb, scroll.pointLeftGOb2, scroll.pointRightGOb2) = (left, right, left2, right2);
            (scroll.minScale, scroll.maxScale) = (0.8f, 1);
            buttons[id - 1] = s.gameObject;
        }
        // Both scripts get the same array, so they index the same tiles.
        menu.StageButtonGameObjects = seasons.StageButtonGameObjects = buttons;
        seasons.leftArrowButton = Build.Button("Left Arrow", null, seasons.OnLeftArrowButtonClick);
        seasons.rightArrowButton = Build.Button("Right Arrow", null, seasons.OnRightArrowButtonClick);
        menu.blackTRPanel = Black();
        // The buy panel's Yes button, price text and note come back through out parameters
        // straight into the menu's fields.
        menu.buyStagePanel = BuyPanel("Stage", menu.OnBuyStageYesButttonClick, menu.OnBuyStageNoButttonClick,
            out menu.buyStageYesBtn, out menu.buyStagePriceText, out menu.buyStageNotEnoughCoinTextGO);
        menu.arrowToStoreGO = Arrow();
        menu.coinUIScr = Coins(false);
        Build.Button("Back", null, menu.OnBackButtonClick);
    }

    /// <summary>Opened with `load` only: the mission buttons stay locked.</summary>
    static void Missions()
    {
        MissionsMenuScript menu = Build.Add<MissionsMenuScript>("Event Handler");
        for (int id = 1; id <= 3; id++)
        {
            MissionButtonScript m = Build.Add<MissionButtonScript>("Mission " + id);
            Clickable(m, m.OnMissionButtonClick);
            m.missionsMenuScr = menu;
            m.missionButtonID = id;
            m.missionName = m.name;
            // Mission n loads the stage scene with the same number.
            m.missionSceneNameToLoad = StringsSource.prefixGameStages + id;
            // The lock stays visible, as Img's default is active.
            m.lockImageObject = Img(m.name + " Lock", m.transform, "Lock").gameObject;
        }
        Build.Button("Back", null, menu.OnBackButtonClick);
    }

    static void Cars()
    {
        CarsMenuScript menu = Build.Add<CarsMenuScript>("Event Handler");
        int[] ids = new int[CarPrefabs.Count];
        // Car ids 1 to 17, one per prefab; the tuple below takes CarsPage's parts in the order it
        // returns them.
        for (int i = 0; i < ids.Length; i++) ids[i] = i + 1;
        (menu.galleryRTransform, menu.carButtonGameObjects, menu.blackTRPanel, menu.buyCarPanel, menu.buyCarYesBtn,
            menu.buyCarPriceText, menu.buyCarNotEnoughCoinTextGO, menu.arrowToStoreGO, menu.coinUIScr) =
            CarsPage(ids, menu.OnCarButtonClick, menu.OnBuyCarYesButttonClick, menu.OnBuyCarNoButttonClick, menu.OnBackButtonClick);
    }

    /// <summary>A cup's cars: the first car and two of its own.</summary>
    static void CupCars(int cup)
    {
        // Tiles are cars 1, 4·cup and 4·cup + 1: cup 1 gives 1, 4 and 5; cup 4 gives 1, 16 and 17,
        // the last prefab.
        CupCarsMenuScript menu = Build.Add<CupCarsMenuScript>("Event Handler");
        (menu.galleryRTransform, menu.carButtonGameObjects, menu.blackTRPanel, menu.buyCarPanel, menu.buyCarYesBtn,
            menu.buyCarPriceText, menu.buyCarNotEnoughCoinTextGO, menu.arrowToStoreGO, menu.coinUIScr) =
            CarsPage(new[] { 1, 4 * cup, 4 * cup + 1 }, menu.OnCarButtonClick, menu.OnBuyCarYesButttonClick, menu.OnBuyCarNoButttonClick, menu.OnBackButtonClick);
    }

    /// <summary>A cars page's parts, for CarsMenuScript and CupCarsMenuScript alike: the gallery and
    /// its tiles, the black panel, the buy panel and its parts, the arrow, the coins and Back.</summary>
    static (RectTransform, GameObject[], GameObject, GameObject, Button, Text, GameObject, GameObject, CoinUIScript) CarsPage(
        int[] ids, Action<int> click, UnityAction yes, UnityAction no, UnityAction back)
    {
        // The returned tuple's order must match the callers' deconstruction, since both assign the
        // same nine fields in this order.
        RectTransform gallery = Gallery("Cars Gallery");
        GameObject[] tiles = CarTiles(gallery, ids, click);
        GameObject black = Black();
        // The No button is not returned; it only calls no.
        GameObject panel = BuyPanel("Car", yes, no, out Button yesButton, out Text price, out GameObject notEnough);
        GameObject arrow = Arrow();
        CoinUIScript coins = Coins(false);
        Build.Button("Back", null, back);
        return (gallery, tiles, black, panel, yesButton, price, notEnough, arrow, coins);
    }

    static void Customize()
    {
        Build.Obj("Main");
        CustomizeMenuScript menu = Build.Add<CustomizeMenuScript>("Event Handler");
        menu.uiCarPanel = Build.Obj("Car Picture");
        menu.uiBodyColorsButtons = CustomizeButtons("Color", menu.OnColorCustomizeButtonClick);
        menu.uiWheelsButtons = CustomizeButtons("Wheel", menu.OnWheelCustomizeButtonClick);
        string[] upgrades = { "Speed", "Acceleration", "Brake", "Nitro", "Fuel" };
        menu.upgradeSliderScript = new UpgradeSliderScript[upgrades.Length];
        for (int i = 0; i < upgrades.Length; i++)
        {
            // The level buttons pass ids 1 to 5 while the array index runs 0 to 4: Speed is index
            // 0, id 1.
            int id = i + 1;
            UpgradeSliderScript row = menu.upgradeSliderScript[i] = Build.Add<UpgradeSliderScript>(upgrades[i]);
            row.upgradeLabelText = Build.Label(upgrades[i] + " Label", row.transform, upgrades[i]);
            row.mySlider = Build.Add<Slider>(upgrades[i] + " Level", row.transform);
            (row.mySlider.minValue, row.mySlider.maxValue) = (1, 10);
            row.levelDownBtn = Build.Button(upgrades[i] + " Down", row.transform, () => menu.OnLevelDownButtonClick(id));
            row.levelUpBtn = Build.Button(upgrades[i] + " Up", row.transform, () => menu.OnLevelUpButtonClick(id));
        }
        menu.blackTRPanel = Black();
        menu.buyColorPanel = BuyPanel("Color", menu.OnBuyColorYesButttonClick, menu.OnBuyColorNoButttonClick,
            out menu.buyColorYesBtn, out menu.buyColorPriceText, out menu.buyColorNotEnoughCoinTextGO);
        menu.buyWheelPanel = BuyPanel("Wheel", menu.OnBuyWheelYesButttonClick, menu.OnBuyWheelNoButttonClick,
            out menu.buyWheelYesBtn, out menu.buyWheelPriceText, out menu.buyWheelNotEnoughCoinTextGO);
        menu.buyUpgradePanel = BuyPanel("Upgrade", menu.OnBuyUpgradeYesButttonClick, menu.OnBuyUpgradeNoButttonClick,
            out menu.buyUpgradeYesBtn, out menu.buyUpgradePriceText, out menu.buyUpgradeNotEnoughCoinTextGO);
        // A child of the upgrade buy panel, so it shows and hides with it.
        menu.upgradeLabelNameText = Build.Label("Buy Upgrade Name", menu.buyUpgradePanel.transform);
        menu.arrowToStoreGO = Arrow();
        // Only this scene's coin button is flagged as the customize scene's.
        menu.coinUIScr = Coins(true);
        Build.Button("Start", null, menu.OnStartButtonClick);
        Build.Button("Back", null, menu.OnBackButtonClick);
    }

    /// <summary>Car tiles in a row; a click passes the tile's number (1 up) to the menu.</summary>
    static GameObject[] CarTiles(Transform gallery, int[] ids, Action<int> click)
    {
        GameObject[] tiles = new GameObject[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            // The click passes the tile's position from 1, not the car id: in cup 2 the second
            // tile passes 2 though it shows car 8.
            int tile = i + 1;
            CarButtonScript car = Build.Add<CarButtonScript>("Car " + ids[i], gallery);
            Clickable(car, () => click(tile));
            car.transform.localPosition = new Vector3(i * Page, 0, 0);
            car.carButtonID = ids[i];
            // Both names equal the object's name "Car n", which is also the prefab's name.
            car.carName = car.carGameObjectNameToLoad = car.name;
            // The first call in a run builds all 17 prefabs.
            car.carPrefab = CarPrefabs.Car(ids[i]);
            // Car 1 costs 0; car 17 costs 16·300 = 4800.
            car.buyCoinValue = (ids[i] - 1) * 300;
            (car.lockImageObject, car.buttonPricePanel, car.buttonPriceText, car.offBannerGO) = TileParts(car.transform);
            // Each tile gets its own copy, parented under it, of the UI car held in the prefab's
            // CarCustomizeNumbers; all prefabs share one UI car, so every copy starts alike.
            car.uICar = UnityEngine.Object.Instantiate(car.carPrefab.GetComponent<CarCustomizeNumbers>().uiCarGameObject, car.transform);
            tiles[i] = car.gameObject;
        }
        return tiles;
    }

    /// <summary>The six colour or wheel buttons; a click passes the button's index (0 up).</summary>
    static GameObject[] CustomizeButtons(string kind, Action<int> click)
    {
        GameObject[] buttons = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Copied so each button's click passes its own index, 0 to 5.
            int index = i;
            CustomizeButtonScript b = Build.Add<CustomizeButtonScript>(kind + " " + (i + 1));
            Clickable(b, () => click(index));
            b.buttonIndex = i;
            // Selected and lock marks start hidden.
            b.selectedImageGameObject = Img(b.name + " Selected", b.transform, "Selected", false).gameObject;
            b.lockImageGameObject = Img(b.name + " Lock", b.transform, "Lock", false).gameObject;
            buttons[i] = b.gameObject;
        }
        return buttons;
    }

    /// <summary>A stage or car tile's lock image, price panel and text, and offer banner.</summary>
    static (GameObject, GameObject, Text, GameObject) TileParts(Transform tile)
    {
        // The price panel is a plain object holding the price text; the lock stays visible and the
        // banner starts hidden. The tuple order is lock, panel, text, banner, as the callers
        // deconstruct it.
        GameObject price = Build.Obj(tile.name + " Price", tile);
        return (Img(tile.name + " Lock", tile, "Lock").gameObject, price, Build.Label(tile.name + " Price Text", price.transform),
            Img(tile.name + " Off Banner", tile, "Off Banner", false).gameObject);
    }

    /// <summary>A buy panel: price, Yes, No and the note shown when the coins are short.</summary>
    static GameObject BuyPanel(string what, UnityAction yes, UnityAction no, out Button yesButton, out Text price, out GameObject notEnough)
    {
        // Starts hidden, as Build.Panel's default is.
        GameObject panel = Build.Panel("Buy " + what + " Panel", null);
        price = Build.Label("Buy " + what + " Price", panel.transform);
        yesButton = Build.Button("Buy " + what + " Yes", panel.transform, yes);
        Build.Button("Buy " + what + " No", panel.transform, no);
        // The note has fixed text and is returned as its GameObject, the type the menus' fields
        // take.
        notEnough = Build.Label("Buy " + what + " Not Enough Coins", panel.transform, "Not enough coins").gameObject;
        return panel;
    }

    /// <summary>The coin count, a button to the market.</summary>
    static CoinUIScript Coins(bool isCustomizeScene)
    {
        CoinUIScript coins = Build.Add<CoinUIScript>("Coins");
        // The whole coin display is a button that calls OnCoinButtonClick.
        Clickable(coins, coins.OnCoinButtonClick);
        coins.coinText = Build.Label("Coin Text", coins.transform);
        coins.showCoinValue = true;
        coins.isCustomizeScene = isCustomizeScene;
        return coins;
    }

    static GameObject Black() { return Img("Black Panel", null, "Black", false).gameObject; }

    /// <summary>The arrow that points at the coin button when coins are short.</summary>
    static GameObject Arrow() { return Img("Arrow To Store", null, "Arrow", false).gameObject; }

    static Image Img(string name, Transform parent, string sprite, bool active = true)
    {
        Image image = Build.Add<Image>(name, parent);
        // Each image gets a new blank sprite named by the third argument, the name Show prints.
        image.sprite = Build.Sprite(sprite);
        image.gameObject.SetActive(active);
        return image;
    }

    static void Clickable(Component c, UnityAction onClick)
    {
        // The Button goes on the script's own object, so "click <name>" finds it by that name.
        c.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
    }

    /// <summary>A scrolled row, whose transform is a RectTransform as a UI object's is.</summary>
    static RectTransform Gallery(string name)
    {
        // Adding a RectTransform to a new object replaces its Transform. The object has no parent,
        // and because its name ends in "Gallery", Show prints its x.
        return new GameObject(name).AddComponent<RectTransform>();
    }
}
