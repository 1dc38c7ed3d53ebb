using UnityEngine;

/// <summary>
/// Triggers "TirarHumito" on the first frame the Animator is enabled, then about every
/// smokeAnimationDelay seconds, counting only while it is visible.
/// </summary>
public class AmIVisible : MonoBehaviour {
    private Animator       myAnimation;
    public  float          smokeAnimationDelay = 2;
    private float          timer;
    void Awake() {
        myAnimation = gameObject.GetComponent<Animator>();
    }
    void Update() {
        // Additional timer to control the delay between animations.
        if(myAnimation.enabled && timer < smokeAnimationDelay) {
            timer += Time.deltaTime;
        }
        // Resetting to exactly 0 is what lets the trigger below fire; timer otherwise only grows.
        if(myAnimation.enabled && timer >= smokeAnimationDelay) {
            timer = 0;
        }
        if(myAnimation.enabled && timer == 0) {
            myAnimation.SetTrigger("TirarHumito");
        }
    }

    /// <summary>
    /// OnBecameVisible is called when the renderer became visible by any camera.
    /// Additionally it enables the Animator.
    /// </summary>
    public void OnBecameVisible() {
        myAnimation.enabled = true;
    }

    /// <summary>
    /// OnBecameInvisible is called when the renderer became invisible by any camera.
    /// Additionally it disables the Animator.
    /// </summary>
    public void OnBecameInvisible() {
        // A disabled Animator also pauses the timer in Update until visible again.
        myAnimation.enabled = false;
    }
}
