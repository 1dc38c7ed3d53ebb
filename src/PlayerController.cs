/*
 * Input Manager source. Axes come raw from Horizontal and Vertical, so digital keys give -1, 0 or
 * 1 with no smoothing, and each button is true only on the frame it goes down.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerController", menuName = "InputController/PlayerController")]
public class PlayerController : InputController
{
    public override float retrieveMoveInputX()
    {
        return Input.GetAxisRaw("Horizontal");
    }

    public override float retrieveMoveInputY()
    {
        return Input.GetAxisRaw("Vertical");
    }

    public override bool retrieveButtomSPACE()
    {
        return Input.GetButtonDown("Jump");
    }

    public override bool retrieveButtomENTER()
    {
        return Input.GetButtonDown("Submit");
    }

    public override bool retrieveButtomX()
    {
        return Input.GetButtonDown("Fire1");
    }

    public override bool retrieveButtomZ()
    {
        return Input.GetButtonDown("Fire2");
    }

    public override bool retrieveJump()
    {
        // Fire2 counts as a jump too, so a Fire2 press is true here and in retrieveButtomZ on the
        // same frame.
        return Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire2");
    }
}
