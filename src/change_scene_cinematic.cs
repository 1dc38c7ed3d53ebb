/*
 * Public entry points for scene events that write camera and character state into shared assets
 * and load scenes by name. A position set with set_character before change_scene is read by
 * Move_TopDown.Awake in the loaded scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class change_scene_cinematic : MonoBehaviour
{

    [SerializeField]
    public CameraInfo cameraInfo;

    [SerializeField]
    public CharacterStatus characterStatus;

    public int camera_no;
    public Vector3 camera_pos;

    public Vector3 character_pos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void set_camera()
    {
        cameraInfo.cameraPosition = camera_pos;
    }

    public void set_character()
    {
        characterStatus.characterPosition = character_pos;
    }

    /// <summary>
    /// The default of true lets a no-argument call hand control back.
    /// </summary>
    public void set_playable(bool value = true)
    {
        characterStatus.isCharacterMovable = value;
    }

    public void change_scene(string scene_name)
    {
        SceneManager.LoadScene(scene_name);
    }
}
