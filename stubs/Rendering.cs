// Stand-in for the Unity engine's rendering, UI and audio: nothing is drawn or heard. The host sets
// Renderer.isVisible and bounds; Sprite, AudioClip and AudioMixerGroup are blank placeholders with a
// name; AudioSource.Play sets isPlaying until Stop.
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class Renderer : Behaviour
    {
        public bool isVisible;
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets the flag: unlike Unity, where a clip without loop stops by itself at its end,
        /// isPlaying stays true here until Stop is called.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        private void Awake() => current = this;
    }
}
