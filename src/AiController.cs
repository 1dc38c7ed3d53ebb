/*
 * Scripted input source for the InputController slot. It always reports full positive movement on
 * both axes and every button except ENTER as pressed, on every query.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AiController", menuName = "InputController/AiController")]
public class AiController : InputController
{
    public override bool retrieveButtomSPACE()
    {
        return true;
    }
    public override float retrieveMoveInputX()
    {
        return 1;
    }

    public override float retrieveMoveInputY()
    {
        return 1;
    }

    public override bool retrieveButtomENTER()
    {
        // ENTER is the only live input here: the Unity button named "Space", true only on the
        // frame it goes down.
        return Input.GetButtonDown("Space");
    }

    public override bool retrieveButtomX()
    {
        return true;
    }

    public override bool retrieveButtomZ()
    {
        return true;
    }

    public override bool retrieveJump()
    {
        return true;
    }
}
