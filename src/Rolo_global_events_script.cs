/*
 * Each frame, turns on one dialogue trigger out of text_triggers, chosen by story progress, and
 * turns off the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rolo_global_events_script : MonoBehaviour
{
    public List<GameObject> text_triggers;
    int mode;
    float update_time;
    public float max_update = 30;

    #region core
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        change_mode();
    }
    #endregion

    #region on function
    private void change_mode()
    {
        // The checks run in order and later true flags override earlier ones; with has_cake and
        // find_father both set, mode ends at 3.
        if (!global_events_script.static_events.has_cake)
        {
            mode = 0;
        }
        if (global_events_script.static_events.has_cake)
        {
            mode = 1;
        }
        if (global_events_script.static_events.talked_with_grandma)
        {
            mode = 2;
        }
        if (global_events_script.static_events.find_father)
        {
            mode = 3;
        }
        if (global_events_script.static_events.talk_with_grandma_and_father)
        {
            mode = 4;
        }

        change_trigger();
    }

    private void change_trigger()
    {
        for (int i = 0; i < text_triggers.Count; i++)
        {
            if (i != mode)
            {
                text_triggers[i].SetActive(false);
            }
        }

        // text_triggers needs at least mode + 1 entries, so five entries are required once
        // talk_with_grandma_and_father is set.
        text_triggers[mode].SetActive(true);
    }
    #endregion
}
