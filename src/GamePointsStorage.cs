/*
 * Shared asset holding the minigame score, which FallingApple resets and draws.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PointsAccumulated", menuName = "ScriptableObjects/GamePointsStorage")]
public class GamePointsStorage : ScriptableObject
{
    public int ApplePoints;
}
