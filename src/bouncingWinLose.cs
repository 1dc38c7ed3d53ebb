/*
 * Drops a win or lose banner once the timer runs out. While the game has started and no time
 * remains, apple points against winCountRequired pick the sprite and set the win or lose flag, and
 * the body turns dynamic so it falls and bounces. A win enables physics at once, a loss after one
 * second. The first collision, if it hits the ground, starts a two-second wait before the
 * fade-out. Otherwise the banner stays kinematic and returns to its start height with its count
 * reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.SceneManagement;

public class bouncingWinLose : MonoBehaviour
{
    [SerializeField] private GamePointsStorage points;
    [SerializeField] private RemainingTime time;
    [SerializeField] private Win_Lose_Script winLose;
    [SerializeField] private GameIsOn gameOn;
    [SerializeField] private global_events gEvent;
    private Rigidbody2D rb; 
    private Image winloseCanvasSprite;
    private Animator winLoseAnimator;

    [SerializeField] private GameObject retryExitOptions_GO;

    public int winCountRequired = 10;
    public float gravityScaleVar = 8.9f;
    public float bounceFactor = .3f;
    public bool physicsEnabled = false;
    public Vector3 startingPos;
    private int bouncingCounter;

    // Start is called before the first frame update
    void Start() {
        rb = GetComponent<Rigidbody2D>();
        winloseCanvasSprite = gameObject.GetComponent<Image>();
        winLoseAnimator = gameObject.GetComponent<Animator>();
        physicsEnabled = false;
        startingPos = gameObject.GetComponent<Transform>().position;
    }

    // Update is called once per frame
    void Update(){
        if(gameOn.hasGameStarted && time.remainingTime <= 0){
            rb.sharedMaterial.bounciness = bounceFactor;
            // With timeScale 0.5 the 8.9 scale becomes 17.8, so the banner still falls fast in a
            // slowed game.
            rb.gravityScale = gravityScaleVar / Time.timeScale;

            if(points.ApplePoints >= winCountRequired){
                winloseCanvasSprite.sprite = winLose.winLoseImages[0];
                gameOn.hasWonGame = true;
                gEvent.completed_breadman_task = true;
                
                physicsEnabled = true;
            } else if(points.ApplePoints < winCountRequired){ // lose if points sent in time.
                winloseCanvasSprite.sprite = winLose.winLoseImages[1];
                gameOn.hasLostGame = true;
                // This runs every frame of a loss, so physics turns on when the first of these
                // one-second waits ends.
                StartCoroutine(delayPhysicsApplication());
            }
            if (physicsEnabled){
                rb.bodyType = RigidbodyType2D.Dynamic;
            }
        } else {
            rb.bodyType = RigidbodyType2D.Kinematic;
            winLoseAnimator.SetBool("StartFadeOut", false);
            // x is kept as it is; only y and z go back to the position saved in Start.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, startingPos.y, startingPos.z);
            bouncingCounter = 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        // The count goes 0, 1, 3, 7, so it equals 1 only on the first collision and a fade-out is
        // scheduled at most once per round.
        bouncingCounter += bouncingCounter + 1;
        if(collision.gameObject.tag == "Ground" && bouncingCounter == 1){
            StartCoroutine(delayFadeOut());
        }
    }

    public void EnableRetry() {
        retryExitOptions_GO.SetActive(true);
        // Showing the options alone does not allow a retry; the selector's flag must also be set.
        retryExitOptions_GO.GetComponent<RetryOptionSelector>().abbilityToRetry = true;
    }

    private IEnumerator delayPhysicsApplication() {
        yield return new WaitForSeconds(1f);
        physicsEnabled = true;
    }


    private IEnumerator delayFadeOut() {
        yield return new WaitForSeconds(2f);
        winLoseAnimator.SetBool("StartFadeOut", true);
        
    }
   
}
