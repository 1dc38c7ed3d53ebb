using UnityEngine;

/// <summary>
/// Logs visibility every frame. isVisible is true for any camera, including the editor Scene view.
/// </summary>
public class Detect_Object : MonoBehaviour
{
    public Renderer rend;
    public GameObject objectiveToView;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces whatever was assigned in the inspector.
        objectiveToView = gameObject;
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (rend.isVisible)
        {
            Debug.Log("Si");
            Debug.Log(rend.name);
        }
        else
        {
            Debug.Log("No");
        }

    }
}
