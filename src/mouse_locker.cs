/*
 * Keeps a UI element selected and controls cursor locking: a left click locks the cursor, and
 * Escape releases it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class mouse_locker : MonoBehaviour
{
    GameObject lastselect;
    // Start is called before the first frame update
    void Start()
    {
        // An empty placeholder object, so a valid selection exists before any real UI element has
        // been selected.
        lastselect = new GameObject();
    }

    // Update is called once per frame
    void Update()
    {
        // Whenever the selection becomes null, the last selected object is restored, so keyboard
        // or gamepad focus is not lost.
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            EventSystem.current.SetSelectedGameObject(lastselect);
        }
        else
        {
            lastselect = EventSystem.current.currentSelectedGameObject;
        }

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            Cursor.lockState = CursorLockMode.Locked;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
