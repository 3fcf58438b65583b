using UnityEngine;

/// <summary>
/// Plays the background music, Resources/Music/Music{index}, in a loop.
/// </summary>
public class MusicController : MonoBehaviour
{
    public static MusicController m_pIns;

    void Awake()
    {
        m_pIns = this;
    }

    public void PlayMusicByIndex(int _index)
    {
        AudioSource source = AudioManager.m_pIns.MusicSource;
        source.clip = Resources.Load<AudioClip>("Music/Music" + _index);
        source.loop = true;
        source.Play();
    }
}
