/*
 * Enables the exclamation sprite whenever the apple found in the scene is off screen, and hides it
 * while the apple is visible.
 */
using UnityEngine;

public class IsTheAppleVisible : MonoBehaviour
{
    public GameObject FallingAppleGO;
    public GameObject ExclamationGO;
    public Camera cam;
    SpriteRenderer ExclamationRend;
    Renderer FallingAppleRend;
    float height, width;

    // Start is called before the first frame update
    void Start()
    {
        FallingAppleRend = FallingAppleGO.GetComponent<Renderer>();
        ExclamationRend = ExclamationGO.GetComponent<SpriteRenderer>();
        height = 2f * cam.orthographicSize;
        width = height * cam.aspect;
    }

    // Update is called once per frame
    void Update()
    {
        // The scene search runs every frame and returns one OnBecomeEx. With several apples
        // present, only that one drives the marker.
        var appleState = GameObject.FindObjectOfType<OnBecomeEx>();


        if (appleState.IsObjectVisible())
        {
            ExclamationRend.enabled = false;
        }
        else
        {
            ExclamationRend.enabled = true;
        }
    }
}
