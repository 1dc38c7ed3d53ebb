/*
 * Shared round-state flags that FallingApple writes and other scripts can read through the same
 * asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IsGameRunning", menuName = "ScriptableObjects/GameIsOn")]
public class GameIsOn : ScriptableObject
{
    public bool isAppleGameRunning;
    public bool hasLostGame;
    public bool hasWonGame;
    public bool hasGameStarted;
    public bool hasInstructionEnded;
    public bool isMainSceneOn;
    public bool isRetrySelected;
}
