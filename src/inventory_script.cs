/*
 * Opens and closes the inventory and map menu with the Start button and hides it once a closing
 * animation finishes. While open, it refreshes item and badge buttons from the global flags every
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class inventory_script : MonoBehaviour
{
    public CharacterStatus charBasics;
    public GameObject inv;
    public Animator inv_anim;
    public GameObject first_button;
    public GameObject second_button;
    [Header("items")]
    public GameObject cake_btn;
    public GameObject money_btn;
    public GameObject apple_btn;
    public GameObject pig_btn;
    public GameObject broom_btn;
    [Header("badges")]
    public GameObject apple_badge;
    public GameObject cockroach_badge;
    public GameObject pig_badge;

    public UnityEvent OnStartFunction;
    public UnityEvent OnEndFunction;

    void Start()
    {
        objects_update();
        EventSystem.current.SetSelectedGameObject(second_button);
    }
    void Update()
    {
        // The open check runs before the close check: a press while the menu is open only starts
        // the closing animation, and a press while closed opens it only if the character can move.
        if (controller_manager_script.instance.retrieveStart())
        {
            if (inv.activeSelf)
            {
                inv_anim.SetBool("end",true);
            }

            if (!inv.activeSelf && charBasics.isCharacterMovable)
            {
                inv.SetActive(true);
                OnStartFunction.Invoke();
            }
        }

        // normalizedTime reaches 1 when the closing clip has played once. OnEndFunction fires and
        // the menu hides only then.
        if (inv_anim.GetCurrentAnimatorStateInfo(0).IsName("menu_end") || inv_anim.GetCurrentAnimatorStateInfo(0).IsName("menu_map_end"))
        {
            if (inv_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                OnEndFunction.Invoke();
                inv.SetActive(false);
            }
        }

        if (inv.activeSelf)
        {
            // Buttons are refreshed every frame while the menu is open, so flag changes show up
            // without reopening it.
            objects_update();
            badge_update();
        }
    }

    public void objects_update()
    {
        if (global_events_script.static_events.has_cake)
        {
            cake_btn.SetActive(true);
        }
        else
        {
            cake_btn.SetActive(false);
        }

        // The apple button shows after the breadman task and disappears once the cake is held, so
        // the two never show together.
        if (global_events_script.static_events.completed_breadman_task && !global_events_script.static_events.has_cake)
        {
            apple_btn.SetActive(true);
        }
        else
        {
            apple_btn.SetActive(false);
        }
    }

    public void badge_update()
    {
        if (global_events_script.static_events.apple_badge)
        { 
            apple_badge.SetActive(true); 
        }
        else
        {
            apple_badge.SetActive(false);
        }

        if (global_events_script.static_events.cockroach_badge)
        {
            cockroach_badge.SetActive(true);
        }
        else
        {
            cockroach_badge.SetActive(false);
        }

        if (global_events_script.static_events.pig_badge)
        {
            pig_badge.SetActive(true);
        }
        else
        {
            pig_badge.SetActive(false);
        }
    }

    public void start_end()
    {
        inv_anim.SetBool("end", true);
    }

    public void set_map()
    {
        // The trigger is set only when the current state lacks the map tag, so repeated presses on
        // the map page do not leave a pending trigger.
        if (!inv_anim.GetCurrentAnimatorStateInfo(0).IsTag("map"))
        {
            inv_anim.SetTrigger("map");
        }
    }
    public void set_inventory()
    {
        if (!inv_anim.GetCurrentAnimatorStateInfo(0).IsTag("inventory"))
        {
            inv_anim.SetTrigger("inventory");
        }
    }

    public void select_end()
    {
        EventSystem.current.SetSelectedGameObject(second_button);
    }

    /// <summary>
    /// Marks that the menu has been opened; remember_hud_script then stops showing the
    /// open-inventory hint.
    /// </summary>
    public void inventory_first_active()
    {
        if (!global_events_script.static_events.menu_first)
        {
            global_events_script.static_events.menu_first = true;
        }
    }
}
