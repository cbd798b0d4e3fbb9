using UnityEngine;
using System.IO;

/// <summary>
/// Singleton that keeps the player's data in a plain text file under
/// Application.persistentDataPath, one item a line: lastPlayedDate, the nine pack progress rows,
/// levelPacksCleared, levelPacksUnlocked, the three daily packs' levels and solutions (comma
/// separated) and the acquired achievements.
/// </summary>
public class saveFile : MonoBehaviour {

    public static saveFile instance;

    private string path(){
        return Path.Combine(Application.persistentDataPath, "save.txt");
    }
    //Unity built in method
    private void Awake(){
        if (instance == null){
            instance = this;
        }else if (instance != this){
            Destroy(gameObject);
        }
    }
    //Read the saved data; with no save yet nothing changes
    public void load(){
        if (!File.Exists(path())){ return; }
        string[] lines = File.ReadAllLines(path());
        GM gm = GM.instance;
        gm.lastPlayedDate = lines[0];
        string[] progress = new string[9];
        for (int i = 0; i < 9; i++){
            progress[i] = lines[1 + i];
        }
        gm.changeLevelPacksProgress(progress);
        gm.levelPacksCleared = lines[10];
        gm.levelPacksUnlocked = lines[11];
        gm.dailyLevelPackALevels = lines[12].Split(',');
        gm.dailyLevelsASolutions = lines[13].Split(',');
        gm.dailyLevelPackBLevels = lines[14].Split(',');
        gm.dailyLevelsBSolutions = lines[15].Split(',');
        gm.dailyLevelPackCLevels = lines[16].Split(',');
        gm.dailyLevelsCSolutions = lines[17].Split(',');
        AchievementManager.instance.acquiredAchievements = lines[18];
    }
    //Write the data that load reads
    public void save(){
        GM gm = GM.instance;
        Directory.CreateDirectory(Application.persistentDataPath);
        string[] lines = new string[19];
        lines[0] = gm.lastPlayedDate;
        gm.getLevelPacksProgress().CopyTo(lines, 1);
        lines[10] = gm.levelPacksCleared;
        lines[11] = gm.levelPacksUnlocked;
        lines[12] = string.Join(",", gm.dailyLevelPackALevels);
        lines[13] = string.Join(",", gm.dailyLevelsASolutions);
        lines[14] = string.Join(",", gm.dailyLevelPackBLevels);
        lines[15] = string.Join(",", gm.dailyLevelsBSolutions);
        lines[16] = string.Join(",", gm.dailyLevelPackCLevels);
        lines[17] = string.Join(",", gm.dailyLevelsCSolutions);
        lines[18] = AchievementManager.instance.acquiredAchievements;
        File.WriteAllLines(path(), lines);
    }
    //Nothing else saves after a level is cleared, so save when the game closes
    private void OnApplicationQuit(){
        save();
    }
}
