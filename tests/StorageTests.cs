/*
 * Reads and writes the game and options saves through the storage managers, then checks the
 * results field by field with JSON. It covers first-run defaults, round trips, recovery when a
 * file was left half-written, migration of a version 6 save, the test toggles that force read and
 * write failures, and the shaping of the Farsi title.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.UI;
using Xunit;

/// <summary>The save files, through the storage managers as the game reads and writes them.</summary>
public class StorageTests
{
    /// <summary>
    /// These three paths share the platform-path prefix and are passed to the binary writer in the
    /// order main, backup, temp.
    /// </summary>
    static string Main { get { return FileManager.getPlatformPath() + ".CHRD.bin"; } }
    static string Backup { get { return FileManager.getPlatformPath() + ".CHRDB.bin"; } }
    static string Temp { get { return FileManager.getPlatformPath() + ".CHRDTemp.bin"; } }

    /// <summary>
    /// Each false flag maps to its index and each true flag to -1, and the -1 entries are then
    /// dropped. For example, {false, true, false} gives {0, 2}, and an empty input gives an empty
    /// array.
    /// </summary>
    static int[] Unlocked(IEnumerable<bool> locks)
    {
        return locks.Select((isLock, i) => isLock ? -1 : i).Where(i => i >= 0).ToArray();
    }

    static string Json(object o)
    {
        // IncludeFields makes the serializer write public fields, which it skips by default, so a
        // difference in any saved field shows up in the comparison.
        return JsonSerializer.Serialize(o, new JsonSerializerOptions { IncludeFields = true });
    }

    [Fact]
    public void FirstReadIsTheDefaultWritesReadBackAndABackupIsReadFirst()
    {
        Play.StartToMenu();
        GameSave save = Play.ReadSave();
        Assert.Equal(500, save.resourcesSave.coinNumber);
        Assert.Equal(new[] { 0, 10, 11, 12, 13, 14 }, Unlocked(save.stagesList.Select(s => s.isLock)));
        Assert.Equal(new[] { 0, 16 }, Unlocked(save.carsList.Select(c => c.isLock)));

        save.isFirstPlay = false;
        save.resourcesSave.coinNumber = 1234;
        save.stagesList[3].stageBestScore = 900;
        save.carsList[5].wheelsLocks[2] = false;
        GameStorageManager.WriteGameData(save);
        Assert.Equal(Json(save), Json(Play.ReadSave()));
        // After a complete write, neither the backup file nor the temp file may be left behind.
        Assert.False(File.Exists(Backup) || File.Exists(Temp));

        OptionsSave options = OptionsStorageManager.ReadOptionsData();
        options.musicOn = false;
        options.telegramFreeCoinActivated = true;
        options.numberOfPlay = 3;
        options.lastPlayedCar = 2;
        OptionsStorageManager.WriteOptionsData(options);
        Assert.Equal(Json(options), Json(OptionsStorageManager.ReadOptionsData()));

        // A write stopped while replacing the main file: the backup holds the last good data.
        byte[] good = File.ReadAllBytes(Main);
        save.resourcesSave.coinNumber = 1;
        GameStorageManager.WriteGameData(save);
        // The main file now holds coins 1 but is overwritten with junk, and the backup gets the
        // earlier 1234 bytes. Reading must therefore take the backup.
        File.WriteAllBytes(Backup, good);
        File.WriteAllBytes(Main, new byte[] { 0, 1, 0 });
        Assert.Equal(1234, Play.ReadSave().resourcesSave.coinNumber);
        // Another complete write must remove the leftover backup and make coins 1 readable from
        // the main file.
        GameStorageManager.WriteGameData(save);
        Assert.False(File.Exists(Backup));
        Assert.Equal(1, Play.ReadSave().resourcesSave.coinNumber);

        // A backup copy stopped midway cannot be read; the intact main file is read instead.
        File.WriteAllBytes(Backup, new byte[] { 0, 1, 0 });
        Assert.Equal(1, Play.ReadSave().resourcesSave.coinNumber);
        // The options data works the same way: a corrupt file at this path must not hide the saved
        // musicOn false.
        File.WriteAllBytes(FileManager.getPlatformPath() + ".CHRPB.bin", new byte[] { 0, 1, 0 });
        Assert.False(OptionsStorageManager.ReadOptionsData().musicOn);
    }

    [Fact]
    public void AnOldSaveComesBackAtTheCurrentVersion()
    {
        Play.StartToMenu();
        // Version 6: 14 cars and 13 stages, each list one longer than its count, the last unlocked.
        GameSave old = new GameSave();
        old.gameSaveVersion = 6;
        old.carsNumbers = 14;
        old.stagesNumber = 13;
        // Each stage's best score is its index times ten, so stage 7 should come back with 70.
        for (int i = 0; i <= 13; i++) old.stagesList.Add(new StageSave(i * 10, 0));
        for (int i = 0; i <= 14; i++) old.carsList.Add(new CarSave());
        old.stagesList[0].isLock = old.stagesList[13].isLock = false;
        old.carsList[0].isLock = old.carsList[14].isLock = false;
        old.resourcesSave = new ResourcesSave(321, 4);
        FileManager.WriteToBinaryFile(Main, Backup, Temp, old);

        GameSave save = Play.ReadSave();
        Assert.Equal(new[] { 7, 14, 16, 15, 17 },
            new[] { save.gameSaveVersion, save.stagesNumber, save.carsNumbers, save.stagesList.Count, save.carsList.Count });
        // Stage 8 is unlocked after migration. The old unlocked car 14 is not kept; only cars 0
        // and 16 end up unlocked.
        Assert.Equal(new[] { 0, 8, 10, 11, 12, 13, 14 }, Unlocked(save.stagesList.Select(s => s.isLock)));
        Assert.Equal(new[] { 0, 16 }, Unlocked(save.carsList.Select(c => c.isLock)));
        Assert.Equal(70, save.stagesList[7].stageBestScore);
        Assert.Equal(321, GeneralScript.resourcesManagementInstance.GetCoinNumber());
        Assert.Equal(4, GeneralScript.resourcesManagementInstance.GetNitroNumber());
    }

    [Fact]
    public void FailedWritesKeepTheLastGoodDataAndFailedReadsAreFlagged()
    {
        Play.StartToMenu();
        GameSave save = Play.ReadSave();
        save.resourcesSave.coinNumber = 700;
        GameStorageManager.WriteGameData(save);
        save.resourcesSave.coinNumber = 1;
        try
        {
            // Each click flips one failure toggle on, and the second click turns it off again
            // before the data is read back.
            foreach (string toggle in new[] { "Test Write Error", "Test Close Write Error" })
            {
                Play.Do("click " + toggle);
                GameStorageManager.WriteGameData(save);
                // The write toggle sets only isException, and the close toggle sets only
                // closingFileException.
                Assert.Equal(toggle == "Test Write Error", FileManager.isException);
                Assert.Equal(toggle != "Test Write Error", FileManager.closingFileException);
                Play.Do("click " + toggle);
                // The failed write of coins 1 must leave 700 readable, and this successful read
                // must leave both flags false.
                Assert.Equal(700, Play.ReadSave().resourcesSave.coinNumber);
                Assert.False(FileManager.isException || FileManager.closingFileException);
            }

            Play.Do("click Test Close Read Error");
            Assert.Null(Play.ReadSave());
            Assert.True(FileManager.closingFileException);
            Play.Do("click Test Close Read Error");

            Play.Do("click Test Read Error");
            Assert.Null(Play.ReadSave());
            Assert.True(FileManager.isException);
            // After a failed read, the game shows a retry button.
            Assert.NotNull(Play.Find<Button>("Try Again Loading"));
        }
        finally
        {
            // The finally block turns every toggle off even when an assert fails, so tests that
            // run later in the same process start clean.
            GeneralScript.letToTestThrowException = GeneralScript.letToTestThrowCloseWException = false;
            GeneralScript.letToTestThrowReadException = GeneralScript.letToTestThrowCloseRException = false;
        }
    }

    [Fact]
    public void TestFarsi1ShowsTheWordJoinedAndReversed()
    {
        // Lam and alef form one ligature, so the four letters become three glyphs.
        Play.StartToMenu();
        // سلام: seen initial FEB3, lam-alef final FEFC, meem isolated FEE1 (alef does not join
        // to the left); shown in reverse.
        Assert.Equal("\uFEE1\uFEFC\uFEB3", Play.Find<Text>("Farsi Title").text);
    }
}
