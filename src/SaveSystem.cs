/*
 * Saves John's NPC state as JSON to SaveJohn.txt in the application data folder and reads it back.
 */
using UnityEngine;
using System.IO;

public static class SaveSystem {

   public static void SaveJohn(John_NPC_behavior John_NPC)
    {

        string path = Application.dataPath + "/SaveJohn.txt";


        John_NPC_data data = new John_NPC_data(John_NPC);

        File.WriteAllText(path, JsonUtility.ToJson(data));
    }

    public static John_NPC_data LoadJohn()
    {
        
        string path = Application.dataPath + "/SaveJohn.txt";
        if (File.Exists(path))
        {
            John_NPC_data data = JsonUtility.FromJson<John_NPC_data>(File.ReadAllText(path));

            return data;
        }

        
       Debug.Log("No save file found in" + path);
        // A missing file yields null, so callers must handle having no save.
        return null;
    }

}
