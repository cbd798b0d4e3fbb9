using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton for the screen's texts and panels: the level text of each board position, the
/// level-clear and pack-cleared panels, the version and each pack's progress on the main screen.
/// </summary>
public class layoutController : MonoBehaviour {

    public static layoutController instance;
    public GameObject levelClear, levelPackText, version;
    public Text levelPackClearedTextTitle, levelPackClearedText;
    /// <summary>
    /// levelTexts has one Text for each board position 0–5, levelPackProgressTexts one for each
    /// pack 0–8.
    /// </summary>
    public Text[] levelTexts = new Text[6], levelPackProgressTexts = new Text[9];
    public bool showVersion;
    private string[] levelPackNames = { "PAWN", "ROOK", "BISHOP", "QUEEN", "KING", "KNIGHT", "DAILY A", "DAILY B", "DAILY C" };

    //Unity built in method
    private void Awake(){
        if (instance == null){
            instance = this;
        }else if (instance != this){
            Destroy(gameObject);
        }
    }
    private void Update(){
        version.SetActive(showVersion);
    }
    //Show the selected level on the Text of a board position, e.g. "PAWN - A3"
    public void setCurrentLevelText(int position){
        levelTexts[position].text = levelPackNames[GM.instance.selectedLevelPack] + " " + GM.instance.getLevelTextID();
    }
    //Show the level-clear panel and the new progress
    public void levelCleared(){
        levelClear.SetActive(true);
        changeLevelPackProgress();
    }
    //Show each pack's cleared levels over its levels on the main screen
    public void changeLevelPackProgress(){
        string[] progress = GM.instance.getLevelPacksProgress();
        for (int i = 0; i < levelPackProgressTexts.Length; i++){
            int cleared = 0, levels = 0;
            foreach (char cell in progress[i]){
                if (cell == 'O'){ cleared++; }
                if (cell != 'E'){ levels++; }
            }
            levelPackProgressTexts[i].text = cleared + "/" + levels;
        }
    }
}
