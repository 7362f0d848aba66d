/*
 * Reads and writes one Save object as JSON under Application.persistentDataPath, one file per slot
 * number; slot 2, for example, is save2.json. Slot 999 is the default for numSaveFileOverwrite.
 * LoadFile refuses that slot, but SaveFile and DeleteFile do not check for it.
 */
using System;
using System.IO;
using UnityEngine;

public class SaveHandler : MonoBehaviour
{
    //Used to determine the current save file being used.
    public int numSaveFileOverwrite=SAVE_FILE_DEBUG;

    public static readonly int SAVE_FILE_DEBUG = 999;
    private static readonly string saveFilePath="/save";


    //load from and write to file
    public static bool LoadFile(Save save, int numSaveFile)
    {
        if (numSaveFile == SAVE_FILE_DEBUG)
        {
            Debug.LogWarning("Save file not set - progress will not be saved. This should only be seen in the Unity Editor.");
            return false;
        }
        Debug.Log("Attempting to load save from path: " + GetPathOfFile(numSaveFile));
        if(File.Exists(GetPathOfFile(numSaveFile))) {
            try
            {
                /*this deserializes JSON into an existing object*/
                JsonUtility.FromJsonOverwrite(File.ReadAllLines(GetPathOfFile(numSaveFile))[0], save);

                Debug.Log("Save loaded successfully");
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("Error loading save: " + e);
                return false;
            }
        }
        else
        {
            Debug.Log("No save file found or save file is empty. Creating new save file.");
            // A missing file is created from the current contents of save, and false is still
            // returned.
            SaveFile(save, numSaveFile);
            return false;
        }
    }

    public static void SaveFile(Save save, int numSaveFile)
    {
        Debug.Log("Saving to path: " + GetPathOfFile(numSaveFile));

        // SaveConfig runs before ToJson, so anything it stores on save ends up in the written
        // JSON.
        save.SaveConfig();

        string saveString = JsonUtility.ToJson(save);
        string[] saveStringArray = { saveString };

        File.WriteAllLines(GetPathOfFile(numSaveFile), saveStringArray);

        PlayerPrefHandler.Instance.Save();
    }

    public static void DeleteFile(int numSaveFile)
    {
        Debug.Log("Deleting file: "+GetPathOfFile(numSaveFile));
        // The file is emptied rather than removed, so File.Exists stays true for later loads.
        File.WriteAllLines(GetPathOfFile(numSaveFile), new string[]{ });
    }

    private static string GetPathOfFile(int numSaveFile)
    {
        return Application.persistentDataPath + saveFilePath + numSaveFile + ".json";
    }
}
