/*
 * Plays a UI sound effect when this object's Button is clicked or its Toggle is switched on,
 * chosen by SoundUISource in Start. Page-turn sounds are played by calling the two public methods.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Core;

public class SoundTracker : MonoBehaviour {

    public SoundUISourceType SoundUISource;

    public string SoundName = "Button";

    public string PageOutName = "Paperturn";
    public string PageInName = "Papershifting";

    void Start () 
    {
        // PageAction has no case here, so nothing is wired for it; the Button and Toggle cases
        // need that component on this object.
        switch (SoundUISource)
        {
            case SoundUISourceType.Button:
                Button button = GetComponent<Button>();
                button.onClick.AddListener(()=>{
                    SoundManager.Instance.PlayEffect(SoundName);    
                });
                break;
            case SoundUISourceType.Toggle:
                Toggle toggle = GetComponent<Toggle>();
                toggle.onValueChanged.AddListener((arg0) =>{
                    // Only switching the toggle on plays the sound, not switching it off.
                    if (arg0)
                    {
                        SoundManager.Instance.PlayEffect(SoundName);    
                    }
                        
                });
                break;
        }
    }

    public void PlayPageOutSound()
    {
        SoundManager.Instance.PlayEffect(PageOutName);   
    }

    public void PlayPageInSound()
    {
        SoundManager.Instance.PlayEffect(PageInName);    
    }

    public enum SoundUISourceType
    {
        Button,
        Toggle,
        PageAction
    }
}
