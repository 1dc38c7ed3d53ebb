/*
 * Turns on one dialogue trigger out of text_triggers, chosen from story flags, and turns off the
 * rest. This is done one frame after Start and again at intervals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sensen_event_script : MonoBehaviour
{
    public List<GameObject> text_triggers;
    int mode;
    float update_time;
    public float max_update = 30;

    #region core
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(start_function());
    }

    // Update is called once per frame
    void Update()
    {
        // Time.deltaTime * 60 counts frames at 60 fps, so the default max_update of 30 rechecks
        // about every half second at any frame rate.
        update_time += 1.0f * (Time.deltaTime * 60);
        if (update_time >= max_update)
        {
            change_mode();
            update_time = 0;
        }
    }
    #endregion

    #region on function
    public void change_mode()
    {
        // The checks run in order and later true flags override earlier ones, so the most advanced
        // set flag decides mode, from 0 to 4.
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

        // text_triggers needs at least mode + 1 entries.
        text_triggers[mode].SetActive(true);
    }

    public void change_function(int value)
    {
        mode = value;
        change_mode();
    }
    #endregion

    #region corutines
    /// <summary>
    /// Yields null once per count, so the caller resumes after that many frames.
    /// </summary>
    IEnumerator Frames(int frameCount)
    {
        while (frameCount > 0)
        {
            frameCount--;
            yield return null; // wait a frame and execution continues where it left off
        }
    }

    /// <summary>
    /// global_events_script assigns static_events in its own Start, and Start order between objects
    /// is not fixed, so the one-frame wait lets that run first.
    /// </summary>
    IEnumerator start_function()
    {
        yield return StartCoroutine(Frames(1)); // wait for 1 frame
        change_mode();
    }
    #endregion
}
