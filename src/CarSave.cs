/*
 * Records one car's saved progress: its lock flag, the unlocked and chosen levels of five
 * upgrades, the chosen body color and wheel, and lock flags for six wheels and six body colors. A
 * new car starts locked at level 0, with only the first wheel and the first body color unlocked.
 */
using UnityEngine;
using System;

[Serializable]
public class CarSave
{
	public bool isLock;
	public int speedUpgradeUnlockedLevel;
	public int accelerationUpgradeUnlockedLevel;
	public int brakeUpgradeUnlockedLevel;
	public int nitroUpgradeUnlockedLevel;
	public int fuelUpgradeUnlockedLevel;
	public int speedUpgradeLevel;
	public int accelerationUpgradeLevel;
	public int brakeUpgradeLevel;
	public int nitroUpgradeLevel;
	public int fuelUpgradeLevel;
	public int bodyColorCustomizeNumber;
	public int wheelCustomizeNumber;
	/// <summary>
	/// Both arrays are created with six entries by their initializers, which run before the
	/// constructor sets each flag.
	/// </summary>
	public bool[] wheelsLocks = new bool[6];
	public bool[] bodyColorsLocks = new bool[6];

	public CarSave()
	{
		this.isLock = true;
		this.speedUpgradeUnlockedLevel = 0;
		this.accelerationUpgradeUnlockedLevel = 0;
		this.brakeUpgradeUnlockedLevel = 0;
		this.nitroUpgradeUnlockedLevel = 0;
		this.fuelUpgradeUnlockedLevel = 0;
		this.wheelsLocks [0] = false;
		this.wheelsLocks [1] = true;
		this.wheelsLocks [2] = true;
		this.wheelsLocks [3] = true;
		this.wheelsLocks [4] = true;
		this.wheelsLocks [5] = true;
		this.bodyColorsLocks [0] = false;
		this.bodyColorsLocks [1] = true;
		this.bodyColorsLocks [2] = true;
		this.bodyColorsLocks [3] = true;
		this.bodyColorsLocks [4] = true;
		this.bodyColorsLocks [5] = true;
		this.speedUpgradeLevel = 0;
		this.accelerationUpgradeLevel = 0;
		this.brakeUpgradeLevel = 0;
		this.nitroUpgradeLevel = 0;
		this.fuelUpgradeLevel = 0;
		this.bodyColorCustomizeNumber = 0;
		this.wheelCustomizeNumber = 0;

	}
}
