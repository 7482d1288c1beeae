using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The car prefab assets "Car 1" to "Car 17": CarScript, CarCustomizeNumbers (sprites,
/// upgrade and price tables, the UI car and the colour and wheel swatches) and the driving body.</summary>
public static class CarPrefabs
{
    public const int Count = 17;
    static GameObject[] cars;

    /// <summary>Forgets the last run's prefabs.</summary>
    public static void Reset() { cars = null; }

    /// <summary>The prefab of car id (1 to 17); the first call in a run makes them all.</summary>
    public static GameObject Car(int id)
    {
        if (cars == null) Make();
        return cars[id - 1];
    }

    static void Make()
    {
        GameObject uiCar = Build.Obj("UI Car");
        UICarScript ui = uiCar.AddComponent<UICarScript>();
        ui.bodyImage = Build.Add<Image>("Car Body", uiCar.transform);
        ui.wheelLeftImage = Build.Add<Image>("Wheel Left", uiCar.transform);
        ui.wheelRightImage = Build.Add<Image>("Wheel Right", uiCar.transform);
        ui.ringLeftImage = Build.Add<Image>("Ring Left", uiCar.transform);
        ui.ringRightImage = Build.Add<Image>("Ring Right", uiCar.transform);
        StandIn.MakeAsset(uiCar);
        GameObject[] colors = Swatches("Color"), wheels = Swatches("Wheel");
        cars = new GameObject[Count];
        for (int id = 1; id <= Count; id++)
        {
            GameObject root = Build.Obj("Car " + id);
            root.AddComponent<CarScript>();
            CarCustomizeNumbers n = root.AddComponent<CarCustomizeNumbers>();
            n.uiCarLocalScale = n.uiColorLocalScale = n.uiWheelLocalScale = new Vector2(1, 1);
            n.uiCarGameObject = uiCar;
            n.uiColorsGameObjects = colors;
            n.uiWheelsGameObjects = wheels;
            n.carBodies = Build.Sprites(root.name + " Body", 6);
            n.carWheels = Build.Sprites(root.name + " Wheel", 6);
            n.carRings = Build.Sprites(root.name + " Ring", 6);
            n.bodiesCoinValue = new[] { 0, 100, 150, 200, 250, 300 };
            n.wheelsCoinValue = new[] { 0, 80, 120, 160, 200, 240 };
            // Level k's value, and the price of buying level k (index 0 is never bought).
            n.speedUpgrades = Table(k => -2500 - 100 * k);
            n.accelerationTorqueUpgrades = Table(k => 10 + k);
            n.brakeTorqueUpgrades = Table(k => 15 + k);
            n.nitroAmoutUpgrades = Table(k => 3 + 0.5f * k);
            n.fuelAmoutUpgrades = Table(k => 30 + 5 * k);
            n.speedCoinValue = Prices(100);
            n.accelerationCoinValue = Prices(120);
            n.brakeCoinValue = Prices(80);
            n.nitroCoinValue = Prices(90);
            n.fuelCoinValue = Prices(70);
            DrivingCar.AddBody(root, id);
            cars[id - 1] = StandIn.MakeAsset(root);
        }
    }

    /// <summary>Six blank image prefabs shown on the colour or wheel buttons.</summary>
    static GameObject[] Swatches(string kind)
    {
        GameObject[] swatches = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            Image image = Build.Add<Image>(kind + " Swatch " + (i + 1));
            image.sprite = Build.Sprite(kind + " " + (i + 1));
            swatches[i] = StandIn.MakeAsset(image.gameObject);
        }
        return swatches;
    }

    static float[] Table(Func<int, float> value)
    {
        float[] table = new float[10];
        for (int k = 0; k < 10; k++) table[k] = value(k);
        return table;
    }

    static int[] Prices(int perLevel)
    {
        int[] prices = new int[10];
        for (int k = 0; k < 10; k++) prices[k] = perLevel * k;
        return prices;
    }
}
