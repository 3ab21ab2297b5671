/*
 * Binds the settings window's controls to PlayerSettings. The sound, effect and joystick toggles
 * show the inverse of the stored mute and static flags and apply changes at once, including muting
 * the live audio sources. The two language toggles switch LanguageManager between "en" and
 * "zh-CN". Nothing is written to storage until Ok saves and closes the window.
 */
using Assets.Code.Settings;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class SettingWindowController : MonoBehaviour
{
    public Toggle SoundToggle;
    public Toggle EffectToggle;
    public Toggle EnToggle;
    public Toggle CnToggle;
    public Button OkButton;
    public Toggle JoystickToggle;

    void Start()
    {
        SoundToggle.isOn = !PlayerSettings.Instance.SoundMute;
        SoundToggle.onValueChanged.AddListener(SoundChange);
        EffectToggle.isOn = !PlayerSettings.Instance.EffectMute;
        EffectToggle.onValueChanged.AddListener(EffectChange);
        // A checked joystick toggle means StaticJoystick is false.
        JoystickToggle.isOn = !PlayerSettings.Instance.StaticJoystick;
        JoystickToggle.onValueChanged.AddListener(JoystickChange);

        OkButton.onClick.AddListener(Ok);

        // Listeners are attached before the initial language toggle is set, so that assignment
        // runs its handler once. Any stored code other than "en" therefore becomes "zh-CN".
        EnToggle.onValueChanged.AddListener(EnChange);
        CnToggle.onValueChanged.AddListener(CnChange);
        
        if (PlayerSettings.Instance.LanguageCode == "en")
            EnToggle.isOn = true;
        else
            CnToggle.isOn = true;
    }

    void SoundChange(bool ischange)
    {
        PlayerSettings.Instance.SoundMute = !ischange;
        // Both the stored flag and the running music source change, so the effect is heard before
        // saving.
        SoundManager.Instance.BGMAudioSource.mute = !ischange;
    }
    void EffectChange(bool ischange)
    {
        PlayerSettings.Instance.EffectMute = !ischange;
        SoundManager.Instance.EffectSource.mute = !ischange;
    }
    void NotifyChange(bool ischange)
    {
        PlayerSettings.Instance.NotifyOpened = ischange;
    }

    void JoystickChange(bool ischange)
    {
        PlayerSettings.Instance.StaticJoystick = !ischange;
    }

    void EnChange(bool ischange)
    {
        // The bool is ignored, so the language is set whenever this toggle changes, whether it
        // turns on or off.
        PlayerSettings.Instance.LanguageCode = "en";
        LanguageManager.Instance.ChangeLanguage(PlayerSettings.Instance.LanguageCode);
    }
    void CnChange(bool ischange)
    {
        PlayerSettings.Instance.LanguageCode = "zh-CN";
        LanguageManager.Instance.ChangeLanguage(PlayerSettings.Instance.LanguageCode);
    }
    

    public void Ok()
    {
        // Settings reach storage only here; closing the window another way keeps the changes only
        // in memory.
        PlayerSettings.Instance.SaveSettings();
        WindowManager.Instance.CloseWindow("SettingsWindow");
    }
    
    private void OnWindowAnimationEnd()
    {
    }

    private void OnWindowBeginAnimationEnd()
    {
    }


  
}
