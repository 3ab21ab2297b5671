/*
 * Turns the UI audio listener off while battle listeners are subscribed, through custom event
 * accessors that toggle UIAudioListener on every add and remove.
 */
using UnityEngine;

public class MyAudioManager : MonoBehaviour {

    /// <summary>
    /// 切入游戏场景时的回调
    /// </summary>
    public delegate void AudioListenerChangeEvent();

    public static MyAudioManager Instance;
    public AudioListener UIAudioListener;
    private AudioListenerChangeEvent _listenerEvent;
    /// <summary>
    /// Every add disables and every remove re-enables the listener, regardless of how many
    /// subscribers remain.
    /// </summary>
    public event AudioListenerChangeEvent BattleAudioListenerChanged
    {
        add
        {
            _listenerEvent += value;
            UIAudioListener.enabled = false;
        }

        remove
        {
            _listenerEvent -= value;
            UIAudioListener.enabled = true;
        }
    }

    // Use this for initialization
    void Start () {
        // The first instance to reach Start becomes Instance.
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
