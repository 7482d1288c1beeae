/*
 * Stores per-player options: the sound effects and music switches, two free-coin flags, the
 * numberOfPlay and numberOfRecStarShown counters, and the last stage and car played. A new object
 * turns both sounds on and clears the rest.
 */
using UnityEngine;
using System;


[Serializable]
public class OptionsSave
{
	public bool sfxOn;
	public bool musicOn;
	public bool telegramFreeCoinActivated;
	public bool instaFreeCoinActivated;
	public int numberOfPlay;
	public int numberOfRecStarShown;
	public int lastPlayedStage;
	public int lastPlayedCar;

	public OptionsSave()
	{
		this.sfxOn = true;
		this.musicOn = true;
		this.telegramFreeCoinActivated = false;
		this.instaFreeCoinActivated = false;
		this.numberOfPlay = 0;
		this.numberOfRecStarShown = 0;
		this.lastPlayedStage = 0;
		this.lastPlayedCar = 0;
	}
}
