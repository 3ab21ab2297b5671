/*
 * Drives a skill button through three states set by messages: forbidden with a cooldown fill,
 * ready with the fire animation, and active with a countdown. OnStatusChanged switches widgets and
 * icons for each state. Update drains the active countdown into CD.fillAmount, and CanSpell
 * reports readiness.
 */
using UnityEngine;
using Assets.Code.Settings;
using MeltaLin.Protocol;
using UnityEngine.UI;
using Spine.Unity;

public class BiggerPanelController : SkillPanelBaseController
{
    public float LastingTime = 1000;

    public float WaitTimeOut;

    public float MaxValue;

    public SkeletonGraphic FireAnimation;

    public Image Mask;

    public Image CD;

    public UnityEngine.UI.Button SkillButton;

    public Image Background;

    public Color ColorForCd;

    public Color ColorForReady;

    private SkillInfoMsg.Status _status = SkillInfoMsg.Status.Forbidding;

    private float _leftTime;

    /// <summary>
    /// Shared by all instances and loaded once, on the first Start.
    /// </summary>
    private static Sprite _icon3;

    public override void Start()
    {
        base.Start();
        _leftTime = 0;
        MaxValue = 100;
        CD.fillAmount = 0;
        Background.color = ColorForReady;
        SkillButton.enabled = true;
        FireAnimation.enabled = false;
        if (_icon3 == null)
        {
            _icon3 = Resources.Load<Image>("UI/Battle/skillicon3").sprite;
        }
    }

    void OnDestroy()
    {
        if (Foreground != null)
        {
            Foreground.sprite = null;
        }
    }

    void Update()
    {
        // While active, the fill runs from 1 down to 0 over LastingTime seconds.
        if (_status == SkillInfoMsg.Status.Activing)
        {
            _leftTime-= Time.deltaTime;
            if (_leftTime < 0)
            {
                _leftTime = 0;
            }
            CD.fillAmount = _leftTime / LastingTime;
        }
    }

    public void UseSkill()
    {
		SkillButton.enabled = false;
		_leftTime = LastingTime;
        FireAnimation.enabled = false;
    }

	public bool CanSpell ()
	{
		return _status == SkillInfoMsg.Status.Ready;
	}


    public void OnStatusChanged(SkillInfoMsg msg)
	{
		// Message values are divided by 1000 here; a zero MaxValue keeps the previous one, which
		// is 100 after Start. Example: MaxValue 20000 and Value 5000 give a fill of 5 / 20 = 0.25.
		if (msg.MaxValue != 0) {
			MaxValue = msg.MaxValue / 1000f;
		}
        
		if (msg.SkillStatus == SkillInfoMsg.Status.Forbidding) {
			var value = msg.Value / 1000f;
            CD.fillAmount = value / MaxValue;
			Background.color = ColorForCd;
			SkillButton.enabled = false;
			FireAnimation.enabled = false;
            var skinchanged = !object.ReferenceEquals(Foreground.sprite, _forbidIcon);
            if (skinchanged)
            {
                Foreground.sprite = _forbidIcon;
            }
        } else if (msg.SkillStatus == SkillInfoMsg.Status.Ready) {
            FireAnimation.enabled = true;
			CD.fillAmount = 1f;
			SkillButton.enabled = true;
            Foreground.sprite = _icon3;
		} else if (_status != SkillInfoMsg.Status.Activing && msg.SkillStatus == SkillInfoMsg.Status.Activing) {
			LastingTime = msg.LastingTime / 1000f;
            _leftTime = LastingTime;
			CD.fillAmount = 1f;
			SkillButton.enabled = false;
            Background.color = ColorForReady;
			FireAnimation.enabled = false;
            Foreground.sprite = _forbidIcon;
            
        }
		_status = msg.SkillStatus;
    }
}
