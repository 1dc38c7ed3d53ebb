// The start's scene: the objects that the apple minigame scene holds, made from the project's
// classes and assets as the engine would load them, and a round played frame by frame on the engine
// stand-in, with the host catching the first apples and letting the others hit the ground.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppleRound
{
    public const int FramesPerSecond = 50;
    public const float Step = 1f / FramesPerSecond;

    public readonly GameIsOn gameOn = ScriptableObject.CreateInstance<GameIsOn>();
    public readonly RemainingTime time = ScriptableObject.CreateInstance<RemainingTime>();
    public readonly GamePointsStorage points = ScriptableObject.CreateInstance<GamePointsStorage>();
    public readonly CharacterStatus status = ScriptableObject.CreateInstance<CharacterStatus>();
    public readonly global_events events = ScriptableObject.CreateInstance<global_events>();
    public readonly Counter_Timer_Numbers numbers = ScriptableObject.CreateInstance<Counter_Timer_Numbers>();
    public readonly Win_Lose_Script winLose = ScriptableObject.CreateInstance<Win_Lose_Script>();
    public readonly FallingApple game;
    public readonly AudioManager audio;
    public readonly bouncingWinLose banner;
    public readonly RetryOptionSelector retry;
    public readonly GameObject applePrefab, player;
    public readonly Collider2D weapon, ground;
    public readonly Image timerTens, timerOnes, scoreTens, scoreOnes;
    private readonly List<GameObject> scene = new List<GameObject>();

    public AppleRound(float startTime = 60.1f)
    {
        // Loaded before anything is made, so every object below belongs to this scene; reloading
        // it, as Retry does, destroys them, and round.game then reads null.
        SceneManager.LoadScene("AppleGame");
        numbers.Numbers_Big = Sprites("0", "1", "2", "3", "4", "5", "6", "7", "8", "9");
        numbers.Numbers_Small = Sprites("0", "1", "2", "3", "4", "5", "6", "7", "8", "9");
        // Go comes first so that the index is the count shown, with zero for Go; the round opens
        // on "3".
        numbers.oneTwoThreeGo = Sprites("Go", "1", "2", "3");
        winLose.winLoseImages = Sprites("win", "lose");
        var slowMotion = ScriptableObject.CreateInstance<TimeManagerVariables>();

        audio = Off("AudioManager").AddComponent<AudioManager>();
        // Sounds are looked up by these names; a name missing here makes the tests' Playing helper
        // throw.
        audio.sounds = new[] { "New_Apple", "Catching_Apple", "Smashed_Apple", "CountDown", "Derrota-1", "Derrota-2", "Victoria-1" }
            .Select(n => new Sound { name = n, clip = new AudioClip { name = n } }).ToArray();
        // Reads my_input.inputactions beside the running binary; a missing file throws here.
        Off("ControllerManager").AddComponent<controller_manager_script>().my_input = LoadActions();

        // Character makes the player inactive itself, so it joins scene by hand to be switched on
        // with the rest.
        scene.Add(player = Character(status, gameOn));
        weapon = Off("Weapon", "Weapon").AddComponent<BoxCollider2D>();
        weapon.transform.parent = player.transform;
        ground = Off("Ground", "Ground").AddComponent<BoxCollider2D>();
        // Play smashes an uncaught falling apple once it is below this height, y = -3.
        ground.transform.position = new Vector3(0, -3);

        // An asset is never live, so FindObjectsOfType skips the prefab and only its clones are
        // seen in Play.
        applePrefab = Host.Asset(new GameObject("Apple"));
        applePrefab.AddComponent<Rigidbody2D>();
        applePrefab.AddComponent<BoxCollider2D>();
        // Instantiate points a clone's AppleAnimation at the clone's own Animator, since it remaps
        // component fields to the copy.
        applePrefab.AddComponent<AppleAnimation>().animator = applePrefab.AddComponent<Animator>();
        // This shared store is what a catch adds to and what the score digits show.
        applePrefab.AddComponent<DestroyApple>().points = points;

        var timeManager = Off("TimeManager").AddComponent<TimeManager>();
        Host.Set(timeManager, "TMVar", slowMotion);

        game = Off("GameManager").AddComponent<FallingApple>();
        game.apple = applePrefab;
        game.player = player;
        game.timeManager = timeManager;
        game.gameOn = gameOn;
        game.sceneNumbers = numbers;
        game.points = points;
        game.currentTime = time;
        game.screenTutorial = Off("TutorialScreens");
        game.screenTutorial.AddComponent<Animator>();
        game.threeTwoOneGoObject = Off("ThreeTwoOneGo");
        game.threeTwoOneGoObject.AddComponent<Image>();
        game.threeTwoOneGoObject.AddComponent<Animator>();
        game.nextButton = Off("NextButton");
        game.backwardsButton = Off("BackwardsButton");
        // Private fields are set by name, so these strings must match the field names in the
        // class.
        Host.Set(game, "startTime", startTime);
        Host.Set(game, "input", ScriptableObject.CreateInstance<PlayerController>());
        Host.Set(game, "charinfo", status);
        Host.Set(game, "TMVar", slowMotion);
        Host.Set(game, "timerFirstDigitImage", timerTens = Off("TimerTens").AddComponent<Image>());
        Host.Set(game, "timerSecondDigitImage", timerOnes = Off("TimerOnes").AddComponent<Image>());
        Host.Set(game, "counterFirstDigitImage", scoreTens = Off("ScoreTens").AddComponent<Image>());
        Host.Set(game, "counterSecondDigitImage", scoreOnes = Off("ScoreOnes").AddComponent<Image>());

        var bannerObject = Off("WinLoseBanner");
        bannerObject.AddComponent<Rigidbody2D>().sharedMaterial = new PhysicsMaterial2D();
        bannerObject.AddComponent<Image>();
        bannerObject.AddComponent<Animator>();
        banner = bannerObject.AddComponent<bouncingWinLose>();
        retry = Off("RetryExitOptions").AddComponent<RetryOptionSelector>();
        // Exit loads this scene; the tests expect Town.
        retry.exitSceneName = "Town";
        Host.Set(banner, "points", points);
        Host.Set(banner, "time", time);
        Host.Set(banner, "winLose", winLose);
        Host.Set(banner, "gameOn", gameOn);
        Host.Set(banner, "gEvent", events);
        Host.Set(banner, "retryExitOptions_GO", retry.gameObject);

        // Everything is switched on together, as at the end of a scene load, so each script finds
        // its references already filled in.
        scene.ForEach(o => o.SetActive(true));
        // Kept hidden until the banner calls EnableRetry; Retry does nothing before that.
        retry.gameObject.SetActive(false);
    }

    /// <summary>The side-view character, inactive: Move, Ground, DashShadow and CharAnimation on one body.</summary>
    public static GameObject Character(CharacterStatus status, GameIsOn gameOn)
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.SetActive(false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Ground>();
        var move = player.AddComponent<Move>();
        move.charBasics = status;
        move.gameOn = gameOn;
        move.dashShadow = player.AddComponent<DashShadow>();
        var animation = player.AddComponent<CharAnimation>();
        animation.charBasics = status;
        animation.gameOn = gameOn;
        return player;
    }

    public static InputActionAsset LoadActions() =>
        InputActionAsset.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "my_input.inputactions")));

    public static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

    /// <summary>A scene object, held inactive until the scene is filled in, as a loading scene is.</summary>
    private GameObject Off(string name, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.SetActive(false);
        scene.Add(o);
        return o;
    }

    /// <summary>
    /// Plays one round: the tutorial through Submit, then the countdown and the apples. The first
    /// catches apples meet the Weapon as they fall, the others fall to the Ground. Prints the timer
    /// and score digits once a second, then the result.
    /// </summary>
    public void Play(int catches)
    {
        Host.Frame(Step);
        game.EnableNotebookNavigation();
        // One Submit per tutorial screen; after the last one the countdown begins.
        for (int screen = 0; screen < game.numberScreenTutorial; screen++)
        {
            Input.Press("Submit");
            Host.Frame(Step);
        }

        int caught = 0, frames = 0;
        // Runs through the countdown, while the game has not started, and on through the
        // slow-motion tail until the round stops running.
        while (!gameOn.hasGameStarted || gameOn.isAppleGameRunning)
        {
            Host.Frame(Step);
            foreach (var apple in UnityEngine.Object.FindObjectsOfType<AppleAnimation>())
            {
                // Skips apples still glowing in place and those already smashed, which have lost
                // their collider.
                if (!apple.isFalling || apple.GetComponent<Collider2D>() == null) continue;
                if (caught < catches)
                {
                    caught++;
                    // A caught apple is destroyed, so it is not found and counted again.
                    apple.gameObject.SendMessage("OnTriggerEnter2D", weapon);
                }
                else if (apple.transform.position.y < ground.transform.position.y)
                {
                    apple.gameObject.SendMessage("OnTriggerEnter2D", ground);
                }
            }
            // frames counts only running frames, so at 50 per second the line prints on the first
            // running frame and then once every simulated second.
            if (timerTens.sprite != null && gameOn.isAppleGameRunning && frames++ % FramesPerSecond == 0)
                Console.WriteLine($"time {timerTens.sprite.name}{timerOnes.sprite.name}   score {scoreTens.sprite.name}{scoreOnes.sprite.name}");
        }
        Console.WriteLine(gameOn.hasWonGame ? "won" : "lost");
        // True only after a win.
        Console.WriteLine("completed_breadman_task: " + events.completed_breadman_task);
    }
}
