/*
 * Every frame, keeps door_trigger active until find_father is set and cutscene_trigger active
 * afterwards.
 */
using UnityEngine;

public class Sensen_door_to_cutscene : MonoBehaviour
{
    public GameObject door_trigger;
    public GameObject cutscene_trigger;

    #region core
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!global_events_script.static_events.find_father)
        {
            // It writes only when the wanted object is inactive, so nothing is changed on frames
            // where the state already matches.
            if (!door_trigger.activeSelf)
            {
                door_trigger.SetActive(true);
                cutscene_trigger.SetActive(false);
            }
        }
        else
        {
            if (!cutscene_trigger.activeSelf)
            {
                cutscene_trigger.SetActive(true);
                door_trigger.SetActive(false);
            }
        }
    }
    #endregion

    #region on function
    #endregion

    #region corutines    
    #endregion
}
