using UnityEngine;

/// <summary>
/// The baker's cutscene, held the way Cow_script holds the cow's: while can_act is false the
/// timeline is pinned. baker_can_act_ended calls enable_act to let it go on.
/// </summary>
public class Chad_event_scripts : Cow_script
{
    public void enable_act()
    {
        define_act(true);
    }
}
