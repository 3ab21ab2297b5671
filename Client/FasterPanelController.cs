/*
 * Drives a skill button's cooldown display from the skill status messages passed to
 * OnStatusChanged. A message supplies the full cooldown length and the remaining time in
 * milliseconds. These set WaitTimeOut and the end time _nextTimeOut, and SetButtonStatus then maps
 * the new status to the button's enabled state, mask fill and background color. Update shrinks the
 * mask while the status is CoolingDown. When a cooldown starts from Ready, a CheckCD call is
 * scheduled that asks HeroMessageHandler for fresh skill info and repeats every second until the
 * status is Ready again. Pointer down and up only toggle CDImage as press feedback.
 */
using Assets.Code.Control;
using MeltaLin.Protocol;
using UnityEngine;
using UnityEngine.UI;

public class FasterPanelController : SkillPanelBaseController
{
    public float WaitTimeOut;
    public Image Mask;
    public Image CDImage;
    public Button SkillButton;
    public Image Background;
    public Color ColorForCd;
    public Color ColorForReady;

     /// <summary>
     /// This is the Time.time value at which the current cooldown ends.
     /// </summary>
     float _nextTimeOut;

    //use method to get data by network. If needed, set it per scene.
    public HeroMessageHandler HeroMessageHandler;

    SkillInfoMsg.Status _status = SkillInfoMsg.Status.Ready;
    public SkillInfoMsg.Status InitialStatus = SkillInfoMsg.Status.Ready;

    public int SkillId = 1;
    /// <summary>
    /// Set while a CheckCD invoke from StartCheckCd is pending, so that repeated calls don't queue
    /// more than one.
    /// </summary>
    bool _checkCDInvoked = false;

    public override void Start()
    {
        base.Start();
        _nextTimeOut = 0.0f;
        Mask.fillAmount = 0.0f;
        SkillButton.enabled = true;
        _status = InitialStatus;

        EventTriggerListener.Get(SkillButton.gameObject).onDown = OnPointerDown;
        EventTriggerListener.Get(SkillButton.gameObject).onUp = OnPointerUp;

    }

    // Update is called once per frame
    void Update()
    {
        if (_status == SkillInfoMsg.Status.CoolingDown)
        {
            float timeLeft = _nextTimeOut - Time.time;
            if (timeLeft < 0.0f)
            {
                Mask.fillAmount = 0.0f;
            }
            else
            {
                // The remaining fraction of the cooldown. For example, 4 s left of a 10 s
                // WaitTimeOut gives a fill of 0.4.
                Mask.fillAmount = timeLeft / WaitTimeOut;
            }
        }
    }

    public void UseSkill()
    {
        // This starts only the local visual. _status is unchanged, so Update animates the mask
        // only once a CoolingDown status arrives.
        Mask.fillAmount = 1.0f;
        SkillButton.enabled = false;
        _nextTimeOut = Time.time + WaitTimeOut;
    }

    public bool CanSpell() {
        return _status == SkillInfoMsg.Status.Ready;
    }

    public void OnStatusChanged(SkillInfoMsg msg)
    {
        // A MaxValue of 0 keeps the previous WaitTimeOut, which avoids dividing by zero here and
        // in Update. For example, 8000 ms gives 8 s.
        if (msg.MaxValue != 0)
        {
            WaitTimeOut = (msg.MaxValue / 1000f);
        }

        Logger.LogFormat("skill id={0}, current state={1}, new={2}, maxcd={3}, localcd={4}, servercd={5}", SkillId, _status, msg.SkillStatus, WaitTimeOut, _nextTimeOut - Time.time, msg.Value);
        if (msg.SkillStatus == SkillInfoMsg.Status.CoolingDown)
        {

            // The remaining time is converted from ms to seconds. For example, Value 3500 gives
            // 3.5 s, and with an 8 s WaitTimeOut the fill is 0.4375.
            var sec = msg.Value / 1000f;
            _nextTimeOut = Time.time + sec;
            Mask.fillAmount = sec / WaitTimeOut;

            // _status still holds the old state here because it is overwritten below. The check is
            // therefore scheduled only on a Ready to CoolingDown change, and it fires 1 s after a
            // full cooldown would have ended.
            if (_status == SkillInfoMsg.Status.Ready)
            {
                Invoke("CheckCD", WaitTimeOut + 1.0f);
            }
        }
        _status = msg.SkillStatus;
        SetButtonStatus();
    }

    private void StartCheckCd()
    {
        if (_checkCDInvoked)
        {
            return;
        }
        _checkCDInvoked = true;
        Invoke("CheckCD", 1.0f);
    }

    private void CheckCD()
    {
        // The flag is cleared first so that StartCheckCd can schedule the next poll. Polling stops
        // once the status is Ready or when there is no handler.
        _checkCDInvoked = false;
        if (_status == SkillInfoMsg.Status.Ready)
        {
            Logger.LogFormat("skill already ready, id={0}", SkillId);
            return;
        }
        if (HeroMessageHandler == null)
        {
            Logger.LogWarning("HeroMessageHandler is null, please check");
            return;
        }
        HeroMessageHandler.SendGetSkillInfo(SkillId);
        StartCheckCd();
    }

    private void SetButtonStatus()
    {
        if (_status == SkillInfoMsg.Status.Ready)
        {
            Mask.fillAmount = 0.0f;
            SkillButton.enabled = true;
            Background.color = ColorForReady;
        }
        else if (_status == SkillInfoMsg.Status.CoolingDown)
        {
            // The mask is left as OnStatusChanged set it, so Update can keep shrinking it.
            SkillButton.enabled = false;
            Background.color = ColorForCd;
        }
        else if (_status == SkillInfoMsg.Status.JustCast)
        {
            Mask.fillAmount = 1.0f;
            SkillButton.enabled = false;
            Background.color = ColorForCd;
        }
    }

    public void OnPointerDown(GameObject obj) {
        CDImage.fillAmount = 1.0f;
    }

    public void OnPointerUp(GameObject obj) {
        CDImage.fillAmount = 0.0f;
    }
}
