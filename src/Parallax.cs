using UnityEngine;

public class Parallax : MonoBehaviour
{
    public Camera cam;
    public float ParallaxEffect;
    float startpos;
    float cameraHeight;
    float cameraWidth;

    // Start is called before the first frame update
    void Start()
    {
        // The camera size is read once, so later changes to orthographicSize or aspect are not
        // picked up.
        startpos = transform.position.x;
        cameraHeight = 2f * cam.orthographicSize;
        cameraWidth = cameraHeight * cam.aspect;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // ParallaxEffect 0 pins the layer to startpos and 1 moves it with the camera. With the
        // camera at x 10 and an effect of 0.5, the layer shifts by 5.
        float offset = cam.transform.position.x * ParallaxEffect;

        transform.position = new Vector3(startpos + offset - cameraWidth / 2, transform.position.y, transform.position.z);
    }
}
