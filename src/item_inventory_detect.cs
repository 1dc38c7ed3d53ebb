/*
 * Makes an inventory item play its "play" animation until it is first seen. IDs 0, 1 and 10 map to
 * the apple, pie and apple-badge first-seen flags; any other ID never animates.
 */
using UnityEngine;

public class item_inventory_detect : MonoBehaviour
{
    public int item_id;
    Animator anim;
    AudioSource audio_;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        audio_ = GetComponent<AudioSource>();

        // The animation starts only when the item's first-seen flag is still false, so items
        // already seen stay still.
        switch (item_id)
        {
            case 0:
                if (!global_events_script.static_events.apple_first)
                {
                    anim.SetBool("play", true);
                }
                break;
            case 1:
                if (!global_events_script.static_events.pie_first)
                {
                    anim.SetBool("play", true);
                }
                break;
            case 10:
                if (!global_events_script.static_events.apple_badge_first)
                {
                    anim.SetBool("play", true);
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Records that the item has been seen and stops the animation; for an ID outside the switch it
    /// only stops the animation.
    /// </summary>
    public void item_first_time()
    {
        switch (item_id)
        {
            case 0:
                global_events_script.static_events.apple_first = true;
                break;
            case 1:
                global_events_script.static_events.pie_first = true;
                break;
            case 10:
                global_events_script.static_events.apple_badge_first = true;
                break;
        }

        anim.SetBool("play", false);
    }

    public void play_audio()
    {
        audio_.Play();
    }
}
