/*
 * Loads and stores the options save through FileManager, with a main, a backup and a temporary
 * file, in the same way GameStorageManager handles game data. ApplyDataToOptionsElements copies
 * the music and sound switches into AudioManager. It ignores null, which ReadOptionsData returns
 * after a failed read.
 */
using System.IO;
using System;
using UnityEngine;

public class OptionsStorageManager
{
	private const string fileName = ".CHRP.bin";
	private const string fileBName = ".CHRPB.bin";
	private const string fileTempName = ".CHRPTemp.bin";

	public static OptionsSave optionsSave;

	public static void WriteOptionsData( OptionsSave optSave )
	{
		string pathB = FileManager.getPlatformPath() + fileBName;
		string path = FileManager.getPlatformPath() + fileName;
		string pathTemp = FileManager.getPlatformPath() + fileTempName;

		// As with game data, the three paths go in the order main, backup, temporary, and a set
		// fileBisNotWritten flag is only logged.
		FileManager.WriteToBinaryFile<OptionsSave>( path, pathB, pathTemp, optSave );
		if( FileManager.fileBisNotWritten )
		{
			Debug.Log ("very bad");
		}
		Debug.Log ( "Options save Data has been written at " + Time.time + "  in  " + Application.dataPath );
	}

	public static OptionsSave ReadOptionsData()
	{
		OptionsSave tempOptionsSave = null;
		string pathBack = FileManager.getPlatformPath() + fileBName;

		string path = FileManager.getPlatformPath() + fileName;

		string pathTemp = FileManager.getPlatformPath() + fileTempName;

		try 
		{
			// The lookup order is backup, then main, then temporary. A copy that cannot be read
			// gives way to the next one that exists; the error shows when none of them can be read.
			Exception readError = null;
			if (File.Exists (pathBack))
			{
				try { tempOptionsSave = forReadingAFile(pathBack); } catch (Exception ex) { readError = ex; }
			} 
			if (tempOptionsSave == null && File.Exists (path)) 
			{
				try { tempOptionsSave = forReadingAFile(path); readError = null; } catch (Exception ex) { readError = ex; }
			} 
			// A temporary copy that fails to read throws to the outer catch. Otherwise a stored
			// earlier error is rethrown, and when no file exists at all, default options are used.
			if (tempOptionsSave == null && File.Exists (pathTemp)) 
			{
				tempOptionsSave = forReadingAFile(pathTemp);
			} 
			else if (readError != null)
			{
				throw readError;
			}
			else if (tempOptionsSave == null)
			{
				tempOptionsSave = GetDefaultOptionsData ();
			}
		}
		catch(Exception)
		{ 	
			// On any failure the error message is shown and null is returned.
			GeneralScript.instance.ShowFileErrorMessage( 2 );
		}
		return tempOptionsSave;
	}

	public static OptionsSave GetDefaultOptionsData()
	{
		// These assignments repeat the values the OptionsSave constructor already gives.
		OptionsSave tempSave = new OptionsSave();
		tempSave.musicOn = true;
		tempSave.sfxOn = true;
		tempSave.telegramFreeCoinActivated = false;
		tempSave.instaFreeCoinActivated = false;
		tempSave.numberOfPlay = 0;
		tempSave.numberOfRecStarShown = 0;
		tempSave.lastPlayedStage = 0;
		tempSave.lastPlayedCar = 0;
		return tempSave;
	}

	public static void ApplyDataToOptionsElements( OptionsSave optSave )
	{
		if( optSave == null )
		{
			return ;
		}

		AudioManager.musicOn = optSave.musicOn;
		AudioManager.sfxOn = optSave.sfxOn;

		Debug.Log ( "Options save Data has been applied to OptionsElements at " + Time.time );
	}

	private static OptionsSave forReadingAFile( string currentPath )
	{
		// Fields are copied one by one into a fresh OptionsSave rather than returning the
		// deserialized object, so any field not listed here keeps its constructor default. Options
		// carry no version, so nothing is migrated.
		OptionsSave readSave = FileManager.ReadFromBinaryFile<OptionsSave>( currentPath );

		OptionsSave tempSave = new OptionsSave();
		tempSave.sfxOn = readSave.sfxOn;
		tempSave.musicOn = readSave.musicOn;
		tempSave.telegramFreeCoinActivated = readSave.telegramFreeCoinActivated;
		tempSave.instaFreeCoinActivated = readSave.instaFreeCoinActivated;
		tempSave.numberOfPlay = readSave.numberOfPlay;
		tempSave.numberOfRecStarShown = readSave.numberOfRecStarShown;
		tempSave.lastPlayedStage = readSave.lastPlayedStage;
		tempSave.lastPlayedCar = readSave.lastPlayedCar;

		Debug.Log ( "Options save Data has been readed at " + Time.time  );

		return tempSave;
	}
}
