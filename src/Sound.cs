using UnityEngine;

[System.Serializable]
public class Sound
{
    // name that the scripts play this sound by.
    public string name;
    public AudioClip clip;
    // the AudioSource that AudioManager gives this sound in its Awake.
    [HideInInspector]
    public AudioSource source;
}
