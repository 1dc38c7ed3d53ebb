using UnityEngine;

/// <summary>
/// One AudioManager entry, found by name. AudioManager gives it its AudioSource in Start and varies
/// volume and pitch by the variances on each Play.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume = 1f;
    [Range(0f, 1f)]
    public float volumeVariance = 0.1f;

    [Range(0.1f, 3f)]
    public float pitch = 1f;
    [Range(0f, 1f)]
    public float pitchVariance = 0.1f;

    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
