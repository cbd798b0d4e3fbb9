using UnityEngine;

/// <summary>
/// Singleton that glides the camera toward end each frame.
/// </summary>
public class cameraMovement : MonoBehaviour {

    public static cameraMovement instance;
    public Transform end;
    public float speed;
    public bool constantSpeed;

    //Unity built in method
    private void Awake(){
        if (instance == null){
            instance = this;
        }else if (instance != this){
            Destroy(gameObject);
        }
    }
    private void Update(){
        // A fixed step of speed each frame, or easing by the fraction speed; 0 holds the camera still.
        if (constantSpeed){
            transform.position = Vector3.MoveTowards(transform.position, end.position, speed);
        }else{
            transform.position = Vector3.Lerp(transform.position, end.position, speed);
        }
    }
}
