/*
 * Exercises the town scene's scripts. Each test builds inactive objects, wires their fields,
 * activates them, steps the host clock, then checks what the frames changed. The story object from
 * Story() links the per-test flags asset to the dialogue parser and, after a frame, leaves them in
 * global_events_script.static_events. Tests then flip flags, call handlers or send trigger and
 * visibility messages directly. They assert the resulting active states, animator parameters,
 * positions and printed output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TownTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new class instance for each Fact, so every test gets fresh assets and flag
    /// changes never carry over.
    /// </summary>
    readonly global_events flags = Asset<global_events>();
    readonly CharacterStatus status = Asset<CharacterStatus>();
    RPGTalk talk;

    /// <summary>The town's story object, first in the scene so that its Start shares the flags.</summary>
    global_events_script Story()
    {
        var o = Off("GlobalEvents");
        talk = o.AddComponent<RPGTalk>();
        // A missing Chad_talk.txt beside the test assembly makes File.ReadAllText throw before any
        // assertion.
        talk.txtToParse = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Chad_talk.txt")));
        var events = o.AddComponent<global_events_script>();
        events._events = flags;
        events.rpgTalk = talk;
        o.SetActive(true);
        return events;
    }

    /// <summary>
    /// Plain active objects, one per dialogue index. Tests compare their activeSelf pattern as a
    /// bool array.
    /// </summary>
    static System.Collections.Generic.List<GameObject> Triggers(int count) =>
        Enumerable.Range(0, count).Select(i => new GameObject("trigger " + i)).ToList();

    static bool[] Active(System.Collections.Generic.List<GameObject> triggers) => triggers.Select(t => t.activeSelf).ToArray();

    static void Activate(params Component[] components) => Array.ForEach(components, c => c.gameObject.SetActive(true));

    /// <summary>
    /// The collider's object is inactive and named and tagged alike. Trigger tests send one of
    /// these so that a Player body and a Cow body differ only by tag.
    /// </summary>
    static Collider2D Body(string tag) => Off(tag, tag).AddComponent<BoxCollider2D>();

    [Fact]
    public void Start_opens_the_menu_only_while_the_character_can_move_and_closes_it_through_the_end_animation_with_items_from_the_flags()
    {
        // Story and Controller come first so the flags and the input actions used by Action()
        // exist before the menu activates.
        Story();
        Controller();
        Activate(Off("EventSystem").AddComponent<EventSystem>());
        var o = Off("Inventory");
        var menu = o.AddComponent<inventory_script>();
        menu.inv_anim = o.AddComponent<Animator>();
        menu.charBasics = status;
        // Host.Set assigns each listed field by name to a placeholder object, so every button and
        // badge the menu toggles is non-null.
        foreach (var field in new[] { "inv", "first_button", "second_button", "cake_btn", "money_btn", "apple_btn", "pig_btn", "broom_btn", "apple_badge", "cockroach_badge", "pig_badge" })
            Host.Set(menu, field, new GameObject(field));
        menu.inv.SetActive(false);
        int opened = 0, closed = 0;
        menu.OnStartFunction.AddListener(() => opened++);
        menu.OnEndFunction.AddListener(() => closed++);
        Activate(menu);
        Host.Frame(0.02f);
        Assert.Same(menu.second_button, EventSystem.current.currentSelectedGameObject);
        // With isCharacterMovable still false, pressing start leaves inv inactive.
        Action("start").Press();
        Host.Frame(0.02f);
        Assert.False(menu.inv.activeSelf);

        // The chained assignment sets all three to true. completed_breadman_task and apple_badge
        // then show apple_btn and apple_badge only.
        status.isCharacterMovable = flags.completed_breadman_task = flags.apple_badge = true;
        Action("start").Press();
        Host.Frame(0.02f);
        Assert.True(menu.inv.activeSelf);
        Assert.Equal(1, opened);
        Assert.True(menu.apple_btn.activeSelf && menu.apple_badge.activeSelf);
        Assert.False(menu.cake_btn.activeSelf || menu.pig_badge.activeSelf || menu.cockroach_badge.activeSelf);
        // Setting has_cake while the menu is open swaps apple_btn for cake_btn after one frame, so
        // the menu rereads the flags while shown.
        flags.has_cake = true;
        Host.Frame(0.02f);
        Assert.True(menu.cake_btn.activeSelf);
        Assert.False(menu.apple_btn.activeSelf);

        // set_map followed by set_inventory leaves only the inventory bool set on the animator.
        menu.inv_anim.Play("menu_map", tag: "map");
        menu.set_map();
        menu.set_inventory();
        Assert.False(menu.inv_anim.GetBool("map"));
        Assert.True(menu.inv_anim.GetBool("inventory"));

        // A second start press only sets end. inv stays active and opened stays 1.
        Action("start").Press();
        Host.Frame(0.02f);
        Assert.True(menu.inv_anim.GetBool("end"));
        Assert.True(menu.inv.activeSelf);
        Assert.Equal(1, opened);
        // Halfway through menu_end the menu is still shown. At normalized time 1, inv turns off
        // and OnEndFunction fires once.
        menu.inv_anim.Play("menu_end", normalizedTime: 0.5f);
        Host.Frame(0.02f);
        Assert.True(menu.inv.activeSelf);
        menu.inv_anim.Play("menu_end", normalizedTime: 1f);
        Host.Frame(0.02f);
        Assert.False(menu.inv.activeSelf);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void First_time_highlights_and_the_hud_hint_follow_the_story_until_seen()
    {
        Story();
        var item = Off("AppleItem");
        var highlight = item.AddComponent<Animator>();
        var detect = item.AddComponent<item_inventory_detect>();
        var hud = Off("Hud").AddComponent<remember_hud_script>();
        hud.remember_obj = new GameObject("Hint");
        hud._text = hud.gameObject.AddComponent<Text>();
        Activate(item.transform, hud);
        Host.Frame(0.02f);
        // Before the item is seen, its play bool is on and the hud shows text1.
        Assert.True(highlight.GetBool("play"));
        Assert.True(hud.remember_obj.activeSelf);
        Assert.Equal(hud.text1, hud._text.text);

        // inventory_first_active is called on a never-activated inventory_script. One frame later
        // the hint is hidden.
        Off("Inventory").AddComponent<inventory_script>().inventory_first_active();
        Host.Frame(0.02f);
        Assert.False(hud.remember_obj.activeSelf);
        flags.completed_breadman_task = true;
        Host.Frame(0.02f);
        Assert.True(hud.remember_obj.activeSelf);
        Assert.Equal(hud.text2, hud._text.text);
        // item_first_time sets apple_first and turns off both the highlight and the hint.
        detect.item_first_time();
        Host.Frame(0.02f);
        Assert.True(flags.apple_first);
        Assert.False(highlight.GetBool("play"));
        Assert.False(hud.remember_obj.activeSelf);
    }

    [Fact]
    public void The_setters_write_the_shared_flags_and_only_two_dialogue_choices_set_them()
    {
        var events = Story();
        Host.Frame(0.02f);
        // One frame runs Start, after which static_events is this test's flags asset.
        Assert.Same(flags, global_events_script.static_events);
        // Of the five choices, only ("0", 2) sets talked_with_breadman and only ("1", 0) sets
        // acepted_breadman_quest. The rest leave both false.
        talk.MakeChoice("0", 0);
        talk.MakeChoice("1", 2);
        talk.MakeChoice("2", 2);
        Assert.False(flags.talked_with_breadman || flags.acepted_breadman_quest);
        talk.MakeChoice("0", 2);
        Assert.True(flags.talked_with_breadman);
        Assert.False(flags.acepted_breadman_quest);
        talk.MakeChoice("1", 0);
        Assert.True(flags.acepted_breadman_quest);

        // The setters write both ways: false clears what the dialogue set, and set_item_in_hand
        // stores the integer as given.
        events.talked_with_breadman(false);
        events.acepted_breadman_quest(false);
        Assert.False(flags.talked_with_breadman || flags.acepted_breadman_quest);
        events.completed_breadman_task(true);
        events.has_cake(true);
        events.talked_with_grandma(true);
        events.find_father(true);
        events.talk_with_grandma_and_father(true);
        events.set_item_in_hand(3);
        Assert.True(flags.completed_breadman_task && flags.has_cake && flags.talked_with_grandma && flags.find_father && flags.talk_with_grandma_and_father);
        Assert.Equal(3, flags.item_in_hand);
    }

    [Fact]
    public void The_trigger_of_the_furthest_story_flag_is_the_one_active_and_the_tree_leaves_once_the_task_is_done()
    {
        Story();
        var sensen = Off("Sensen").AddComponent<Sensen_event_script>();
        sensen.text_triggers = Triggers(5);
        var rolo = Off("Rolo").AddComponent<Rolo_global_events_script>();
        rolo.text_triggers = Triggers(5);
        var tree = Off("Tree").AddComponent<Tree_event_script>();
        tree.text_triggers = Triggers(2);
        var door = Off("SensenDoor").AddComponent<Sensen_door_to_cutscene>();
        door.door_trigger = new GameObject("Door");
        door.cutscene_trigger = new GameObject("Cutscene");
        door.door_trigger.SetActive(false);
        // With has_cake and acepted_breadman_quest set, Sensen and Rolo keep only index 1 active
        // and the tree keeps its second trigger. Run(0.04f) is two 0.02 s frames.
        flags.has_cake = flags.acepted_breadman_quest = true;
        Activate(sensen, rolo, tree, door);
        Run(0.04f);
        Assert.Equal(new[] { false, true, false, false, false }, Active(sensen.text_triggers));
        Assert.Equal(new[] { false, true, false, false, false }, Active(rolo.text_triggers));
        Assert.Equal(new[] { false, true }, Active(tree.text_triggers));
        Assert.True(door.door_trigger.activeSelf);
        Assert.False(door.cutscene_trigger.activeSelf);

        // Adding find_father and completed_breadman_task moves Sensen and Rolo to index 3,
        // deactivates the tree and swaps the door trigger for the cutscene trigger. The checks
        // come after thirty frames.
        flags.find_father = flags.completed_breadman_task = true;
        Run(0.6f);
        Assert.Equal(new[] { false, false, false, true, false }, Active(sensen.text_triggers));
        Assert.Equal(new[] { false, false, false, true, false }, Active(rolo.text_triggers));
        Assert.False(tree.gameObject.activeSelf);
        Assert.False(door.door_trigger.activeSelf);
        Assert.True(door.cutscene_trigger.activeSelf);
    }

    [Fact]
    public void The_baker_holds_the_cutscene_until_his_state_ends_and_the_transition_plays_the_apple_cake_talk()
    {
        Story();
        var baker = Off("Baker");
        var animator = baker.AddComponent<Animator>();
        var chad = baker.AddComponent<Chad_event_scripts>();
        chad.playable = baker.AddComponent<PlayableDirector>();
        chad.anim = animator;
        // can_act starts false, so the director is held until the baker's state ends.
        chad.can_act = false;
        var door = Off("BakeryTrigger").AddComponent<bakery_trigger>();
        door.baker = animator;
        var transition = Off("Transition").AddComponent<Chad_transition_script>();
        transition.rpgTalk = talk;
        bool ended = false;
        transition.OnEndFunction.AddListener(() => ended = true);
        Activate(chad, door, transition);
        Host.Frame(0.02f);
        // SendMessage calls the trigger handler directly. A Cow body leaves Start unset; a Player
        // body sets it.
        door.gameObject.SendMessage("OnTriggerEnter2D", Body("Cow"));
        Assert.False(animator.GetBool("Start"));
        door.gameObject.SendMessage("OnTriggerEnter2D", Body("Player"));
        Assert.True(animator.GetBool("Start"));

        // While the hold is on, a frame resets playable.time from 2 to 0.
        chad.playable.time = 2;
        Host.Frame(0.02f);
        Assert.Equal(0, chad.playable.time);
        // Calling OnStateExit on the baker's animator releases the hold, so time set to 2 stays 2.
        Asset<baker_can_act_ended>().OnStateExit(animator, default, 0);
        chad.playable.time = 2;
        Host.Frame(0.02f);
        Assert.Equal(2, chad.playable.time);

        // The console output must hold the spoken text rather than the bare label. The call also
        // raises OnEndFunction and deactivates the transition object.
        string said = Printed(transition.end_function);
        Assert.Contains("apple cake", said);
        Assert.DoesNotContain("AppleCakeTime", said);
        Assert.True(ended);
        Assert.False(transition.gameObject.activeSelf);
    }

    [Fact]
    public void Cutscene_events_place_the_camera_and_character_hand_over_control_load_scenes_and_triggers_fire()
    {
        var o = Off("Cinematic");
        var cinematic = o.AddComponent<change_scene_cinematic>();
        cinematic.cameraInfo = Asset<CameraInfo>();
        cinematic.characterStatus = status;
        cinematic.camera_pos = new Vector3(1, 2, -10);
        cinematic.character_pos = new Vector3(3, 4);
        var zone = o.AddComponent<on_trigger_enter_event>();
        int entered = 0, left = 0, doors = 0;
        zone.on_trigger_enter.AddListener(() => entered++);
        zone.on_trigger_exit.AddListener(() => left++);
        o.AddComponent<door_trigger_activate>().OnEndFunction.AddListener(() => doors++);
        o.SetActive(true);
        // The setters copy the serialized positions into the CameraInfo and CharacterStatus
        // assets. set_playable() with no argument makes the character movable; false removes that.
        cinematic.set_camera();
        cinematic.set_character();
        cinematic.set_playable();
        Assert.Equal(cinematic.camera_pos, cinematic.cameraInfo.cameraPosition);
        Assert.Equal(cinematic.character_pos, status.characterPosition);
        Assert.True(status.isCharacterMovable);
        cinematic.set_playable(false);
        Assert.False(status.isCharacterMovable);

        // Each message is sent once for a Cow body and each count reaches 1. Enter and exit
        // therefore fire without a Player tag, and door_trigger_activate on the same object raises
        // OnEndFunction.
        o.SendMessage("OnTriggerEnter2D", Body("Cow"));
        o.SendMessage("OnTriggerExit2D", Body("Cow"));
        Assert.Equal((1, 1, 1), (entered, left, doors));
        // After the scene loads, o == null holds through UnityEngine.Object's equality, which
        // reports destroyed objects as null.
        cinematic.change_scene("Sensen_house");
        Assert.Equal("Sensen_house", SceneManager.GetActiveScene().name);
        Assert.True(o == null);
    }

    [Fact]
    public void The_camera_follows_the_player_within_its_limits_and_the_parallax_and_billboard_follow_the_camera()
    {
        var info = Asset<CameraInfo>();
        var player = new GameObject("Player").transform;
        // With yFollowCam off, player x 10.456 becomes camera x 10.46. y stays at
        // scenarioDefaultScreenY 2 and z at -10.
        player.position = new Vector3(10.456f, 3);
        var o = Off("Main Camera", "MainCamera");
        o.transform.position = new Vector3(0, 0, -10);
        var cam = o.AddComponent<Camera>();
        var follower = o.AddComponent<CameraFollower>();
        follower.player = player;
        Host.Set(follower, "camInfoSO", info);
        Host.Set(follower, "cam", cam);
        Host.Set(follower, "scenarioDefaultScreenY", 2f);
        var parallax = Off("Background").AddComponent<Parallax>();
        parallax.transform.position = new Vector3(4, 1);
        parallax.cam = cam;
        parallax.ParallaxEffect = 0.5f;
        var sign = Off("Sign").AddComponent<billboard_script>();
        sign.transform.position = new Vector3(12, 0);
        Activate(cam, parallax, sign);
        Host.Frame(0.02f);
        Assert.Equal(new Vector3(10.46f, 2, -10), o.transform.position);
        // Height 10 and width 10 × aspect are written into the shared CameraInfo along with the
        // position.
        Assert.Equal(10, info.cameraHeightSize);
        Assert.Equal(10 * cam.aspect, info.cameraWidthSize, 4);
        Assert.Equal(o.transform.position, info.cameraPosition);
        // Traced parallax x: start 4, plus camera x 10.46 × effect 0.5 = 5.23, minus half the
        // width, 5 × aspect.
        Assert.Equal(4 + 10.46f * 0.5f - 5 * cam.aspect, parallax.transform.position.x, 4);
        Assert.Equal(Quaternion.LookRotation(o.transform.position - sign.transform.position), sign.transform.rotation);

        // With yFollowCam on, y moves to 4. Moving the player to x 700 leaves x at 10.46, so x
        // tracking stops at a limit.
        follower.yFollowCam = true;
        Host.Frame(0.02f);
        Assert.Equal(4, o.transform.position.y);
        player.position = new Vector3(700, 3);
        Host.Frame(0.02f);
        Assert.Equal(10.46f, o.transform.position.x);
    }

    [Fact]
    public void The_off_screen_marker_hides_while_the_target_is_seen_else_sits_at_the_edge_on_its_side_mirrored()
    {
        Activate(Off("Main Camera", "MainCamera").AddComponent<Camera>());
        var info = Asset<CameraInfo>();
        info.cameraWidthSize = 10;
        var apple = Off("Apple");
        var seen = apple.AddComponent<SpriteRenderer>();
        apple.AddComponent<OnBecomeEx>();
        var marker = new GameObject("Exclamation");
        // The marker is a child of the apple with 1-unit bounds and reads cameraWidthSize 10 from
        // the asset.
        marker.transform.parent = apple.transform;
        var mark = marker.AddComponent<SpriteRenderer>();
        mark.bounds = new Bounds(Vector3.zero, Vector3.one);
        Host.Set(marker.AddComponent<ExclamationMarkManager>(), "camInfoSO", info);
        seen.isVisible = true;
        apple.SetActive(true);
        Host.Frame(0.02f);
        Assert.False(mark.enabled);

        // With the apple unseen at x 3, the marker sits at x 4.5 with scale 1. At x -1 it moves to
        // -4.5 and x scale flips to -1, following the apple's side.
        seen.isVisible = false;
        apple.transform.position = new Vector3(3, 5);
        Host.Frame(0.02f);
        Assert.True(mark.enabled);
        Assert.Equal(new Vector3(4.5f, 0.83f), marker.transform.position);
        Assert.Equal(Vector3.one, marker.transform.localScale);
        apple.transform.position = new Vector3(-1, 5);
        Host.Frame(0.02f);
        Assert.Equal(new Vector3(-4.5f, 0.83f), marker.transform.position);
        Assert.Equal(new Vector3(-1, 1, 1), marker.transform.localScale);
    }

    [Fact]
    public void Visibility_drives_the_exclamation_renderer_the_chimney_smoke_and_the_log()
    {
        var cam = Off("Main Camera", "MainCamera").AddComponent<Camera>();
        var apple = Off("Apple");
        var seen = apple.AddComponent<SpriteRenderer>();
        apple.AddComponent<OnBecomeEx>();
        apple.AddComponent<Detect_Object>();
        var exclamation = new GameObject("Exclamation").AddComponent<SpriteRenderer>();
        var checker = Off("Checker").AddComponent<IsTheAppleVisible>();
        checker.FallingAppleGO = apple;
        checker.ExclamationGO = exclamation.gameObject;
        checker.cam = cam;
        var chimney = Off("Chimney");
        var smoke = chimney.AddComponent<Animator>();
        smoke.enabled = false;
        chimney.AddComponent<AmIVisible>();
        Activate(cam, seen, checker, smoke);
        // Printed captures one frame's output. An unseen apple prints "No" and enables the
        // exclamation. Once visible, the frame prints "Si" with "Apple" on the next line and
        // disables it.
        Assert.Contains("No", Printed(() => Host.Frame(0.02f)));
        Assert.True(exclamation.enabled);
        seen.isVisible = true;
        Assert.Contains("Si" + Environment.NewLine + "Apple", Printed(() => Host.Frame(0.02f)));
        Assert.False(exclamation.enabled);

        // After OnBecameVisible, 50 frames (1 s) leave TirarHumito false and 55 more (2.1 s total)
        // set it. OnBecameInvisible then disables the animator.
        chimney.SendMessage("OnBecameVisible");
        Run(1f);
        Assert.False(smoke.GetBool("TirarHumito"));
        Run(1.1f);
        Assert.True(smoke.GetBool("TirarHumito"));
        chimney.SendMessage("OnBecameInvisible");
        Assert.False(smoke.enabled);
    }

    [Fact]
    public void The_player_entering_a_zone_moves_the_map_marker_there()
    {
        var map = Asset<global_map_position>();
        var zone = Off("Zone").AddComponent<map_position_trigger>();
        // map_pos 1 selects positions[1], the Bakery transform at (5, 6).
        zone.map_pos = 1;
        zone.global_map_pos = map;
        var setter = Off("Map").AddComponent<map_set_position>();
        setter.global_Map_ = map;
        setter.character = new GameObject("Marker").transform;
        setter.positions = new[] { new GameObject("Town").transform, new GameObject("Bakery").transform };
        setter.positions[1].position = new Vector3(5, 6);
        Activate(zone, setter);
        // A Cow body leaves the marker at the origin. Only the Player body moves it, seen one
        // frame later.
        zone.gameObject.SendMessage("OnTriggerEnter2D", Body("Cow"));
        Host.Frame(0.02f);
        Assert.Equal(Vector3.zero, setter.character.position);
        zone.gameObject.SendMessage("OnTriggerEnter2D", Body("Player"));
        Host.Frame(0.02f);
        Assert.Equal(new Vector3(5, 6), setter.character.position);
    }

    [Fact]
    public void The_ui_keeps_its_last_selection_and_the_cursor_locks_on_click_and_frees_on_escape()
    {
        Activate(Off("EventSystem").AddComponent<EventSystem>(), Off("Locker").AddComponent<mouse_locker>());
        var button = new GameObject("Button");
        EventSystem.current.SetSelectedGameObject(button);
        Host.Frame(0.02f);
        // With the selection cleared, a click restores the last selected button and locks the
        // cursor. Escape then frees it.
        EventSystem.current.SetSelectedGameObject(null);
        Input.Press("Mouse0");
        Host.Frame(0.02f);
        Assert.Same(button, EventSystem.current.currentSelectedGameObject);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Input.Press("Escape");
        Host.Frame(0.02f);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }
}
