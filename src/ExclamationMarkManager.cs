using UnityEngine;

/// <summary>
/// Off-screen indicator. While the target is not visible, this sprite sits at the camera's left or
/// right edge at a fixed height, mirrored toward the side it is on.
/// </summary>
public class ExclamationMarkManager : MonoBehaviour
{
    [SerializeField]
    private CameraInfo camInfoSO;

    public float ExclamationYPos = 0.83f;

    private GameObject ExclamationObject;

    public SpriteRenderer SpriteRend_Exclamation;

    private float xExclamationOffset;

    private int scaleFactor;
    private float ExclamationXPos;

    public OnBecomeEx isTargetVisible;

    public bool appleIsbeingSeen;

    // Change X position by the half of camera size minus the half width of the exclamation sprite.

    private float xCameraHalfWidthSize;
    private float xExclamationSpriteSpace;

    void Start()
    {
        // GetComponentInParent checks this object itself before its parents.
        isTargetVisible = gameObject.GetComponentInParent<OnBecomeEx>();

        ExclamationObject = gameObject;

        SpriteRend_Exclamation = ExclamationObject.GetComponent<SpriteRenderer>();

        xCameraHalfWidthSize = camInfoSO.cameraWidthSize / 2;

        xExclamationSpriteSpace = SpriteRend_Exclamation.bounds.size.x /2;

        // Example: camera width 10 and sprite width 1 give 5 - 0.5 = 4.5, so the sprite's outer
        // edge meets the screen edge. Both widths are measured only once, here.
        xExclamationOffset = xCameraHalfWidthSize - xExclamationSpriteSpace;

    }

    void Update()
    {
        appleIsbeingSeen = isTargetVisible.isTheAppleVisible;

        // Disable the rendering of the Exclamation Object if target is visible..
        if (appleIsbeingSeen)
        {
            SpriteRend_Exclamation.enabled = false;
        }

        // Else follows the x position.
        else if (!appleIsbeingSeen)
        {
            SpriteRend_Exclamation.enabled = true;

            // If the position of the target is to the right of the camera
            scaleFactor = Camera.main.transform.position.x < isTargetVisible.transform.position.x ? 1 : -1;

            // The side is chosen from the target's x relative to the camera, not this object's,
            // which sits at the edge. An equal x counts as left.
            ExclamationXPos = Camera.main.transform.position.x + (Camera.main.transform.position.x < isTargetVisible.transform.position.x ? xExclamationOffset: -xExclamationOffset);

            // Y is an absolute world height, not relative to the camera.
            ExclamationObject.transform.position = new Vector3(ExclamationXPos,
                                                                ExclamationYPos,
                                                                ExclamationObject.transform.position.z
                                                               );

            // A negative x scale mirrors the sprite for the left side.
            ExclamationObject.transform.localScale = new Vector3(scaleFactor, 1, 1);


        }
    }
}
