/*
 * Plays background music and sound effects. Start subscribes to GlobalEvent, and battle events
 * switch tracks: BattleStart plays clip 1, BattleEnd and BattleRoomQuit play clip 0, and
 * BattleRoomEnter only fades out. Effects are loaded from Resources on demand and cached in
 * SoundMap, which those events clear. The static fade coroutines scale by MaxBGMVolume, captured
 * from the music source's volume in Start.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Settings;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public List<AudioClip> BGMList = new List<AudioClip>();

    public AudioSource BGMAudioSource;

    public AudioSource EffectSource;

    /// <summary>
    /// Keyed by full resource path; a null entry marks a failed load that PlayEffect retries on the
    /// next call.
    /// </summary>
    public Dictionary<string, AudioClip> SoundMap = new Dictionary<string, AudioClip>();

    public static SoundManager Instance { get; private set; }
    /// <summary>
    /// Static so the static fade coroutines can read it; Start overwrites it with the music
    /// source's configured volume.
    /// </summary>
    public static float MaxBGMVolume = 1.0f;
    /// <summary>
    /// Holds the last fade-out started by StopBGM, so ChangeBGM can stop it.
    /// </summary>
    private IEnumerator _fadeOutSound;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Logger.LogWarning("Can't load 2 sound manager!");
        }
    }

    // Use this for initialization
    void Start()
    {
        GlobalEvent.Instance.OnEvent += OnGameEvent;
        BGMAudioSource.mute = PlayerSettings.Instance.SoundMute;
        EffectSource.mute = PlayerSettings.Instance.EffectMute;
        MaxBGMVolume = BGMAudioSource.volume;
    }

    public void PlayEffect(string clipName = "Button")
    {
        if (EffectSource != null)
        {
            string path = GameSettings.ResourceSoundPath + clipName;
            AudioClip clip = null;
            if (!SoundMap.TryGetValue(path, out clip) || clip == null)
            {
                clip = Resources.Load<AudioClip>(path);
                SoundMap[path] = clip;
            }
            if(clip != null)
            {
                EffectSource.PlayOneShot(clip);
            }           
        }
    }

    /// <summary>
    /// Lowers the volume by MaxBGMVolume * deltaTime / FadeTime each frame, which takes it from
    /// full to zero in about FadeTime seconds: MaxBGMVolume 0.8 with FadeTime 1 at 60 fps removes
    /// about 0.013 per frame. The source is stopped once the volume reaches zero.
    /// </summary>
    public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
    {
        float startVolume = MaxBGMVolume;
        while (audioSource.volume > 0)
        {
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
            yield return null;
        }
        audioSource.Stop();
    }

    public static IEnumerator FadeIn(AudioSource audioSource, AudioClip targetClip, float FadeTime)
    {
        float startVolume = MaxBGMVolume;
        audioSource.clip = targetClip;
        audioSource.Play();
        // Restarts the source with the new clip at volume 0. The assignment after the loop snaps
        // the volume to the exact target, since the last step can overshoot it.
        audioSource.volume = 0;
        while (audioSource.volume < startVolume)
        {
            audioSource.volume += startVolume * Time.deltaTime / FadeTime;
            yield return null;
        }
        audioSource.volume = startVolume;
    }

    public void ChangeBGM(int index)
    {
        // The index is clamped to the list: with two clips, index 5 plays clip 1 and -1 plays clip
        // 0.
        index = Mathf.Clamp(index, 0, BGMList.Count - 1);
        IEnumerator fadeIn = FadeIn(BGMAudioSource, BGMList[index], 1f);
        // The events call StopBGM and ChangeBGM back to back, so this cancels the fade-out just
        // started before the fade-in raises the volume from zero.
        StopCoroutine(_fadeOutSound);
        StartCoroutine(fadeIn);
    }

    public void StopBGM()
    {
        _fadeOutSound = FadeOut(BGMAudioSource, 1);
        StartCoroutine(_fadeOutSound);
    }

    private void OnGameEvent(string eventId, object sender, GlobalEventArgs args)
    {
        Logger.Log("GameEvent:" + eventId);
        switch (eventId)
        {
            case "BattleRoomQuit":
                SoundMap.Clear();
                StopBGM();
                ChangeBGM(0);
                break;
            case "BattleRoomEnter":
                StopBGM();
                break;
            case "BattleStart":
                SoundMap.Clear();
                StopBGM();
                ChangeBGM(1);
                break;
            case "BattleEnd":
                SoundMap.Clear();
                StopBGM();
                ChangeBGM(0);
                break;
            default:
                break;
        }
    }

    public void PlayEffect(AudioClip clip)
    {
        if (clip != null)
        {
            EffectSource.PlayOneShot(clip);
        }
    }
}
