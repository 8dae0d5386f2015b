using UnityEngine;
using System.IO;

[System.Serializable]
public class PlayerData
{
    public int level;


    /// <summary>
    /// Takes the progress that the pause menu keeps; it is static, so a null menu works too.
    /// </summary>
    public PlayerData (scr_pause_menu pause_menu)
    {
        level = scr_pause_menu.progress;
    }
}

public static class SaveSystem
{
    public static void SavePlayer(scr_pause_menu pause_menu) 
    {
        string path = Application.persistentDataPath + "/lv.save";

        PlayerData data = new PlayerData(pause_menu);
        File.WriteAllText(path, JsonUtility.ToJson(data));
    }

    public static PlayerData LoadPlayer() 
    {
        string path = Application.persistentDataPath + "/lv.save";
        if (File.Exists(path)) 
        {
            // The file's JSON overwrites the fields of a fresh object, so fields missing from the
            // file keep their defaults; null means no save file exists.
            PlayerData data = new PlayerData(null);
            JsonUtility.FromJsonOverwrite(File.ReadAllText(path), data);
            return data;
        }
        else 
        {
            return null;
        }
    }
}
