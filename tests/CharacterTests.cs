/*
 * Builds characters, an NPC and the input controllers by hand from components, then feeds input
 * actions and stepped frames and checks velocities, animator flags and control state. The shared
 * CharacterStatus and GameIsOn assets carry flags between the test and the components.
 * SideCharacter reuses AppleRound.Character for the side view, while TopDownCharacter assembles
 * the top-down components itself. Floor makes a collision carrying a floor material, and the last
 * two facts check the controller classes directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterTests : SceneTest
{
    /// <summary>
    /// Handed to every movement and animation component a fact builds, so a flag set here is seen
    /// by all of them.
    /// </summary>
    readonly CharacterStatus status = Asset<CharacterStatus>();
    readonly GameIsOn gameOn = Asset<GameIsOn>();
    /// <summary>The side-view character of the apple game, as the minigame scene joins it.</summary>
    GameObject SideCharacter()
    {
        Controller();
        var o = AppleRound.Character(status, gameOn);
        // A sprite named "run" lets the dash fact check that each shadow copies the character's
        // current sprite.
        o.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "run" };
        o.SetActive(true);
        // The flags are set by hand, so the character moves without going through a tutorial or
        // countdown.
        status.isCharacterMovable = gameOn.hasGameStarted = gameOn.isAppleGameRunning = true;
        return o;
    }

    /// <summary>A top-down character; a zero saved position is none.</summary>
    GameObject TopDownCharacter(Vector3 saved)
    {
        Controller();
        // Set before the object is activated, since the character takes its start position from
        // it. (3, 4) is kept as given, and zero gives the spawn point (0.8, 7).
        status.characterPosition = saved;
        var o = Off("Player", "Player");
        // Top-down movement has no gravity, so only input velocity moves the body.
        o.AddComponent<Rigidbody2D>().gravityScale = 0;
        o.AddComponent<Animator>();
        o.AddComponent<Ground>();
        o.AddComponent<PolygonCollider2D>();
        var move = o.AddComponent<Move_TopDown>();
        move.charBasics = status;
        move.gameOn = gameOn;
        var animation = o.AddComponent<CharAnimation_TopDown>();
        animation.charBasics = status;
        animation.gameOn = gameOn;
        o.SetActive(true);
        status.isCharacterMovable = true;
        return o;
    }

    /// <summary>
    /// A fresh floor collider with the given friction, touched from above: its single contact's
    /// normal points up, (0, 1).
    /// </summary>
    static Collision2D Floor(float friction)
    {
        var floor = Off("Floor").AddComponent<BoxCollider2D>();
        floor.sharedMaterial = new PhysicsMaterial2D { friction = friction };
        return new Collision2D { collider = floor, contacts = new[] { new ContactPoint2D { normal = new Vector2(0, 1) } } };
    }

    [Fact]
    public void Input_eases_toward_the_speed_less_friction_and_a_grounded_dash_boosts_without_gravity_leaving_shadows()
    {
        var player = SideCharacter();
        var body = player.GetComponent<Rigidbody2D>();
        var move = player.GetComponent<Move>();
        // With floor friction 50, the velocity eases up through 32 at 0.04 s and settles at 150,
        // the speed less the friction.
        player.SendMessage("OnCollisionEnter2D", Floor(50));
        Action("move").Feed(new Vector2(1, 0));
        Run(0.04f);
        Assert.Equal(32f, body.velocity.x, 3);
        Run(0.2f);
        Assert.Equal(150f, body.velocity.x);

        // A grounded dash removes gravity and sets the horizontal velocity to 310 within one 0.02
        // s frame.
        Action("gamefire1").Press();
        Host.Frame(0.02f);
        Assert.True(status.isDashing);
        Assert.Equal(0, body.gravityScale);
        Assert.Equal(310f, body.velocity.x, 3);
        // After 0.12 s of dash, three DashShadow renderers exist, each showing the run sprite.
        Run(0.12f);
        var shadows = Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.name == "DashShadow").ToArray();
        Assert.Equal(3, shadows.Length);
        Assert.All(shadows, s => Assert.Equal("run", s.sprite.name));
        // By 0.22 s the dash is over and gravity is back at 1. A press right away starts no dash;
        // after 0.3 s more canDash is set again and every shadow is gone.
        Run(0.08f);
        Assert.False(status.isDashing);
        Assert.Equal(1, body.gravityScale);
        Action("gamefire1").Press();
        Host.Frame(0.02f);
        Assert.False(status.isDashing);
        Run(0.3f);
        Assert.True(move.canDash);
        Assert.DoesNotContain(Object.FindObjectsOfType<SpriteRenderer>(), s => s.name == "DashShadow");

        // Locking movement zeroes the horizontal velocity. Only one 0.02 s frame of gravity
        // remains, 9.81 × 0.02 ≈ 0.196 downward, inside the 0 to -0.2 range.
        status.isCharacterMovable = false;
        Host.Frame(0.02f);
        Assert.Equal(0f, body.velocity.x);
        Assert.InRange(body.velocity.y, -0.2f, 0);
    }

    [Fact]
    public void A_dash_needs_the_ground_and_motion_and_friction_past_the_speed_stops_without_reversing()
    {
        var player = SideCharacter();
        var body = player.GetComponent<Rigidbody2D>();
        Action("move").Feed(new Vector2(1, 0));
        Run(0.2f);
        // Without a floor contact, the dash press is refused.
        Action("gamefire1").Press();
        Host.Frame(0.02f);
        Assert.False(status.isDashing);
        // Friction 300 is more than the speed, so the velocity stops at 0 instead of reversing,
        // and a dash without motion is refused.
        player.SendMessage("OnCollisionEnter2D", Floor(300));
        Run(0.3f);
        Assert.Equal(0f, body.velocity.x);
        Action("gamefire1").Press();
        Host.Frame(0.02f);
        Assert.False(status.isDashing);
    }

    [Fact]
    public void The_side_view_character_turns_to_the_input_walks_jumps_lands_idles_and_reset_scale_faces_right()
    {
        var player = SideCharacter();
        var body = player.GetComponent<Rigidbody2D>();
        var animation = player.GetComponent<CharAnimation>();
        var animator = player.GetComponent<Animator>();
        // No gravity, so the vertical velocities the fact sets by hand stay as set between frames.
        body.gravityScale = 0;
        var floor = Floor(0);
        player.SendMessage("OnCollisionEnter2D", floor);
        // Left input turns the character: facingRight goes false, localScale.x becomes -1 and the
        // walking flag is set.
        Action("move").Feed(new Vector2(-1, 0));
        Run(0.1f);
        Assert.False(animation.facingRight);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.True(animator.GetBool("isWalking"));
        Assert.False(animator.GetBool("isIdle"));

        // Off the floor, an upward velocity of 2 shows as jumping and a downward 2 as landing.
        player.SendMessage("OnCollisionExit2D", floor);
        body.velocity = new Vector2(body.velocity.x, 2);
        Host.Frame(0.02f);
        Assert.True(animator.GetBool("isJumping"));
        body.velocity = new Vector2(body.velocity.x, -2);
        Host.Frame(0.02f);
        Assert.True(animator.GetBool("isLanding"));
        player.SendMessage("OnCollisionEnter2D", floor);
        body.velocity = new Vector2(body.velocity.x, 0);
        // Back on the floor with no input for 0.2 s, walking ends and idle is set.
        Action("move").Feed(Vector2.zero);
        Run(0.2f);
        Assert.False(animator.GetBool("isWalking"));
        Assert.True(animator.GetBool("isIdle"));

        // After reset_scale, right input faces the character right again with scale 1.
        player.GetComponent<Move>().reset_scale();
        Action("move").Feed(new Vector2(1, 0));
        Run(0.1f);
        Assert.True(animation.facingRight);
        Assert.Equal(1, player.transform.localScale.x);
        // A win flag set on the shared asset reaches the animator within one frame.
        gameOn.hasWonGame = true;
        Host.Frame(0.02f);
        Assert.True(animator.GetBool("hasWonGame"));
    }

    [Fact]
    public void Top_down_movement_normalizes_input_keeps_the_saved_position_and_hands_control_over()
    {
        var player = TopDownCharacter(new Vector3(3, 4));
        var body = player.GetComponent<Rigidbody2D>();
        var move = player.GetComponent<Move_TopDown>();
        Assert.Equal(new Vector3(3, 4), player.transform.position);
        // Input (1, 1) is normalized to about (0.7071, 0.7071) before scaling, so both components
        // come out at 1.4142, which means a speed of 2.
        Action("move").Feed(new Vector2(1, 1));
        Run(0.5f);
        Assert.Equal(1.4142f, body.velocity.x, 3);
        Assert.Equal(1.4142f, body.velocity.y, 3);
        // The saved position in the status asset follows the character as it moves.
        Assert.Equal(player.transform.position, status.characterPosition);

        move.StopMovement();
        Host.Frame(0.02f);
        Assert.Equal(Vector2.zero, body.velocity);
        // EnableMovement and activate_control both leave movement on, and activate_control
        // switches the polygon collider off. deactivate_control turns movement off and the
        // collider back on.
        move.EnableMovement();
        Assert.True(status.isCharacterMovable);
        move.activate_control();
        Assert.True(status.isCharacterMovable);
        Assert.False(player.GetComponent<PolygonCollider2D>().enabled);
        move.deactivate_control();
        Assert.False(status.isCharacterMovable);
        Assert.True(player.GetComponent<PolygonCollider2D>().enabled);
    }

    [Fact]
    public void A_zero_saved_position_gives_the_spawn_point()
    {
        // A saved position of zero counts as none, and the character starts at (0.8, 7).
        Assert.Equal(new Vector3(0.8f, 7f), TopDownCharacter(Vector3.zero).transform.position);
    }

    [Fact]
    public void The_top_down_animation_follows_facing_axes_full_axis_last_moves_and_walking_velocity()
    {
        var animator = TopDownCharacter(new Vector3(1, 1)).GetComponent<Animator>();
        var animation = animator.GetComponent<CharAnimation_TopDown>();
        // Full left input faces left, marks the side facing and stores -1 as both MoveX and
        // LastMoveX.
        Action("move").Feed(new Vector2(-1, 0));
        Run(0.3f);
        Assert.True(animation.facingLeft);
        Assert.False(animation.facingDown);
        Assert.True(animator.GetBool("IsFacingSide"));
        Assert.Equal(-1, animator.GetFloat("MoveX"));
        Assert.Equal(-1, animator.GetFloat("LastMoveX"));
        Assert.True(animator.GetBool("IsWalkingHorizontal"));

        // A half-strength up input still faces and walks up, but LastMoveX keeps -1, since only a
        // full axis is recorded as a last move.
        Action("move").Feed(new Vector2(0, 0.5f));
        Run(0.3f);
        Assert.True(animation.facingUp);
        Assert.False(animation.facingLeft);
        Assert.True(animator.GetBool("IsFacingUp"));
        Assert.Equal(-1, animator.GetFloat("LastMoveX"));
        Assert.True(animator.GetBool("IsWalkingUp"));
        Assert.False(animator.GetBool("IsWalkingHorizontal"));

        // With no input the facing stays up and the idle flag is set.
        Action("move").Feed(Vector2.zero);
        Run(0.3f);
        Assert.True(animation.facingUp);
        Assert.True(animator.GetBool("isIdle"));
    }

    [Fact]
    public void An_npc_walks_a_shortened_way_toward_the_obstacles_waits_walks_again_and_a_collision_ends_the_walk()
    {
        // Four 0.4 by 0.4 walls on layer 8 sit 0.3 from the origin on each side. Each wall's
        // nearest edge is therefore 0.1 away, well within the 1 unit ray distance.
        foreach (var place in new[] { new Vector3(0.3f, 0), new Vector3(-0.3f, 0), new Vector3(0, 0.3f), new Vector3(0, -0.3f) })
        {
            var wall = new GameObject("Wall") { layer = 8 }.AddComponent<BoxCollider2D>();
            wall.transform.position = place;
            wall.size = new Vector2(0.4f, 0.4f);
        }
        var o = Off("Npc");
        var body = o.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        o.AddComponent<Animator>();
        var npc = o.AddComponent<MoveNPCs>();
        npc.walkTime = 5;
        npc.waitTime = 0.5f;
        // Only layer 8, the walls' layer, is hit by the NPC's rays.
        npc.layer_mask = 1 << 8;
        // rayCastDistance is set by name through Host.Set rather than through a public member.
        Host.Set(npc, "rayCastDistance", 1f);
        o.SetActive(true);
        Host.Frame(0.02f);
        Assert.True(npc.isWalking);
        // A squared speed of 0.0064 is a walking speed of 0.08.
        Assert.Equal(0.0064f, body.velocity.SqrMagnitude(), 5);
        // Although walkTime is 5, the walk ends between 1.12 and 1.32 s. That matches 0.1 units to
        // a wall's edge at 0.08 per second, 1.25 s.
        Run(1.1f);
        Assert.True(npc.isWalking);
        Run(0.2f);
        Assert.False(npc.isWalking);
        Host.Frame(0.02f);
        Assert.Equal(Vector2.zero, body.velocity);
        // At the wall's edge every way is blocked, so after its wait it walks no way and waits again.
        Run(0.6f);
        Assert.False(npc.isWalking);
        // A collision would have held it off the wall.
        o.transform.position = Vector3.zero;
        Run(0.6f);
        Assert.True(npc.isWalking);
        // Even a Collision2D with no collider or contacts ends the walk within a frame.
        o.SendMessage("OnCollisionEnter2D", new Collision2D());
        Host.Frame(0.02f);
        Assert.False(npc.isWalking);
    }

    [Fact]
    public void One_controller_manager_reads_the_actions_file_for_one_frame_presses_and_reads_zero_when_disabled()
    {
        var first = Controller();
        var shared = actions;
        var second = Controller("Second");
        // The second controller is given the same actions as the first before either runs a frame.
        second.my_input = actions = shared;
        Host.Frame(0.02f);
        // After one frame the first controller is still the instance and the second has been
        // destroyed.
        Assert.Same(first, controller_manager_script.instance);
        Assert.True(second == null);

        Action("move").Feed(new Vector2(0.5f, -1));
        Action("start").Press();
        Action("gamefire1").Press();
        // Within that frame, start also reads as UI submit and gamefire1 as the game's X button,
        // while the other buttons read false.
        Host.Frame(0.02f);
        Assert.Equal(0.5f, first.retrieveMoveInputX());
        Assert.Equal(-1f, first.retrieveMoveInputY());
        Assert.True(first.retrieveStart() && first.retrieveUIsubmit() && first.retrieveGameButtomX());
        Assert.False(first.retrieveButtomX() || first.retrieveSelect() || first.retrieveJump());
        Host.Frame(0.02f);
        // A press lasts a single frame: start reads false on the next one.
        Assert.False(first.retrieveStart());
        Input.Press("Jump");
        Host.Frame(0.02f);
        Assert.True(first.retrieveJump());

        // A disabled controller reads zero input.
        first.gameObject.SetActive(false);
        Assert.Equal(0f, first.retrieveMoveInputX());
    }

    [Fact]
    public void The_legacy_player_controller_reads_axes_and_presses_and_the_ai_holds_everything_but_enter()
    {
        var player = Asset<PlayerController>();
        Input.SetAxis("Horizontal", -1);
        Input.SetAxis("Vertical", 1);
        Input.Press("Fire2");
        // Fire2 reads as both retrieveButtomZ and retrieveJump, and only for that frame.
        Host.Frame(0.02f);
        Assert.Equal(-1, player.retrieveMoveInputX());
        Assert.Equal(1, player.retrieveMoveInputY());
        Assert.True(player.retrieveButtomZ() && player.retrieveJump());
        Assert.False(player.retrieveButtomX() || player.retrieveButtomSPACE() || player.retrieveButtomENTER());
        Host.Frame(0.02f);
        Assert.False(player.retrieveJump());

        var ai = Asset<AiController>();
        // The AI holds both axes at 1 and every button but ENTER, which follows a Space press.
        Assert.True(ai.retrieveMoveInputX() == 1 && ai.retrieveMoveInputY() == 1);
        Assert.True(ai.retrieveButtomX() && ai.retrieveButtomZ() && ai.retrieveButtomSPACE() && ai.retrieveJump());
        Assert.False(ai.retrieveButtomENTER());
        Input.Press("Space");
        Host.Frame(0.02f);
        Assert.True(ai.retrieveButtomENTER());
    }
}
