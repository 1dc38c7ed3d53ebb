using UnityEngine;

/// <summary>
/// TimeManager's slow motion settings: the time scale it drops to and the unscaled seconds it
/// takes to ease back to 1.
/// </summary>
[CreateAssetMenu(fileName = "TimeManagerVariables", menuName = "ScriptableObjects/TimeManagerVariables")]
public class TimeManagerVariables : ScriptableObject
{
    public float slowFactor = 0.2f;
    public float slowLength = 1f;
}
