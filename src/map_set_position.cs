using UnityEngine;

public class map_set_position : MonoBehaviour
{
    public Transform[] positions;
    public Transform character;
    public global_map_position global_Map_;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // global_map_pos must be a valid index into positions. The marker snaps there every frame.
        character.position = positions[global_Map_.global_map_pos].position;
    }
}
