/*
 * Serializable pair tying an AudioSource to the SoundName id that SoundManager looks it up by.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundClass{
    public AudioSource soundClip;
    public SoundName id;
	
}
