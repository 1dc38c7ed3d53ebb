using UnityEngine;

/// <summary>
/// Asset that CameraFollower overwrites every frame with camera position and size, for other
/// scripts to read.
/// </summary>
[CreateAssetMenu(fileName = "CameraInfo", menuName = "ScriptableObjects/CameraInfo", order = 1)]
public class CameraInfo : ScriptableObject{
    public Vector3 cameraPosition;
    public float cameraWidthSize;
    public float cameraHeightSize;
    public int cameraNumber; // this will define the amount of cameras in the game. It will made easier to determine the camera's position.
    public LayerMask cullinMask;
}
