/*
 * When the animator leaves the state this behaviour is attached to, calls enable_act on the
 * animated object's Chad_event_scripts.
 */
using UnityEngine;

public class baker_can_act_ended : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Chad_event_scripts>().enable_act();
    }
}
