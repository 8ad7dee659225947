/*
 * Saves and loads GameData as JSON in a file under Application.persistentDataPath whose name
 * includes saveVersion. Save snapshots purchase flags, mute settings and progress from Model and
 * Sounds; Load replaces SaveLoad.data, which Sounds.Load reads.
 */
using UnityEngine;
using System.IO;

public class SaveLoad
{
    public static GameData data;
    /// <summary>
    /// Part of the file name, so a different value reads and writes a separate file.
    /// </summary>
    public static string saveVersion = "Live3";

    public static bool Save()
    {
        try
        {
            FileStream file = File.Create (Application.persistentDataPath + "/escapeMachineCity"+saveVersion+".dat");

            // Save also replaces data with the snapshot it writes.
            data = new GameData();
            data.haveLevelPack1 = Model.haveLevelPack1;
            data.haveLevelPack2 = Model.haveLevelPack2;
            data.haveLevelPack3 = Model.haveLevelPack3;
            data.haveRemoveAds = Model.haveRemoveAds;
            data.haveAllIn = Model.haveAllIn;
            data.muteSound = Sounds.muteSfx;
            data.muteMusic = Sounds.muteMusic;
            data.lastCompleteLevel = Model.lastCompleteLevel;

            using (StreamWriter writer = new StreamWriter(file))
            {
                writer.Write(JsonUtility.ToJson(data));
                writer.Close();
            }
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
            // Any failure is logged and reported as false.
            return false;
        }

        return true;
    }
	
	public static void Load()
	{
        // With no file, data keeps its previous value, which is null at first.
        if(File.Exists(Application.persistentDataPath + "/escapeMachineCity"+saveVersion+".dat"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/escapeMachineCity"+saveVersion+".dat", FileMode.Open);
            StreamReader reader = new StreamReader(file);
            string json = reader.ReadToEnd();
            reader.Close();

            try
            {
                // A parse failure is only logged, leaving data unchanged.
                data = JsonUtility.FromJson<GameData>(json);
            }
            catch(System.Exception e)
            {
                Debug.Log(e.Message);
            }
        }
	}
}

[System.Serializable]
public class GameData
{
	public bool haveLevelPack1;
    public bool haveLevelPack2;
    public bool haveLevelPack3;
    public bool haveRemoveAds;
    public bool haveAllIn;
    public bool muteSound;
    public bool muteMusic;
    public int lastCompleteLevel;
}
