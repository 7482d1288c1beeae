using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameSave
{
	public List<StageSave> stagesList;
	public List<CarSave> carsList;
	public ResourcesSave resourcesSave;
	public bool isFirstPlay = true;
	public int gameSaveVersion = 7;
	public int stagesNumber = 14;
	public int carsNumbers = 16;


	/// <summary>
	/// Field initializers are replaced here by the current GameStorageManager values, so a new save
	/// always carries the current version and counts.
	/// </summary>
	public GameSave()
	{
		this.stagesList = new List<StageSave> ();
		this.carsList = new List<CarSave> ();
		this.resourcesSave = new ResourcesSave ();
		this.isFirstPlay = true;
		this.gameSaveVersion = GameStorageManager.gameSaveVersion;
		this.stagesNumber = GameStorageManager.stagesNumber;
		this.carsNumbers = GameStorageManager.carsNumbers;
	}
}
