/*
 * Unity asset, creatable from the editor's Create menu, holding a character's dash, movability and
 * position values.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "CharacterVariables", menuName = "ScriptableObjects/CharacterStats")]
public class CharacterStatus : ScriptableObject {
    public bool isDashing;
    public bool isCharacterMovable;
    public Vector3 characterPosition;
}
