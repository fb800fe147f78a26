using System.IO;
using UnityEngine;

// Saves SaveData.Instance to a file under Application.persistentDataPath and loads it back
public static class GDK_SaveLoad
{
    public static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SaveData.json"); }
    }

    public static void SaveProgress()
    {
        File.WriteAllText(SavePath, JsonUtility.ToJson(SaveData.Instance));
    }

    // Without a saved file the defaults are kept
    public static void LoadProgress()
    {
        if (File.Exists(SavePath))
        {
            SaveData.Instance = JsonUtility.FromJson<SaveData>(File.ReadAllText(SavePath));
        }
    }
}
