using UnityEngine;

/// <summary>
/// Singleton keeping the game's own record of achievements, one character per Achievement: X not
/// yet acquired, O acquired. Each achievement has a GameObject that is shown once it is acquired.
/// </summary>
public class AchievementManager : MonoBehaviour {

    public enum Achievement { ALORIL, PAWNS, KRYUKOV, ROOKS, SILVERMAN, BISHOPS, GLIMNE, DAILY, QUEENS, GARDNER, KINGS }
    public static AchievementManager instance;
    public GameObject[] achievements = new GameObject[11];
    public string acquiredAchievements = "XXXXXXXXXXX";

    //Unity built in method
    private void Awake(){
        if (instance == null){
            instance = this;
        }else if (instance != this){
            Destroy(gameObject);
        }
    }
    //Record an achievement as acquired and show it
    public void unlockAchievementRequest(Achievement achievement){
        acquiredAchievements = GM.instance.changeCharAtPosition(acquiredAchievements, (int)achievement, "O");
        achievements[(int)achievement].SetActive(true);
    }
    //Show every acquired achievement
    public void checkAcquiredAchievements(){
        for (int i = 0; i < achievements.Length; i++){
            achievements[i].SetActive(acquiredAchievements[i] == 'O');
        }
    }
}
