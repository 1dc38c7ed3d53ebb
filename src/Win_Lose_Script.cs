using UnityEngine;

/// <summary>
/// Result banner sprites: index 0 is the win image and index 1 the lose image.
/// </summary>
[CreateAssetMenu(fileName = "WinLoseStorage", menuName = "ScriptableObjects/Win_Lose_Script", order = 1)]
public class Win_Lose_Script : ScriptableObject
{
    [SerializeField]
    public Sprite[] winLoseImages;
}
