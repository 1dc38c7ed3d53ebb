using UnityEngine;

public class Cow_script : MonoBehaviour
{
    public bool can_act = true;
    public UnityEngine.Playables.PlayableDirector playable;
    public Animator anim;

    private double playable_time;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // While can_act is false, the timeline time is pinned to the value saved on the last frame
        // it was true.
        if (!can_act)
        {
            playable.time = playable_time;
        }
        else
        {
            playable_time = playable.time;
        }
    }

    public void define_act(bool value)
    {
        can_act = value;
    }
}
