/*
 * Plays the game's music and sound effects. Clips come from Resources by path and are loaded once.
 * Music loops on its own source, and muting it keeps it running silently. Effects play as
 * one-shots at SfxVolume and are skipped while muted.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum PlayingOrder
    {
        RandomFromList,
    }

    private static SoundManager _instance;
    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = Game.InitSingleton<SoundManager>();

            return _instance;
        }
    }

    private readonly Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();
    private AudioSource _music;
    private AudioSource _sfx;

    public PlayingOrder PlaylistPlayingOrder { get; set; }
    public bool MuteSfx { get; set; }
    public float SfxVolume { get; set; }

    public bool MuteMusic
    {
        get { return _music.mute; }
        set { _music.mute = value; }
    }

    void Awake()
    {
        _music = gameObject.AddComponent<AudioSource>();
        _music.loop = true;
        _sfx = gameObject.AddComponent<AudioSource>();
        SfxVolume = 1f;
    }

    public AudioClip GetClip(string path)
    {
        AudioClip clip;

        if (!_clips.TryGetValue(path, out clip))
        {
            clip = Resources.Load<AudioClip>(path);
            _clips[path] = clip;
        }

        return clip;
    }

    public void PlayMusic(string path)
    {
        _music.clip = GetClip(path);
        _music.Play();
    }

    public void PlaySfx(string path)
    {
        PlaySfx(GetClip(path));
    }

    public void PlaySfx(AudioClip clip)
    {
        if (!MuteSfx)
            _sfx.PlayOneShot(clip, SfxVolume);
    }
}
