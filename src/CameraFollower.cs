using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    [Range(-6f, 6f)]
    public float PPerfectY;
    [Range(-6f, 6f)]
    public float PPerfectX;
    public Transform player;
    private float PCameraX;
    private float PCameraY;
    [SerializeField][Range(-5f, 5f)] private float scenarioDefaultScreenY;

    [SerializeField] private CameraInfo camInfoSO;
    [SerializeField] private Camera cam;

    [SerializeField]private float xCameraLimitNeg = -8f;
    [SerializeField]private float xCameraLimitPos = 649f;
    public bool yFollowCam = false;

    // Update is called once per frame
    void Update()
        {
            // If yFollowCam is false, camera fijates to the default screen position set on scenarioDefaultScreenY. Else, follows the Player by y axis.
            if(yFollowCam){
                // Rounded to four decimals, e.g. player y 1.23456, PPerfectY 0,
                // scenarioDefaultScreenY 2 gives 2.2346.
                PCameraY = Mathf.Round(((player.position.y + PPerfectY) + scenarioDefaultScreenY/2) * 10000) / 10000;
            } else if (!yFollowCam){
                PCameraY = scenarioDefaultScreenY;
            }
            
            // Constant X axis movement.
            PCameraX = Mathf.Round((player.position.x + PPerfectX) * 100) / 100;
            
            // Vector that setup the final camera position
            Vector3 newPosition = new Vector3(PCameraX, PCameraY, transform.position.z);

            // If player over passes the limits, the camera isn't allowed to go past it.
            if(player.position.x > xCameraLimitPos || player.position.x < xCameraLimitNeg) {
                transform.position = transform.position;
            } else {
                transform.position = newPosition;
            }
            updateCameraData();
        }

    private void updateCameraData() {
        // World-unit size, e.g. orthographicSize 5 and aspect 16/9 give height 10 and width about
        // 17.78.
        camInfoSO.cameraHeightSize = cam.orthographicSize * 2;
        camInfoSO.cameraWidthSize = cam.aspect * camInfoSO.cameraHeightSize;
        camInfoSO.cameraPosition = cam.transform.position;
    }
}
