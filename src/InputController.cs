/*
 * Abstract ScriptableObject input source; concrete assets answer the same axis and button queries
 * and can be swapped.
 */
using UnityEngine;

public abstract class InputController : ScriptableObject
{
    public abstract float retrieveMoveInputX();

    public abstract float retrieveMoveInputY();

    public abstract bool retrieveButtomSPACE();

    public abstract bool retrieveButtomX();

    public abstract bool retrieveButtomZ();

    public abstract bool retrieveButtomENTER();

    public abstract bool retrieveJump();

}
