/*
 * Writes SaveData.Instance as JSON to one file in the persistent data folder and reads it back
 * into a fresh instance. SaveProgress relies on Instance having been set first.
 */
using System.IO;
using UnityEngine;

namespace BrireLio.GameDevKit
{
    public static class SaveLoad
    {
        public static void SaveProgress()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "SaveData.json"), JsonUtility.ToJson(SaveData.Instance));
        }

        /// <summary>
        /// Without a save file a new game starts.
        /// </summary>
        public static void LoadProgress()
        {
            string path = Path.Combine(Application.persistentDataPath, "SaveData.json");
            // Defaults are set first because FromJsonOverwrite only sets the fields the file
            // holds, so fields missing from the file keep them.
            SaveData.Instance = new SaveData();
            if (File.Exists(path))
            {
                JsonUtility.FromJsonOverwrite(File.ReadAllText(path), SaveData.Instance);
            }
        }
    }
}
