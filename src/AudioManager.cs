/*
 * Gives each configured Sound its own AudioSource at startup, then plays sounds looked up by name.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
	public Sound[] sounds;
	// Use this for initialization
	void Awake()
	{
		foreach (Sound s in sounds)
		{
			s.source = gameObject.AddComponent<AudioSource>();
			s.source.clip = s.clip;

			s.source.volume = s.volume;
			s.source.pitch = s.pitch;
			s.source.loop = s.loop;
		}
	}

	public void Play(string name)
	{
		// Array.Find returns the first sound with a matching name, or null, and on null nothing
		// plays.
		Sound s = Array.Find(sounds, sound => sound.name == name);

		if (s == null)
		{
			return;
		}
		else {
			s.source.Play();
		}
	}
}
