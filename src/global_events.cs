/*
 * Asset holding story flags, badges, the held item and first-seen flags. Other scripts read it
 * through global_events_script.static_events.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "global_events", menuName = "ScriptableObjects/global_events")]
public class global_events : ScriptableObject
{
    [Header("global events")]
    public bool talked_with_breadman;
    public bool acepted_breadman_quest;
    public bool completed_breadman_task;
    public bool has_cake;
    public bool talked_with_grandma;
    public bool find_father;
    public bool talk_with_grandma_and_father;

    [Header("badges")]
    public bool apple_badge;
    public bool cockroach_badge;
    public bool pig_badge;

    [Header("world items")]
    public int item_in_hand;

    [Header("first time")]
    public bool menu_first;
    public bool pie_first;
    public bool apple_first;
    public bool apple_badge_first;
}
