/*
 * Runs the apple-catching minigame: a tutorial paged with Enter and left/right, a 3-2-1-Go
 * countdown, then a timed round in which apples spawn at random spots while score and time are
 * drawn as digit sprites. Update does nothing until EnableNotebookNavigation is called. Finishing
 * the tutorial starts OneTwoThreeGo, whose startGame begins AppleWave and sets isAppleGameRunning,
 * which lets Update redraw counter and timer. At zero time DelayedRoundEnd starts slow motion and
 * a second later stops the round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class FallingApple : MonoBehaviour
{
    private AudioManager audios2D;
    public int spawnedApples;
    public float xMinApple = -9.2f;
    public float xMaxApple = 9.2f;
    public float yMaxApple = 1.15f;
    public float yMinApple = 0.85f;
    float instantiateX, instantiateY;
    Vector3 instantiatePosition;
    public GameObject apple;
    public GameObject player;
    public float respawnTime = 1.0f;

    [SerializeField]
    private float startTime = 60.1f;
    [SerializeField]
    private InputController input;
    [SerializeField]
    public GameIsOn gameOn;
    [SerializeField]
    public Counter_Timer_Numbers sceneNumbers;
    [SerializeField]
    private CharacterStatus charinfo;
    [SerializeField]
    public GamePointsStorage points;
    [SerializeField]
    private Image counterFirstDigitImage;
    [SerializeField]
    private Image counterSecondDigitImage;
    [SerializeField]
    public RemainingTime currentTime;
    [SerializeField]
    private Image timerFirstDigitImage;
    [SerializeField]
    private Image timerSecondDigitImage;
    public TimeManager timeManager;
    [SerializeField]
    private TimeManagerVariables TMVar;

    public int numberScreenTutorial = 2;
    public int validator;
    private bool screenTutorialEnded;
    public GameObject screenTutorial;
    private Animator screenTutorialAnimator;
    public GameObject threeTwoOneGoObject;
    private Animator threeTwoOneGoAnim;
    private Image threeTwoOneGoImage;
    public float threeTwoOneGoTimer = 3.0f;

    public GameObject nextButton;
    public GameObject backwardsButton;

    public bool slowMotionAvailable = true;

    bool winLoseSoundEnable;

    public bool notebookAnimationEnded;

    
    void Start()
    {
        audios2D = FindObjectOfType<AudioManager>();

        screenTutorialAnimator = screenTutorial.GetComponent<Animator>();
        threeTwoOneGoImage = threeTwoOneGoObject.GetComponent<Image>();
        threeTwoOneGoAnim = threeTwoOneGoObject.GetComponent<Animator>();

        screenTutorial.SetActive(true);
        backwardsButton.SetActive(false);
        nextButton.SetActive(false);
        player.SetActive(false);
        threeTwoOneGoObject.SetActive(false);

        // Start resets these shared assets so that each run begins with full time, zero points and
        // every flag cleared.
        currentTime.remainingTime = startTime;
        points.ApplePoints = 0;

        gameOn.isAppleGameRunning = false;
        gameOn.hasLostGame = false;
        gameOn.hasWonGame = false;
        gameOn.hasGameStarted = false;
        gameOn.hasInstructionEnded = false;
        charinfo.isCharacterMovable = false;
        slowMotionAvailable = true;

        validator = 0;
        winLoseSoundEnable = true;
        notebookAnimationEnded = false;
    }

    void Update()
    {
        if (notebookAnimationEnded==true)
        {
            gameOn.hasInstructionEnded = screenTutorialEnded;

            // Enter, or right on the first screen, moves forward; left moves back while past the
            // first screen. Once validator reaches numberScreenTutorial this guard fails, so the
            // countdown coroutine and its sound start only once.
            if (gameOn.hasGameStarted == false && currentTime.remainingTime>0 && validator < numberScreenTutorial)
            {
                // The ternary adds at most one per frame even if Enter and right are both held.
                // The left check then sees the new value, so at validator 0, Enter plus left gives
                // 1 and then 0.
                validator += ((input.retrieveButtomENTER() || (validator == 0 && input.retrieveMoveInputX() > 0)) ? 1 : 0);
                validator -= ((validator > 0 && input.retrieveMoveInputX() < 0) ? 1 : 0);
                screenTutorialAnimator.SetInteger("ScreenValidator", validator);

                if (validator >= numberScreenTutorial) 
                {
                    player.SetActive(true);
                    threeTwoOneGoObject.SetActive(true);
                    screenTutorialEnded = true;
                    StartCoroutine(OneTwoThreeGo()); 
                    audios2D.Play("CountDown");
                }
            }

            // The buttons follow the tutorial animator's current state rather than validator, so
            // they switch only when the animation does.
            nextButton.SetActive(screenTutorialAnimator.GetCurrentAnimatorStateInfo(0).IsName("TutorialScreen#1"));
            backwardsButton.SetActive(screenTutorialAnimator.GetCurrentAnimatorStateInfo(0).IsName("TutorialScreen#2"));

            if (gameOn.isAppleGameRunning)
            {
                updatePointCounter();
                updateTimer();
            }

            if (screenTutorialEnded && threeTwoOneGoTimer > 0)
            {
                threeTwoOneGoTimer -= Time.deltaTime;
                // The index is the countdown rounded up: 2.4 s gives (int)3.39 = 3, 0.3 s gives 1,
                // and anything below 0.01 s gives 0.
                threeTwoOneGoImage.sprite = sceneNumbers.oneTwoThreeGo[(int)(threeTwoOneGoTimer + 0.99f)];
            }
            else if (threeTwoOneGoTimer <= 0)
                threeTwoOneGoTimer = 0;
            // GoState turns true only after the else branch has clamped the negative timer to
            // exactly 0, one frame after the countdown crosses zero.
            threeTwoOneGoAnim.SetBool("GoState", threeTwoOneGoTimer == 0);


            if (winLoseSoundEnable)
            {
                if (gameOn.hasLostGame)
                {
                    // Integer Random.Range excludes its upper bound, so this picks 1 or 2 with
                    // equal odds.
                    switch (Random.Range(1, 3))
                    {
                        case 1:
                            audios2D.Play("Derrota-1");
                            break;
                        case 2:
                            audios2D.Play("Derrota-2");
                            break;
                    }
                }

                if (gameOn.hasWonGame)
                {
                    switch (Random.Range(1, 2))
                    {
                        case 1:
                            audios2D.Play("Victoria-1");
                            break;
                        case 2:
                            audios2D.Play("Victoria-1");
                            break;
                    }
                }

                // The result sound plays once.
                winLoseSoundEnable = !(gameOn.hasLostGame || gameOn.hasWonGame);
            }
            
        }
        
    }

    void updateTimer()
    {
        int onesDigit;
        int tensDigit;
        // Counting down and the end check never both run in one frame. The frame that pushes time
        // below zero still draws it, and the next frame clamps it to 0.
        if (currentTime.remainingTime > 0)
        {
            currentTime.remainingTime -= Time.deltaTime;
        }
        else if (currentTime.remainingTime <= 0 && gameOn.isAppleGameRunning && slowMotionAvailable)
        {
            currentTime.remainingTime = 0;
            // DelayedRoundEnd clears slowMotionAvailable before its first yield, so this starts
            // only once, even though isAppleGameRunning stays true for another second.
            StartCoroutine(DelayedRoundEnd());
        }

        var imageDigit = currentTime.remainingTime % 10;
        // Digits round up: at 45.3 s, 5.3 truncates to 5, and 5 + 0.9 rounds to 6. The <= 0 test
        // keeps a slightly negative time at 0.
        onesDigit = (imageDigit <= 0) ? 0 : Mathf.RoundToInt((int)imageDigit + 0.9f) % 10;
        // Integer division twice: 45.3 s gives (int)462.9 = 462, then 46, then 4, so the timer
        // shows 46; 59.5 s shows 60.
        tensDigit = Mathf.RoundToInt((int)(currentTime.remainingTime * 10 + 9.9f) / 10 / 10);
        timerFirstDigitImage.sprite = sceneNumbers.Numbers_Big[tensDigit];
        timerSecondDigitImage.sprite = sceneNumbers.Numbers_Big[onesDigit];
    }

    /// <summary>
    /// Until this is called, none of the tutorial, countdown or timer logic in Update runs.
    /// </summary>
    public void EnableNotebookNavigation()
    {
        Debug.Log("Finalizo");
        notebookAnimationEnded = true;
    }

    private void updatePointCounter()
    {
        // For example, 37 points draw as 3 and 7.
        int onesDigit = points.ApplePoints%10;
        int tensDigit = points.ApplePoints/10;
        counterFirstDigitImage.sprite = sceneNumbers.Numbers_Small[tensDigit];
        counterSecondDigitImage.sprite = sceneNumbers.Numbers_Small[onesDigit];
    }

    private void startGame()
    {
        StartCoroutine(AppleWave());
        screenTutorial.SetActive(false);
        threeTwoOneGoObject.SetActive(false);
        gameOn.isAppleGameRunning = true;
        gameOn.hasGameStarted = true;
        charinfo.isCharacterMovable = true;
    }

    void SpawnApple()
    {
        // Float Random.Range includes both ends, so apples can appear anywhere inside the box set
        // by the four limits.
        instantiateX = Random.Range(xMinApple, xMaxApple);
        instantiateY = Random.Range(yMinApple, yMaxApple);
        instantiatePosition = new Vector3(instantiateX, instantiateY, 0f);
        Instantiate(apple, instantiatePosition, transform.rotation);
        spawnedApples++;
    }

    IEnumerator DelayedRoundEnd()
    {
        slowMotionAvailable = false;
        timeManager.DoSlowMotion();
        // WaitForSeconds counts scaled time, so this second lasts longer in real time if the slow
        // motion lowers Time.timeScale.
        yield return new WaitForSeconds(1);
        gameOn.isAppleGameRunning = false;
        charinfo.isCharacterMovable = false;

    }

    IEnumerator OneTwoThreeGo()
    {
        // The 3-second countdown in Update ends about a second before this wait does, so the Go
        // image stays up until startGame.
        yield return new WaitForSeconds(4);
        startGame();
    }

    IEnumerator AppleWave()
    {
        // Time is checked before each wait, so a wait that began with time left still ends in one
        // more spawn.
        while (currentTime.remainingTime > 0)
        {
            yield return new WaitForSeconds(respawnTime);
            SpawnApple();
        }
    }
}
