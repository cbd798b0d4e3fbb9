using UnityEngine;

/// <summary>
/// Singleton that plays sound clips on its AudioSource.
/// </summary>
public class SoundEffectController2 : MonoBehaviour {

    public static SoundEffectController2 instance;

    //Unity built in method
    private void Awake(){
        if (instance == null){
            instance = this;
        }else if (instance != this){
            Destroy(gameObject);
        }
    }
    //Play the given clip once
    public void playSound(AudioClip clip){
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
