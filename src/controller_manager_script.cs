/*
 * Singleton wrapper around an Input System action asset. The first instance survives scene loads
 * and enables the asset; later ones destroy themselves. Gameplay scripts call instance methods,
 * each of which looks up the "player" map and an action by name on every call. Button methods are
 * true only on the frame of the press.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class controller_manager_script : MonoBehaviour
{
    public static controller_manager_script instance;

    public InputActionAsset my_input;

    // Start is called before the first frame update
    void Start()
    {
        // Runs before the duplicate check, so a duplicate is also marked persistent and then
        // destroyed.
        DontDestroyOnLoad(this.gameObject);

        if (instance == null)
        {
            instance = this;
        }

        else
        {
            Destroy(gameObject);
        }


        // Destroy takes effect at frame end, so a duplicate still reaches this Enable on the
        // shared asset.
        if (my_input != null)
        {
            my_input.Enable();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnDisable()
    {
        // A destroyed duplicate shares the asset, so only the kept instance disables it.
        if(my_input != null && instance == this)
        {
            my_input.Disable();
        }
    }


    /////Movement
    
    public float retrieveMoveInputX()
    {
        // instance is assigned in Start, so callers must run after that Start.
        return my_input.FindActionMap("player").FindAction("move").ReadValue<Vector2>().x;
    }

    public float retrieveMoveInputY()
    {
        return my_input.FindActionMap("player").FindAction("move").ReadValue<Vector2>().y;
    }

    public bool retrieveButtomX()
    {
        return my_input.FindActionMap("player").FindAction("fire1").WasPressedThisFrame();
    }

    public bool retrieveButtomZ()
    {
        return my_input.FindActionMap("player").FindAction("fire2").WasPressedThisFrame();
    }

    public bool retrieveJump()
    {
        // Combines the legacy Jump button with the gamefire2 action, mixing both input systems.
        return (Input.GetButtonDown("Jump") ||
            my_input.FindActionMap("player").FindAction("gamefire2").WasPressedThisFrame());
    }

    public bool retrieveStart()
    {
        return (my_input.FindActionMap("player").FindAction("start").WasPressedThisFrame());
    }

    public bool retrieveSelect()
    {
        return (my_input.FindActionMap("player").FindAction("select").WasPressedThisFrame());
    }

    public bool retrieveUIsubmit()
    {
        // Reads the same "start" action as retrieveStart.
        return (my_input.FindActionMap("player").FindAction("start").WasPressedThisFrame());
    }

    public bool retrieveGameButtomX()
    {
        // "gamefire1" is a separate action from the "fire1" that retrieveButtomX reads; Move's
        // dash uses this one.
        return my_input.FindActionMap("player").FindAction("gamefire1").WasPressedThisFrame();
    }

    public bool retrieveGameButtomZ()
    {
        return my_input.FindActionMap("player").FindAction("gamefire2").WasPressedThisFrame();
    }
}
