/*
 * Hides this object and starts an RPGTalk conversation between the AppleCakeTime-begin and
 * AppleCakeTime-end marks of the current text, passing OnEndFunction; force_event just fires
 * force_function.
 */
using UnityEngine;
using UnityEngine.Events;

public class Chad_transition_script : MonoBehaviour
{
    public RPGTalk rpgTalk;
    public UnityEvent OnEndFunction;
    public UnityEvent force_function;

    public void end_function()
    {
        this.gameObject.SetActive(false);
        rpgTalk.NewTalk("AppleCakeTime-begin", "AppleCakeTime-end", rpgTalk.txtToParse, OnEndFunction);
    }

    public void force_event()
    {
        force_function.Invoke();
    }
}
