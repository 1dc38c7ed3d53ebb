using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it changes nothing at runtime.
/// </summary>
public class IsVisible : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
