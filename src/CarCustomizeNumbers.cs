/*
 * Holds inspector-set data for car customization and has no methods. It covers UI positions and
 * scales, body, wheel and ring sprites, and value tables for each upgrade. It also holds coin
 * prices for bodies, wheels and each upgrade, the car audio pitch range, and acRateToSpeed.
 */
using UnityEngine;

public class CarCustomizeNumbers : MonoBehaviour
{
	public Vector2 uiCarLocalPosition;
	public Vector2 uiCarLocalScale;
	public Vector2 uiColorLocalScale;
	public Vector2 uiWheelLocalScale;

	public GameObject uiCarGameObject;
	public GameObject[] uiColorsGameObjects;
	public GameObject[] uiWheelsGameObjects;


	public Sprite[] carBodies;
	public Sprite[] carWheels;
	public Sprite[] carRings;

	public float[] speedUpgrades;
	public float[] accelerationTorqueUpgrades;
	public float[] brakeTorqueUpgrades;
	public float[] nitroAmoutUpgrades;
	public float[] fuelAmoutUpgrades;

	public int[] bodiesCoinValue;
	public int[] wheelsCoinValue;

	public int[] speedCoinValue;
	public int[] accelerationCoinValue;
	public int[] brakeCoinValue;
	public int[] nitroCoinValue;
	public int[] fuelCoinValue;

	public float minCarAudioPitch = 0.85f;
	public float maxCarAudioPitch = 1f;

	public float acRateToSpeed = 0.5f;
}
