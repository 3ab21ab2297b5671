/*
 * Shows a rune skill button with the first item's icon while the player holds rune items, and
 * hides it otherwise. Showing it flies a particle from the panel centre to the panel's position
 * over 1.2 seconds. StartCircle then records that spot, and Update orbits the particle around it.
 * CanSpell needs the ready state and a non-empty list, and the button's CD image fills while
 * pressed.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Code.Models;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using MeltaLin.Protocol;
using Logos.Utility;
using UnityEngine;
using Assets.Code.Control;

public class RuneSkillPanelController : SkillPanelBaseController
{
    #region Editor Variable

    public UIParticleSystem ParticleSystemObject;
    public GameObject ParticleObject;
    public UnityEngine.UI.Button SkillButton;
    public UnityEngine.UI.Image CDImage;

    #endregion
    private Sprite _iconForbid;
    private SkillInfoMsg.Status _status;
    private List<int> _list = new List<int>();
    public List<int> RuneList
    {
        get { return _list; }
    }
    public override void Start()
    {
        base.Start();
        _status = SkillInfoMsg.Status.Forbidding;
        EventTriggerListener.Get(SkillButton.gameObject).onDown = OnPointerDown;
        EventTriggerListener.Get(SkillButton.gameObject).onUp = OnPointerUp;
        // The panel stays hidden until a rune update shows it.
        gameObject.SetActive(false);
    }

    public void OnRuneSkillUpdate(List<int> list)
    {
        string name = string.Empty;
        // Keeps the passed list itself; only its first item decides the icon.
        _list = list;
        if (_list.Count > 0)
        {
            ItemInfoTemplate template = null;
            TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(_list[0], out template);
            if (template != null)
            {
                name = template.Icon;
            }
            else
            {
                // An unknown item leaves the name empty, so the panel hides as if no rune were
                // held.
                Logger.Log("skill itemid: " + _list[0] + " not found");
            }
        }
        UpdateRuneSkill(name);
    }

	private void UpdateRuneSkill(string name)
	{
        Sprite icon = null;
        if (name == string.Empty)
        {
            icon = _iconForbid;
            _status = SkillInfoMsg.Status.Forbidding;
            Show(false);
        }
        else
        {
            Show(true);
            Logger.Log("Update rune" + name);
            icon = Resources.Load<UnityEngine.UI.Image>("UI/Icon/" + name + "_small").sprite;
            _status = SkillInfoMsg.Status.Ready;
        }
        Foreground.sprite = icon;

    }

    void Update()
    {
        if (_startCircle)
        {
            // Advances 10 degrees per frame, one turn every 36 frames, on a circle of radius 45;
            // at 90 degrees the offset is (-45, 0, 0).
            _angle += 10;
            _angle %= 360;
            Vector3 rel = Quaternion.AngleAxis(_angle, Vector3.forward)*Vector2.up*45;
            var abTarget = targetPos + rel;
            ParticleObject.transform.localPosition = abTarget;
        }
    }

    bool _startCircle = false;
    IEnumerator _startCircleTask;
    float _angle;
    Vector3 targetPos = Vector3.zero;
    void Show(bool needShow)
    {
        gameObject.SetActive(needShow);
        ParticleObject.SetActive(needShow);
        if (needShow)
        {
            ParticleObject.transform.localPosition = Vector2.zero;
            Debug.Log("Show position "+ transform.position);
            iTween.MoveTo(ParticleObject, transform.position, 1.2f);
            _startCircleTask = StartCircle();
            StartCoroutine(_startCircleTask);
        }else
        {
            Debug.Log("Hide position");
            iTween.Stop(ParticleObject);
            ParticleObject.transform.localPosition = Vector2.zero;
            _startCircle = false;
            StopCoroutine(_startCircleTask);
        }
    }

    IEnumerator StartCircle()
    {
        // Waits as long as the iTween move so circling starts where the move ends.
        yield return new WaitForSeconds(1.2f);
        // Only the first finished move sets the centre; later shows reuse it.
        if (targetPos == Vector3.zero)
        {
            targetPos = ParticleObject.transform.localPosition;
        }
        _startCircle = true;
    }

	public bool CanSpell ()
	{
        return _status == SkillInfoMsg.Status.Ready && _list != null && _list.Count > 0;
	}

    public void OnPointerDown(GameObject obj)
    {
        // Fills CDImage while the button is held and clears it on release.
        CDImage.fillAmount = 1;
    }
    public void OnPointerUp(GameObject obj)
    {
        CDImage.fillAmount = 0;
    }

}
