using UnityEngine;

public class audio_play : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void play_audio()
    {
        // Needs an AudioSource on this object; each call restarts its clip.
        GetComponent<AudioSource>().Play();
    }
}
