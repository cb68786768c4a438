using System.Collections.Generic;
using UnityEngine;
using GameCore;

/// <summary>
/// Sources the sounds play on: the background music has its own, each type of sound one more.
/// </summary>
public enum EAudioType
{
    BG,
    UI,
    Guide,
    Effect,
}

/// <summary>
/// Clips; MusicCfg gives each one's path under its name.
/// </summary>
public enum EAudioClipID
{
    Bg,
    BtnClick,
    Pop,
    ARBg,
}

/// <summary>
/// Plays the background music and the sounds on AudioSources of its own object, which Instance
/// keeps across scenes. Clips come from the paths in MusicCfg through ResHelper.
/// </summary>
public class AudioController : SingletonMono<AudioController>
{
    AudioSource bgmSource;
    Dictionary<EAudioType, AudioSource> soundSources = new Dictionary<EAudioType, AudioSource>();

    /// <summary>
    /// Loops the clip on the background music source.
    /// </summary>
    public void BGMPlay(EAudioClipID id, float volume)
    {
        if (bgmSource == null)
        {
            bgmSource = gameObject.AddComponent<AudioSource>();
        }
        Play(bgmSource, id, volume, true);
    }

    public void BGMStop()
    {
        if (bgmSource != null)
        {
            bgmSource.Stop();
        }
    }

    /// <summary>
    /// Plays the clip once on the source of type, replacing what that source played.
    /// </summary>
    public void SoundPlay(EAudioType type, EAudioClipID id, float volume = 1)
    {
        AudioSource source;
        if (!soundSources.TryGetValue(type, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            soundSources.Add(type, source);
        }
        Play(source, id, volume, false);
    }

    /// <summary>
    /// Stops every sound; the background music goes on.
    /// </summary>
    public void SoundAllStop()
    {
        foreach (AudioSource source in soundSources.Values)
        {
            source.Stop();
        }
    }

    void Play(AudioSource source, EAudioClipID id, float volume, bool loop)
    {
        MusicCfg cfg;
        source.clip = GameModel<MainUIModel>.Instance.GetConfig(out cfg, id) ? ResHelper.LoadPrefab<AudioClip>(cfg.path, true, false) : null;
        source.loop = loop;
        source.volume = volume;
        source.Play();
    }
}
