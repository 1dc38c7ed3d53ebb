/*
 * Publishes the global_events asset through a static field, offers setters for the story flags,
 * and sets flags from RPGTalk dialogue choices.
 */
using UnityEngine;

public class global_events_script : MonoBehaviour
{
    public global_events _events;
    public static global_events static_events;

    public RPGTalk rpgTalk;

    void Start()
    {
        // static_events is null until this runs, so scripts that read it from their own Start wait
        // a frame first.
        static_events = _events;

        // Each RPGTalk choice is routed to OnMadeChoice.
        rpgTalk.OnMadeChoice += OnMadeChoice;
    }

    #region events
    public void talked_with_breadman(bool value)
    {
        _events.talked_with_breadman = value;
    }
    public void acepted_breadman_quest(bool value)
    {
        _events.acepted_breadman_quest = value;
    }
    public void completed_breadman_task(bool value)
    {
        _events.completed_breadman_task = value;
    }
    public void has_cake(bool value)
    {
        _events.has_cake = value;
    }
    public void OnMadeChoice(string questionId, int choiceID)
    {
        // Only two choices change state: question "0" option 2 marks the breadman talk, and
        // question "1" option 0 accepts the quest. Both only ever set true; all other pairs are
        // ignored.
        if (questionId == "0" && choiceID == 2)
        {
            _events.talked_with_breadman = true;
        }

        if (questionId == "1" && choiceID == 0)
        {
            _events.acepted_breadman_quest = true;
        }

    }

    public void talked_with_grandma(bool value)
    {
        _events.talked_with_grandma = value;
    }

    public void find_father(bool value)
    {
        _events.find_father = value;
    }
    public void talk_with_grandma_and_father(bool value)
    {
        _events.talk_with_grandma_and_father = value;
    }

    public void set_item_in_hand(int value)
    {
        _events.item_in_hand = value;
    }
    #endregion
}
