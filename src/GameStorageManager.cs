/*
 * Loads and stores the game save through FileManager, using a main, a backup and a temporary file
 * under the platform path. Reading tries the copies in turn. A save written by an older
 * gameSaveVersion is upgraded to the current stage and car counts, and its coin and nitro counts
 * are pushed into the resources manager. The static gameSave field holds the loaded data for other
 * scripts.
 */
using System.IO;
using System;
using UnityEngine;

public class GameStorageManager
{
	private const string fileName = ".CHRD.bin";
	private const string fileBName = ".CHRDB.bin";
	private const string fileTempName = ".CHRDTemp.bin";

	/// <summary>
	/// Changed counts are only applied to an existing save when gameSaveVersion is also raised,
	/// because forReadingAFile checks the version first.
	/// </summary>
	public static int stagesNumber = 14; 
	public static int carsNumbers = 16;
	public static string gameVersion = "1.1.1";
	public static int gameSaveVersion = 7;

	public static GameSave gameSave;
	public static int realLastScore; 

	public static void WriteGameData( GameSave root )
	{
		string pathB = FileManager.getPlatformPath() + fileBName;
		string path = FileManager.getPlatformPath() + fileName;
		string pathTemp = FileManager.getPlatformPath() + fileTempName;

		// FileManager receives the paths in the order main, backup, temporary. Its
		// fileBisNotWritten flag is checked afterwards but only logged.
		FileManager.WriteToBinaryFile<GameSave>( path, pathB, pathTemp,root);
		if( FileManager.fileBisNotWritten )
		{
			Debug.Log ("very bad");
		}
		Debug.Log ( "Game save Data has been written at " + Time.time + "  in  " + path );


	}
	
	public static GameSave ReadGameData()
	{
		GameSave tempGameSave =null;
		string pathBack = FileManager.getPlatformPath() + fileBName;

		string path = FileManager.getPlatformPath() + fileName;

		string pathTemp = FileManager.getPlatformPath() + fileTempName;

		try 
		{
			// Reads backup, then main, then temporary; a copy that cannot be read gives way to the
			// next one that exists. If no file exists, fresh default data is returned.
			Exception readError = null;
			if (File.Exists (pathBack))
			{
				try { tempGameSave = forReadingAFile(pathBack); } catch (Exception ex) { readError = ex; }
			} 
			if (tempGameSave == null && File.Exists (path)) 
			{
				try { tempGameSave = forReadingAFile(path); readError = null; } catch (Exception ex) { readError = ex; }
			} 
			// Reading the temporary copy is not guarded, so a failure there goes to the outer
			// catch. If an earlier copy failed and there is no temporary file, the stored error is
			// rethrown. If every read fails, the error message is shown and null is returned.
			if (tempGameSave == null && File.Exists (pathTemp)) 
			{
				tempGameSave = forReadingAFile(pathTemp);
			} 
			else if (readError != null)
			{
				throw readError;
			}
			else if (tempGameSave == null)
			{
				tempGameSave = GetDefaultGameData ();
			}
		}
		catch(Exception ex )
		{ 	
			GeneralScript.instance.ShowFileErrorMessage( 2 );
		}
		return tempGameSave;
	}

	public static void ApplyDataToGameElements( GameSave newGameSave )
	{
		// A failed ReadGameData yields null, so this returns early and changes nothing.
		if( newGameSave == null )
		{
			return ;
		}


		GeneralScript.resourcesManagementInstance.SetCoinNumber( newGameSave.resourcesSave.coinNumber );
		GeneralScript.resourcesManagementInstance.SetNitroNumber( newGameSave.resourcesSave.nitroNumber );


		Debug.Log ( "Game Save Data has been applied to Game Elements at " + Time.time );
	}
		
	public static GameSave GetDefaultGameData()
	{
		GameSave tempSave = new GameSave();
		StageSave tempStage;
		CarSave tempCar;
		// Each list holds count + 1 entries, indexes 0 to count, so stagesNumber and carsNumbers
		// are valid indexes; with 14 stages and 16 cars, that gives 15 and 17 records.
		for (int i = 0; i < ( stagesNumber + 1 ); i++) 
		{
			tempStage = new StageSave ();
			tempSave.stagesList.Add (tempStage);
		}


		for (int i = 0; i < ( carsNumbers + 1 ); i++) 
		{
			tempCar = new CarSave ();
			tempSave.carsList.Add (tempCar);
		}


		// Besides stage 0 and car 0, stages 10 to 13 and the last entry of each list start
		// unlocked.
		tempSave.stagesList [0].isLock = false;
		tempSave.stagesList [10].isLock = false;
		tempSave.stagesList [11].isLock = false;
		tempSave.stagesList [12].isLock = false;
		tempSave.stagesList [13].isLock = false;
		tempSave.stagesList [stagesNumber].isLock = false;

		tempSave.carsList[ 0 ].isLock = false;
		tempSave.carsList[ carsNumbers ].isLock = false;

		Debug.Log ( "Default Game save Data has been created at " + Time.time  );
		return tempSave;
	}
	
	private static GameSave forReadingAFile( string currentPath )
	{
		GameSave tempGameSave = FileManager.ReadFromBinaryFile<GameSave>( currentPath );

		// Migration runs only when the stored version is older. A save already at the current
		// version is returned as read and is not applied to game elements here.
		if( GameStorageManager.gameSaveVersion > tempGameSave.gameSaveVersion )
		{
			if( tempGameSave.carsNumbers < GameStorageManager.carsNumbers ) 
			{
				// Example: a save made with 14 cars has 15 records. Two new records are added to
				// reach indexes 0 to 16. The old last record at 14 is locked and the new last
				// record at 16 is unlocked, so the unlocked trailing entry moves to the end.
				for (int i =  tempGameSave.carsNumbers; i < GameStorageManager.carsNumbers ; i++) 
				{
					CarSave tempCar = new CarSave ();
					tempGameSave.carsList.Add (tempCar);
				}

				tempGameSave.carsList [tempGameSave.carsNumbers].isLock = true;
				tempGameSave.carsList [GameStorageManager.carsNumbers].isLock = false;
				tempGameSave.carsNumbers = GameStorageManager.carsNumbers;

			}


			if( tempGameSave.stagesNumber < GameStorageManager.stagesNumber ) 
			{
				for (int i = tempGameSave.stagesNumber; i < GameStorageManager.stagesNumber; i++) 
				{
					StageSave tempStage = new StageSave ();
					tempGameSave.stagesList.Add (tempStage);
				}

				tempGameSave.stagesList [tempGameSave.stagesNumber].isLock = true;
				tempGameSave.stagesList [GameStorageManager.stagesNumber].isLock = false;
				tempGameSave.stagesNumber = GameStorageManager.stagesNumber;

			}


			// This reads the stored version before it is overwritten below, so stage 8 is unlocked
			// only for saves older than version 7.
			if (tempGameSave.gameSaveVersion < 7) 
			{
				tempGameSave.stagesList [8].isLock = false;
			}

			tempGameSave.stagesList [10].isLock = false;
			tempGameSave.stagesList [11].isLock = false;
			tempGameSave.stagesList [12].isLock = false;
			tempGameSave.stagesList [13].isLock = false;


			tempGameSave.gameSaveVersion = GameStorageManager.gameSaveVersion;

			ApplyDataToGameElements( tempGameSave );
		}

	

		Debug.Log ( "Game save Data has been readed at " + Time.time  );

		return tempGameSave;
	}
}
