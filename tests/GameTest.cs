using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty world, empty PlayerPrefs and the game's static state at its start
/// values, with the build order the game assumes.
/// </summary>
public abstract class GameTest
{
    public static readonly string[] BuildOrder =
    {
        "splash", "MainMenu", "CharacterSelection", "SceneSelection", "FirstAid", "CheckUp", "AnginaPain",
        "scene_vein", "heart_aorta_asf", "HeartRepair", "HeartReplace", "CMain Scene",
    };

    protected readonly List<string> trace = new List<string>();

    protected GameTest()
    {
        UnityHost.Reset();
        UnityHost.BuildOrder = BuildOrder;
        UnityHost.SceneBuilder = null;
        UnityHost.Trace = trace.Add;
        foreach (Type t in new[] { typeof(ProjectManager), typeof(AppController), typeof(DProjectManager), typeof(InitializeVungle) })
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        ProjectManager.characterIndex = 1;
        DProjectManager.requiredScore = 500;
        OnePF.OpenIAB.SetPaidForTest(false);
    }

    /// <summary>An object, built as a scene builds it, with components of the given types.</summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type t in components)
        {
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
        }
        return go;
    }

    protected static GameObject Make(string name, Vector3 position, Transform parent, params Type[] components)
    {
        GameObject go = Make(name, components);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    protected static Camera MainCamera()
    {
        GameObject cam = Make("Main Camera", typeof(Camera));
        cam.transform.position = new Vector3(0, 0, -10);
        return cam.GetComponent<Camera>();
    }

    /// <summary>A SoundManager with one AudioSource child per SoundName, each named after it.</summary>
    protected static SoundManager Sounds()
    {
        GameObject go = Make("SoundManager");
        List<SoundClass> list = new List<SoundClass>();
        foreach (SoundName n in Enum.GetValues(typeof(SoundName)))
        {
            list.Add(new SoundClass { id = n, soundClip = Make(n.ToString(), Vector3.zero, go.transform, typeof(AudioSource)).GetComponent<AudioSource>() });
        }
        SoundManager manager = go.AddComponent<SoundManager>();
        UnityHost.Set(manager, "Sounds", list);
        return manager;
    }

    /// <summary>A particles_script with one ParticleSystem child per Particle_name.</summary>
    protected static particles_script Particles()
    {
        GameObject go = Make("Particles");
        List<ParticleSystem> list = new List<ParticleSystem>();
        foreach (Particle_name n in Enum.GetValues(typeof(Particle_name)))
        {
            list.Add(Make(n.ToString(), Vector3.zero, go.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        }
        particles_script p = go.AddComponent<particles_script>();
        p.particles = list.ToArray();
        return p;
    }

    protected static bool Playing(SoundName n)
    {
        return ProjectManager.MFX.GetSound(n).isPlaying;
    }

    /// <summary>Press and release the mouse at a world point, a frame each.</summary>
    protected static void Click(Vector2 world)
    {
        UnityHost.Mouse(world, true);
        UnityHost.Frame();
        UnityHost.Mouse(world, false);
        UnityHost.Frame();
    }
}
