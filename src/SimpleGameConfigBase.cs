/*
 * Each setting is saved as an int, 1 for on and 0 for off, under its own key. A setter saves the
 * value first and then calls the matching callback.
 */
using System;

/// <summary>
/// The player's settings (music, sound, tutorial), saved; each change is told to its On...Change.
/// </summary>
public class SimpleGameConfigBase
{
    /// <summary>
    /// The empty handlers let the setters call them without a null check.
    /// </summary>
    public Action<bool> OnMusicStateChange = (bool _state) => { };
    public Action<bool> OnSoundStateChange = (bool _state) => { };
    public Action<bool> OnTutorialStateChange = (bool _state) => { };

    public bool MusicState { get { return get("MusicState"); } }
    public bool SoundState { get { return get("SoundState"); } }
    public bool TutorialState { get { return get("TutorialState"); } }

    public void SetMusicState(bool _state)
    {
        set("MusicState", _state);
        OnMusicStateChange(_state);
    }

    public void SetSoundState(bool _state)
    {
        set("SoundState", _state);
        OnSoundStateChange(_state);
    }

    public void SetTutorialState(bool _state)
    {
        set("TutorialState", _state);
        OnTutorialStateChange(_state);
    }

    private static bool get(string _key)
    {
        // A setting never saved reads as 1, so every setting starts on.
        return LocalInfoLogic.m_pIns.GetInt(_key, 1) == 1;
    }

    private static void set(string _key, bool _state)
    {
        LocalInfoLogic.m_pIns.SetInt(_key, _state ? 1 : 0);
    }
}
