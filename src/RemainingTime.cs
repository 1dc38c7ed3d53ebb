/*
 * Shared asset holding the minigame's seconds left, which FallingApple sets and counts down.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Timer_Seconds", menuName = "ScriptableObjects/RemainingTime")]
public class RemainingTime : ScriptableObject
{
    public float remainingTime;
}
