using UnityEngine;

/// <summary>
/// Plays the heroes' voices: a hero's prefix (HeroBase.SoundPrefix) and the line's name.
/// </summary>
public class SoundPlayerController : MonoBehaviour
{
    public static SoundPlayerController m_pIns;

    void Awake()
    {
        m_pIns = this;
    }

    public void PlaySoundByName(string _prefix, string _name)
    {
        SoundController.m_pIns.PlaySoundByName(_prefix + _name);
    }

    /// <summary>
    /// Stops the looping background sounds of a kind; "" stops them all.
    /// </summary>
    public void FadeSoundByType(string _type)
    {
        SoundController.m_pIns.StopLoopSounds(_type);
    }
}
