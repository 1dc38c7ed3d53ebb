using UnityEngine;

public class billboard_script : MonoBehaviour
{
    private Camera mainCamera;
    public bool x;
    public bool y;
    public bool z;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a camera tagged MainCamera when the scene starts.
        mainCamera = Camera.main;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate, so the object faces where the camera ends up this frame.
        transform.LookAt(mainCamera.transform);
    }
}
