/*
 * Asset holding the index of the map area the player last entered; map_position_trigger writes it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "global_map_position", menuName = "ScriptableObjects/global_map_position")]
public class global_map_position : ScriptableObject
{
    public int global_map_pos;
}
