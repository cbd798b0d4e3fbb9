using UnityEngine;

/// <summary>
/// Singleton holding the game's sound clips by kind; kind 0 is the move sound.
/// </summary>
public class SoundEffectController : MonoBehaviour {

    public static SoundEffectController instance;
    [System.Serializable] public class Sounds{
        public AudioClip[] clips;
    }
    public Sounds[] kinds;

    //Unity built in method
    private void Awake(){
        if (instance == null){
            instance = this;
        }else if (instance != this){
            Destroy(gameObject);
        }
    }
    //Get a random clip of the given kind
    public AudioClip getRandomSound(int kind){
        AudioClip[] clips = kinds[kind].clips;
        return clips[Random.Range(0, clips.Length)];
    }
}
