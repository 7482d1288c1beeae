using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Binary save files. The flags tell callers what failed in the last call; each call clears them.
/// </summary>
public static class FileManager {
    public static bool isException = false;
    public static bool closingFileException = false;
    public static bool fileBisNotWritten = false;

    public static string getPlatformPath() {
        return Application.persistentDataPath + "/";
    }

    /// <summary>
    /// Writes into the temp file, keeps the old main file as the backup, replaces the main file,
    /// then removes backup and temp. So the backup is left only by a write stopped midway, and it
    /// holds the last good data. Errors are caught and only set the flags.
    /// </summary>
    public static void WriteToBinaryFile<T>(string path, string pathB, string pathTemp, T obj) {
        ClearFlags();
        Stream stream = null;
        try {
            stream = File.Open(pathTemp, FileMode.Create);
            if (GeneralScript.letToTestThrowException) {
                throw new IOException("Test exception while writing " + pathTemp);
            }
            new BinaryFormatter().Serialize(stream, obj);
        }
        catch (Exception ex) {
            isException = true;
            Debug.Log("Writing file error: " + ex.Message);
        }
        finally {
            if (stream != null) {
                CloseStream(stream, GeneralScript.letToTestThrowCloseWException);
            }
        }

        // A failed write or close leaves the main file as it was; the temp file is not trusted.
        if (isException || closingFileException) {
            TryDelete(pathTemp);
            return;
        }

        if (File.Exists(path)) {
            try {
                File.Copy(path, pathB, true);
            }
            catch (Exception ex) {
                fileBisNotWritten = true;
                Debug.Log("Backup file error: " + ex.Message);
            }
        }

        try {
            File.Copy(pathTemp, path, true);
            File.Delete(pathB);
            File.Delete(pathTemp);
        }
        catch (Exception ex) {
            isException = true;
            Debug.Log("Replacing file error: " + ex.Message);
        }
    }

    /// <summary>
    /// A failed read sets isException and is rethrown, so the storage managers show the error; a file
    /// that cannot be closed sets closingFileException and fails the read the same way.
    /// </summary>
    public static T ReadFromBinaryFile<T>(string path) {
        ClearFlags();
        Stream stream = null;
        try {
            stream = File.Open(path, FileMode.Open, FileAccess.Read);
            if (GeneralScript.letToTestThrowReadException) {
                throw new IOException("Test exception while reading " + path);
            }
            return (T)new BinaryFormatter().Deserialize(stream);
        }
        catch (Exception ex) {
            isException = true;
            Debug.Log("Reading file error: " + ex.Message);
            throw;
        }
        finally {
            if (stream != null) {
                CloseStream(stream, GeneralScript.letToTestThrowCloseRException);
            }
            if (closingFileException) {
                throw new IOException("Could not close " + path);
            }
        }
    }

    private static void ClearFlags() {
        isException = false;
        closingFileException = false;
        fileBisNotWritten = false;
    }

    // The stream is closed first, so a test failure leaves no file open.
    private static void CloseStream(Stream stream, bool testThrow) {
        try {
            stream.Close();
            if (testThrow) {
                throw new IOException("Test exception while closing a file");
            }
        }
        catch (Exception ex) {
            closingFileException = true;
            Debug.Log("Closing file error: " + ex.Message);
        }
    }

    private static void TryDelete(string path) {
        try {
            if (File.Exists(path)) File.Delete(path);
        }
        catch (Exception) {
        }
    }
}
