using UnityEngine;

public class bakery_trigger : MonoBehaviour
{
    public Animator baker;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        // Fires on every entry of a Player-tagged object; baker must be assigned.
        if (collision.tag == "Player") {
            baker.SetTrigger("Start");
        }
        
    }
}
