/*
 * Holds the project's sounds as a list of id and AudioSource pairs edited in the inspector. It
 * registers itself as ProjectManager.MFX and survives scene loads. Every Play, Stop and GetSound
 * overload finds entries by id with List.Find, which returns the first match, so an entry with a
 * duplicate id after the first is never reached by id. Delay and loop options map directly onto
 * the AudioSource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    [SerializeField]
    private List<SoundClass> Sounds;
   

	// Use this for initialization
	void Awake () {
        ProjectManager.MFX = this;
        // Keeping this object across scene loads keeps ProjectManager.MFX pointing at a live
        // instance in later scenes.
        DontDestroyOnLoad(gameObject);
	}
	

    #region Play Methods
    /// <summary>
    /// When isLoop is false the source's loop setting is left as it was; only the array overload
    /// with an optional isLoop assigns loop both ways.
    /// </summary>
    public void Play(SoundName n,float delayTime,bool isLoop)
    {
        SoundClass S = Sounds.Find(s => s.id == n);
        S.soundClip.PlayDelayed(delayTime);
        if (isLoop)
        {
            S.soundClip.loop = true;
        }
    }
    public void Play(SoundName n)
    {
        SoundClass S = Sounds.Find(s => s.id == n);
        S.soundClip.Play();
    }
    public void Play(SoundName n,float delayTime)
    {
        SoundClass S = Sounds.Find(s => s.id == n);
        S.soundClip.PlayDelayed(delayTime);
    }
    public void Play(SoundName n,bool isLoop)
    {
        SoundClass S = Sounds.Find(s => s.id == n);
        if (S.soundClip != null)
        {
            S.soundClip.Play();
        }
        if (isLoop)
        {
            S.soundClip.loop  = true ;
        }
    }

    public void Play(SoundName[] soundNames, bool isLoop, float delayTime)
    {
        foreach (SoundName n in soundNames)
        {
            SoundClass S = Sounds.Find(s => s.id == n);
            S.soundClip.PlayDelayed(delayTime);
            if (isLoop)
            {
                S.soundClip.loop = true;
            }
        }
    }
    public void Play(SoundName[] soundNames,float delayTime)
    {
        foreach (SoundName n in soundNames)
        {
            SoundClass S = Sounds.Find(s => s.id == n);
            S.soundClip.PlayDelayed(delayTime);
        }
    }
    /// <summary>
    /// This overload sets loop on every call, so passing false also turns looping off for sources
    /// that were looping.
    /// </summary>
    public void Play(SoundName[] soundNames,bool isLoop=false)
    {
        foreach (SoundName n in soundNames)
        {
            SoundClass S = Sounds.Find(s => s.id == n);
            S.soundClip.Play();
            S.soundClip.loop = isLoop;
        }
    }
    public void Play(SoundName[] soundNames)
    {
        foreach (SoundName n in soundNames)
        {
            SoundClass S = Sounds.Find(s => s.id == n);
            S.soundClip.Play();
        }
    }
    /// <summary>
    /// The clip restarts only when it is not already playing, so calling this each frame keeps one
    /// playback running instead of restarting it every frame.
    /// </summary>
    public void PlayInUpdate(SoundName n)
    {
        SoundClass S = Sounds.Find(s => s.id == n);
        if (!S.soundClip.isPlaying)
        {
            S.soundClip.Play();
        }
    }
    #endregion

    #region Stop Methods
    public void Stop(SoundName n)
    {
        SoundClass S = Sounds.Find(s => s.id == n);
        S.soundClip.Stop();
    }
    public void Stop(SoundName[] n)
    {
        foreach (SoundName name in n)
        {
            Sounds.Find(s => s.id == name).soundClip.Stop();
        }
    }
    public void StopExcept(SoundName n)
    {
        // FindAll gathers every entry whose id differs from n, so all sounds stop except those
        // with id n.
        List<SoundClass> exceptClass = Sounds.FindAll(s => s.id != n) ;
        foreach (SoundClass s in exceptClass)
        {
            if (s.id == n)
                continue;
            s.soundClip.Stop();
        }
    }
    public void StopExcept(SoundName[] soundNames)
    {
        // Entries are compared by reference, so only the first entry found for each listed id
        // keeps playing. Any other entry is stopped, including a later duplicate of a listed id.
        List<SoundClass> AllclassesToAvoidStopping = new List<SoundClass>();
        foreach (SoundName n in soundNames)
        {
            SoundClass s = Sounds.Find(e => e.id == n);
            AllclassesToAvoidStopping.Add(s);
        }
        foreach (SoundClass s in Sounds)
        {
            if (AllclassesToAvoidStopping.Contains(s))
                continue;
            s.soundClip.Stop();

        }
    }
    public void StopAll()
    {
        foreach (SoundClass sound in Sounds)
        {
            sound.soundClip.Stop();
        }
    }
    #endregion

    #region MISC
    /// <summary>
    /// Returns the AudioSource itself so that callers can query or change it directly.
    /// </summary>
    public AudioSource GetSound(SoundName n)
    {
        SoundClass S = Sounds.Find(s => s.id == n);
        return S.soundClip;
    }
    #endregion
}
