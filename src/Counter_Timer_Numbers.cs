/*
 * Inspector-filled asset holding sprite arrays for large digits, small digits and a countdown
 * sequence.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NumberStorage", menuName = "ScriptableObjects/Timer_Counter_Numbers", order = 1)]
public class Counter_Timer_Numbers : ScriptableObject
{
    [SerializeField]
    public Sprite[] Numbers_Big;

    [SerializeField]
    public Sprite[] Numbers_Small;

    [SerializeField]
    public Sprite[] oneTwoThreeGo;
}
