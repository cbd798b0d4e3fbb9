// Stand-in for the iTween library, which no registry serves: there is no renderer, so the camera
// fade keeps its texture and the last amount asked for.
using UnityEngine;

public class iTween
{
    public static Texture2D cameraFadeTexture;
    public static float cameraFadeAmount;

    public static void CameraFadeAdd(Texture2D texture) => cameraFadeTexture = texture;

    public static void CameraFadeFrom(float amount, float time) => cameraFadeAmount = amount;

    public static void CameraFadeTo(float amount, float time) => cameraFadeAmount = amount;
}
