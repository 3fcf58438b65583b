using UnityEngine;

/// <summary>
/// The volumes of music and sounds, and the pause of all audio.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager m_pIns;

    /// <summary>
    /// Plays the music (MusicController sets its clip).
    /// </summary>
    public AudioSource MusicSource;

    public float SoundVolume { get; private set; }
    public bool Paused { get; private set; }

    void Awake()
    {
        m_pIns = this;
        SoundVolume = 1f;
    }

    public void UpdateMusicVolume(float _volume)
    {
        MusicSource.volume = _volume;
    }

    public void UpdateSoundVolume(float _volume)
    {
        SoundVolume = _volume;
    }

    public void SetPause(bool _pause)
    {
        Paused = _pause;
        if (_pause)
        {
            MusicSource.Pause();
        }
        else if (MusicSource.clip != null && !MusicSource.isPlaying)
        {
            MusicSource.Play();
        }
    }
}
