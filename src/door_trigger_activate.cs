using UnityEngine;
using UnityEngine.Events;

public class door_trigger_activate : MonoBehaviour
{
    public UnityEvent OnEndFunction;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires for any 2D collider that enters, with no tag check.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        OnEndFunction.Invoke();
    }
}
