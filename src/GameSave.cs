/*
 * Root of the saved game: lists of stage and car records, the resource counts, a first-play flag,
 * and the save version and stage and car counts it was made with. The constructor leaves both
 * lists empty; GameStorageManager.GetDefaultGameData fills them.
 */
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
	public int gameSaveVersion = GameStorageManager.gameSaveVersion;
	public int stagesNumber = GameStorageManager.stagesNumber;
	public int carsNumbers = GameStorageManager.carsNumbers;


	/// <summary>
	/// A new save always carries the current GameStorageManager version and counts.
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
