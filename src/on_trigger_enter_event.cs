using UnityEngine;
using UnityEngine.Events;

public class on_trigger_enter_event : MonoBehaviour
{
    public UnityEvent on_trigger_enter;
    public UnityEvent on_trigger_exit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any collider entering or leaving fires these. There is no tag filter.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        on_trigger_enter.Invoke();
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        on_trigger_exit.Invoke();
    }
}
