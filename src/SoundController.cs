using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name (Resources/Sound/{name}) at AudioManager's sound volume; looping
/// sounds go on until stopped by FadeSoundByType.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour
{
    public static SoundController m_pIns;

    private readonly List<AudioSource> loopSources = new List<AudioSource>();

    void Awake()
    {
        m_pIns = this;
    }

    public void PlaySoundByName(string _name, bool _loop = false)
    {
        if (AudioManager.m_pIns.SoundVolume <= 0f || AudioManager.m_pIns.Paused)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>("Sound/" + _name);
        if (!_loop)
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
            return;
        }
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = true;
        source.volume = AudioManager.m_pIns.SoundVolume;
        source.Play();
        loopSources.Add(source);
    }

    /// <summary>
    /// Stops the looping sounds whose names start with _type ("" stops them all).
    /// </summary>
    public void StopLoopSounds(string _type)
    {
        foreach (AudioSource source in loopSources.ToArray())
        {
            if (source.clip.name.StartsWith(_type))
            {
                source.Stop();
                loopSources.Remove(source);
                Destroy(source);
            }
        }
    }
}
