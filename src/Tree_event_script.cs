/*
 * Shows the tree's dialogue trigger matching the breadman quest stage, one frame after Start and
 * then at intervals. Once the task is complete, it disables its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tree_event_script : MonoBehaviour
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
        // Counts frames at 60 fps, so the default max_update of 30 rechecks about every half
        // second.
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
        if (!global_events_script.static_events.acepted_breadman_quest)
        {
            mode = 0;
        }
        if (global_events_script.static_events.acepted_breadman_quest)
        {
            mode = 1;
        }
        // completed_breadman_task overrides the accepted flag, so mode 2 wins whenever it is set.
        if (global_events_script.static_events.completed_breadman_task)
        {
            mode = 2;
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

        // Mode 2 has no trigger of its own: every trigger is turned off, and disabling this
        // GameObject also stops its Update.
        if (mode != 2)
        {
            text_triggers[mode].SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void change_function(int value)
    {
        mode = value;
        change_mode();
    }
    #endregion

    #region corutines
    IEnumerator Frames(int frameCount)
    {
        while (frameCount > 0)
        {
            frameCount--;
            yield return null; // wait a frame and execution continues where it left off
        }
    }

    /// <summary>
    /// Waits one frame so global_events_script's Start has assigned static_events before
    /// change_mode reads it.
    /// </summary>
    IEnumerator start_function()
    {
        yield return StartCoroutine(Frames(1)); // wait for 1 frame
        change_mode();
    }
    #endregion
}
