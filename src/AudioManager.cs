using UnityEngine.Audio;
using UnityEngine;

public class AudioManager : MonoBehaviour{
    public static AudioManager instance;
    public AudioMixerGroup mixerGroup;
    public Sound[] sounds;

    // Start is called before the first frame update
    private void Start() {
        if (instance != null){
            Destroy(gameObject);
            return;
        }
        instance = this;

        foreach (Sound s in sounds){
            // Each Sound gets its own AudioSource, so Play and StopPlaying only work after this
            // Start has run.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;

            // Los jugadores pueden manejar el volumen en tres categorias: Music, Sound O Effect
            s.source.outputAudioMixerGroup = mixerGroup;
        }
    }

    /// <summary>
    /// Controla la reproduccion de efectos de este objeto.
    /// Esta funcion buscara por el nombre del audio.
    /// 
    /// En el inspector, el arreglo sounds pide cierta información sobre cada audio,
    /// siendo el primero su nombre. Este sera el que se usará aquí.
    /// </summary>
    /// <param name="sound"></param>
    public void Play(string sound){
       // Only the first Sound with a matching name is found, so a duplicate name is never played.
       Sound s = System.Array.Find(sounds, item => item.name == sound);

        if (s == null) {
                Debug.LogWarning("Sound: " + sound + " not found!");
                return;
        } 
            
        // crea la variacion de volumen y tono (pitch).
        s.source.volume = s.volume * (1f + (Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f)));
        s.source.pitch = s.pitch * (1f + (Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f)));

        // A sound already playing is not restarted, but its new volume and pitch take effect at
        // once.
        if(!s.source.isPlaying) {
            s.source.Play();
        }        
    }

    /// <summary>
    /// Controla la parada de los efectos de este objeto.
    /// Esta funcion buscara por el nombre del audio.
    /// 
    /// En el inspector, el arreglo sounds pide cierta información sobre cada audio,
    /// siendo el primero su nombre. Este sera el que se usará aquí.
    /// </summary>
    /// <param name="sound"></param>
    public void StopPlaying(string sound){
        Sound s = System.Array.Find(sounds, item => item.name == sound);

        if (s == null) {
                Debug.LogWarning("Sound: " + sound + " not found!");
                return;
        } 
            
        // crea la variacion de volumen y tono (pitch).
        s.source.volume = s.volume * (1f + (Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f)));
        s.source.pitch = s.pitch * (1f + (Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f)));

        // Stop works even if the sound was not playing.
        s.source.Stop();
    }
}
