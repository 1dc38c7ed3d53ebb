/*
 * Stores this area's map_pos in the shared map position asset when a collider tagged Player
 * enters.
 */
using UnityEngine;

public class map_position_trigger : MonoBehaviour
{
    public int map_pos;
    public global_map_position global_map_pos;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag =="Player")
        {
            global_map_pos.global_map_pos = map_pos;
        }
    }
}
