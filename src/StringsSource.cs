/*
 * Keeps the link and scene-name strings as static fields shared by the whole program.
 */
using UnityEngine;

public class StringsSource {
    public static string linkCafebazaarComment = "bazaar://details?id=com.example.hillgame";
    public static string linkCafebazaarTeamOtherProductsPage = "https://cafebazaar.ir/developer/example-studio";

    public static string linkTelegramChannel = "https://t.me/Example_Studio";
    public static string linkInstagramChannel = "https://www.instagram.com/example.studio/";

    public static string linkMyketComment = "myket://comment?id=com.example.hillgame";

    /// <summary>
    /// SceneManager.LoadScene looks scenes up by these names, so each must match a scene name in
    /// the build exactly, spaces included.
    /// </summary>
    public static string sceneNameStartUp = "Startup Scene";
    public static string sceneNameMainMenu = "MainMenu";
    public static string sceneNameStagesScene = "Stages Scene";
    public static string sceneNameCarsScene = "Cars Scene";
    public static string sceneNameCustomizeScene = "Customize Scene";
    public static string sceneNameMarketScene = "Market Scene";

    public static string prefixGameStages = "Stage "; //gamescene1-1 ---baraye in estefade az dastor split estefade konim
    /// <summary>
    /// LoadScript.LoadCarsScene picks one of these four by carsSceneNumber 1 to 4 and falls back to
    /// sceneNameCarsScene for any other value.
    /// </summary>
    public static string sceneNameCarsScene1 = "Cup 1 Cars Scene";
    public static string sceneNameCarsScene2 = "Cup 2 Cars Scene";
    public static string sceneNameCarsScene3 = "Cup 3 Cars Scene";
    public static string sceneNameCarsScene4 = "Cup 4 Cars Scene";
}
