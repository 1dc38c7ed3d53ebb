/*
 * Drives the apple minigame through an AppleRound scene by stepping frames with Host.Frame and Run
 * and by pressing inputs, then checks the round's objects, sounds and flags. Started gives a round
 * past its tutorial at its first running frame, and Finished gives a short round with a chosen
 * score played to its end. The facts then cover the tutorial screens, the countdown, the timer and
 * score digits, an apple's glow, fall, catch and smash, and the win and lose endings with retry
 * and exit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AppleGameTests : SceneTest
{
    /// <summary>
    /// Taken from AppleRound, so Run(x, Step) advances x seconds in frames of the length the round
    /// declares.
    /// </summary>
    const float Step = AppleRound.Step;

    /// <summary>
    /// First throws when no sound has that name, so a misspelled name fails the test instead of
    /// reading as not playing.
    /// </summary>
    static bool Playing(AppleRound round, string sound) => round.audio.sounds.First(s => s.name == sound).source.isPlaying;

    /// <summary>
    /// Digit sprites are named by their digit, so tens named 6 and ones named 1 read as "61".
    /// </summary>
    static string Shown(Image tens, Image ones) => tens.sprite.name + ones.sprite.name;

    /// <summary>The tutorial passed with Submit, up to the first running frame.</summary>
    static AppleRound Started(float startTime = 60.1f)
    {
        var round = new AppleRound(startTime);
        Host.Frame(Step);
        // Submit changes nothing until navigation is enabled, as the tutorial fact shows. The
        // first Submit then turns to screen 1, and the second ends the tutorial and starts the
        // countdown.
        round.game.EnableNotebookNavigation();
        Input.Press("Submit");
        Host.Frame(Step);
        Input.Press("Submit");
        // 4.04 s is the 1.1 s plus 2.94 s that the first fact runs to get from the countdown's 3
        // to a running game.
        Run(4.04f, Step);
        return round;
    }

    /// <summary>A one-second round with the given score, played until it and its slow motion end.</summary>
    static AppleRound Finished(int points)
    {
        // A start time of 1.1 s makes the round run out soon after it starts.
        var round = Started(1.1f);
        // The score is set directly instead of by catching apples, so only this value decides the
        // ending.
        round.points.ApplePoints = points;
        // 2.5 s covers the 1.1 s left plus the slow-motion second after time up that the first
        // fact measures.
        Run(2.5f, Step);
        return round;
    }

    [Fact]
    public void A_round_passes_the_tutorial_counts_down_spawns_apples_and_stops_a_second_after_time_up()
    {
        var round = new AppleRound();
        var game = round.game;
        Host.Frame(Step);
        game.EnableNotebookNavigation();
        Input.Press("Submit");
        Host.Frame(Step);
        // With navigation on, one Submit moves the tutorial from screen 0 to 1, and left brings it
        // back to 0.
        Assert.Equal(1, game.validator);
        Input.SetAxis("Horizontal", -1);
        Host.Frame(Step);
        Assert.Equal(0, game.validator);
        Input.SetAxis("Horizontal", 1);
        Host.Frame(Step);
        Input.SetAxis("Horizontal", 0);
        // The player stays inactive through the tutorial and appears only with the Submit that
        // ends it.
        Assert.False(round.player.activeSelf);
        Input.Press("Submit");
        Host.Frame(Step);
        Assert.True(round.player.activeSelf);
        Assert.Equal("3", game.threeTwoOneGoObject.GetComponent<Image>().sprite.name);
        Assert.True(Playing(round, "CountDown"));
        // A clip shorter than the countdown is not started again.
        round.audio.StopPlaying("CountDown");
        Run(1.1f, Step);
        Assert.Equal("2", game.threeTwoOneGoObject.GetComponent<Image>().sprite.name);
        Assert.False(Playing(round, "CountDown"));

        // After 1.1 s plus 2.94 s, the countdown is over and the game runs with the character
        // movable.
        Run(2.94f, Step);
        Assert.True(round.gameOn.isAppleGameRunning);
        Assert.True(round.status.isCharacterMovable);
        Host.Frame(Step);
        // The display rounds up, so "61" means between 60 and 61 s remain. The score starts at 00.
        Assert.Equal("61", Shown(round.timerTens, round.timerOnes));
        Assert.Equal("00", Shown(round.scoreTens, round.scoreOnes));
        // 3.5 respawn periods must give exactly three apples; the half period keeps the check off
        // a spawn boundary.
        Run(3.5f * game.respawnTime, Step);
        Assert.Equal(3, game.spawnedApples);
        // Apples whose apareci_Ahora_Brillo flag is set must each lie within the game's xMinApple
        // to xMaxApple and yMinApple to yMaxApple range.
        var fresh = Object.FindObjectsOfType<AppleAnimation>().Where(a => a.apareci_Ahora_Brillo).ToArray();
        Assert.NotEmpty(fresh);
        Assert.All(fresh, a => Assert.InRange(a.transform.position.x, game.xMinApple, game.xMaxApple));
        Assert.All(fresh, a => Assert.InRange(a.transform.position.y, game.yMinApple, game.yMaxApple));

        // Overrunning the time by 0.04 s leaves the timer clamped at 0 and time slowed, but the
        // game still on.
        Run(round.time.remainingTime + 0.04f, Step);
        Assert.Equal(0, round.time.remainingTime);
        Assert.True(Time.timeScale < 1);
        Assert.True(round.gameOn.isAppleGameRunning);
        // The game is still on 0.5 s after time up and off by 2 s. At that point movement is
        // locked and the time scale is back at 1.
        Run(0.5f, Step);
        Assert.True(round.gameOn.isAppleGameRunning);
        Run(1.5f, Step);
        Assert.False(round.gameOn.isAppleGameRunning);
        Assert.False(round.status.isCharacterMovable);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void The_tutorial_stays_within_its_screens_and_right_only_moves_on_from_the_first()
    {
        var round = new AppleRound();
        Host.Frame(Step);
        Input.Press("Submit");
        Host.Frame(Step);
        Assert.Equal(0, round.game.validator);
        round.game.EnableNotebookNavigation();
        Input.SetAxis("Horizontal", -1);
        Host.Frame(Step);
        Assert.Equal(0, round.game.validator);
        Input.SetAxis("Horizontal", 1);
        Run(0.1f, Step);
        Assert.Equal(1, round.game.validator);
        Input.Press("Submit");
        Run(0.1f, Step);
        // Two more Submits leave validator at numberScreenTutorial and no higher.
        Input.Press("Submit");
        Host.Frame(Step);
        Assert.Equal(round.game.numberScreenTutorial, round.game.validator);
    }

    [Fact]
    public void The_timer_rounds_up_and_the_score_shows_tens_and_ones()
    {
        var round = Started();
        // The frame's time is taken off before the display, and the just-under-38 s left then
        // shows rounded up as 38.
        round.time.remainingTime = 38.01f;
        // 12 splits into a tens sprite 1 and a ones sprite 2.
        round.points.ApplePoints = 12;
        Host.Frame(Step);
        Assert.Equal("38", Shown(round.timerTens, round.timerOnes));
        Assert.Equal("12", Shown(round.scoreTens, round.scoreOnes));
        // 0.01 s runs out within the 0.1 s, and the timer stops at 00 instead of going below it.
        round.time.remainingTime = 0.01f;
        Run(0.1f, Step);
        Assert.Equal("00", Shown(round.timerTens, round.timerOnes));
    }

    [Fact]
    public void An_apple_glows_then_falls_and_is_caught_for_a_point_or_smashes_on_the_ground()
    {
        var round = new AppleRound();
        Host.Frame(Step);
        // A prefab copy made without the spawner still plays the new-apple sound, has a kinematic
        // body and glows.
        var caught = Object.Instantiate(round.applePrefab, new Vector3(1, 1), Quaternion.identity);
        Host.Frame(Step);
        var animation = caught.GetComponent<AppleAnimation>();
        Assert.True(Playing(round, "New_Apple"));
        Assert.Equal(RigidbodyType2D.Kinematic, caught.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(animation.animator.GetBool("Apple_Brillito"));
        // After its glow time plus 0.2 s the apple is falling and has dropped below its start
        // height of 1.
        Run(animation.applebrillitoTime + 0.2f, Step);
        Assert.True(animation.isFalling);
        Assert.True(caught.GetComponent<Animator>().GetBool("IsFalling"));
        Assert.True(caught.transform.position.y < 1);
        // The trigger message is sent by hand, because the physics stub solves no contacts. A
        // weapon touch plays the catch sound, scores one point and destroys the apple.
        caught.SendMessage("OnTriggerEnter2D", round.weapon);
        Assert.True(Playing(round, "Catching_Apple"));
        Assert.Equal(1, round.points.ApplePoints);
        // A destroyed object compares equal to null through Object's == operator.
        Assert.True(caught == null);

        var smashed = Object.Instantiate(round.applePrefab, new Vector3(-1, 1), Quaternion.identity);
        Run(1.5f, Step);
        // Hitting the ground plays the smash sound, sets HitGround, removes the collider and holds
        // the apple where it landed.
        smashed.SendMessage("OnTriggerEnter2D", round.ground);
        Assert.True(Playing(round, "Smashed_Apple"));
        Assert.True(smashed.GetComponent<Animator>().GetBool("HitGround"));
        Assert.Null(smashed.GetComponent<Collider2D>());
        float landed = smashed.transform.position.y;
        // The smashed apple is still there 0.4 s later and gone by 0.6 s, and the score stays 1.
        Run(0.4f, Step);
        Assert.Equal(landed, smashed.transform.position.y);
        Assert.False(smashed == null);
        Run(0.2f, Step);
        Assert.True(smashed == null);
        Assert.Equal(1, round.points.ApplePoints);
    }

    [Fact]
    public void A_won_round_shows_the_win_banner_sets_the_task_drops_and_fades_it_then_retry_and_exit_load_scenes()
    {
        var round = Finished(10);
        var banner = round.banner.gameObject;
        Assert.Equal("win", banner.GetComponent<Image>().sprite.name);
        Assert.True(round.gameOn.hasWonGame);
        Assert.True(round.events.completed_breadman_task);
        // The banner is already below its starting position, so it has begun to drop.
        Assert.True(banner.transform.position.y < round.banner.startingPos.y);
        Assert.True(Playing(round, "Victoria-1"));
        round.audio.StopPlaying("Victoria-1");
        // The ground collision is sent by hand. The fade-out flag turns on between 1.9 and 2.1 s
        // later, and the victory sound the test stopped stays stopped.
        banner.SendMessage("OnCollisionEnter2D", new Collision2D { collider = round.ground });
        Run(1.9f, Step);
        Assert.False(Playing(round, "Victoria-1"));
        Assert.False(banner.GetComponent<Animator>().GetBool("StartFadeOut"));
        Run(0.2f, Step);
        Assert.True(banner.GetComponent<Animator>().GetBool("StartFadeOut"));

        // Retry does nothing before EnableRetry: the round's game object is still there.
        round.retry.Retry();
        Assert.False(round.game == null);
        round.banner.EnableRetry();
        Assert.True(round.retry.gameObject.activeSelf);
        // Once enabled, Retry loads AppleGame and destroys the old round's objects, and Exit then
        // loads Town.
        round.retry.Retry();
        Assert.Equal("AppleGame", SceneManager.GetActiveScene().name);
        Assert.True(round.game == null);
        round.retry.Exit();
        Assert.Equal("Town", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Nine_points_lose_with_one_defeat_sound_and_a_late_drop_while_ten_win()
    {
        var round = Finished(9);
        Assert.Equal("lose", round.banner.GetComponent<Image>().sprite.name);
        Assert.True(round.gameOn.hasLostGame);
        Assert.False(round.events.completed_breadman_task);
        // Exactly one of the two defeat sounds plays.
        Assert.Single(new[] { "Derrota-1", "Derrota-2" }, s => Playing(round, s));

        // A losing banner drops later: at 1.6 s its body is still kinematic, and by 2.6 s it is
        // Dynamic.
        var lateDrop = Started(1.1f);
        lateDrop.points.ApplePoints = 9;
        Run(1.6f, Step);
        Assert.Equal(RigidbodyType2D.Kinematic, lateDrop.banner.GetComponent<Rigidbody2D>().bodyType);
        Run(1f, Step);
        Assert.Equal(RigidbodyType2D.Dynamic, lateDrop.banner.GetComponent<Rigidbody2D>().bodyType);

        // The scene is cleared before a new round scored with exactly winCountRequired points,
        // which wins.
        Host.Reset();
        Assert.True(Finished(round.banner.winCountRequired).gameOn.hasWonGame);
    }
}
