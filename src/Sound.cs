using UnityEngine;
using UnityEngine.Audio;
using System;

[System.Serializable]
//creaintg an object from the class sound which contains a name and its audio settings
public class Sound
{
    public string name;
    public AudioClip clip;

    /// <summary>
    /// These ranges only limit the Inspector sliders; values set from code are not clamped.
    /// </summary>
    [Range(0f, 1f)]
    public float volume;
    [Range(0.1f, 3f)]
    public float pitch;
    public bool loop;

    // hide me in the inspector
    [HideInInspector]
    public AudioSource source;
}
