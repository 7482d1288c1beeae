/*
 * Holds the coin and nitro counts in static fields, so every instance in every scene reads and
 * changes the same two values. Set replaces a count, and Add changes it by any amount, including a
 * negative one.
 */
using UnityEngine;

public class ResourcesManagement : MonoBehaviour {
    private static int coinNumber;
    private static int nitroNumber;

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public int GetCoinNumber() {
        return coinNumber;
    }
    public void SetCoinNumber(int coinN) {
        coinNumber = coinN;
    }
    public void AddCoinNumber(int coinN) {
        coinNumber += coinN;
    }

    public int GetNitroNumber() {
        return nitroNumber;
    }
    public void SetNitroNumber(int nitroN) {
        nitroNumber = nitroN;
    }
    public void AddNitroNumber(int nitroN) {
        nitroNumber += nitroN;
    }

    public void LogResourcesNumberOnUnityConsole() {
        Debug.Log("Coins: " + coinNumber + "  nitro: " + nitroNumber);
    }
}
