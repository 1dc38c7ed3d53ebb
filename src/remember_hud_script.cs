/*
 * Shows a reminder HUD in three cases: the inventory has never been opened, the apple exists but
 * is unseen, or the cake is held but unseen.
 */
using UnityEngine;
using UnityEngine.UI;

public class remember_hud_script : MonoBehaviour
{
    public GameObject remember_obj;
    public string text1 = "press start to open inventory";
    public string text2 = "new item in inventory";
    public Text _text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // These first-seen flags are the ones item_inventory_detect sets, so viewing the item in
        // the inventory clears the reminder.
        if (!global_events_script.static_events.menu_first || (global_events_script.static_events.completed_breadman_task && !global_events_script.static_events.apple_first) || (global_events_script.static_events.has_cake && !global_events_script.static_events.pie_first))
        {
            remember_obj.SetActive(true);
        }
        else
        {
            remember_obj.SetActive(false);
        }

        // text1 appears until the menu is first opened, and text2 after that.
        if (!global_events_script.static_events.menu_first)
        {
            _text.text = text1;
        }
        else
        {
            _text.text = text2;
        }
    }
}
