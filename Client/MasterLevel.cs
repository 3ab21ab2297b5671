/*
 * Shows the master level, an experience text and a bar whose fill and width follow experience.
 * Changes are queued as target fractions. Update takes at most one every 0.2 s and spreads the
 * move toward it over that window. A near-zero target empties the bar at once. Start shows current
 * values directly and subscribes to experience and upgrade events. When NeedButton is set, the
 * button opens the level window.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Settings;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MasterLevel : MonoBehaviour {
	public Text  LevelStr;
	public Text  ExpStr;
	public Image ExpFg;
	public bool  NeedButton;

	private float _originWidth;
	private float _timeout;
	private float delta;
	private float _localLevel;
	private float _localCurExp;
	private float _localMaxExp;

	Queue<float> _taskQueue = new Queue<float>();

	private void Start() {
		// Width at a full bar. The bar's width is always set to this times fillAmount.
		_originWidth = ExpFg.rectTransform.sizeDelta.x;
		var b        = GetComponent<Button>();
		if (NeedButton) {
			b.onClick.AddListener(() => {
				WindowManager.Instance.OpenWindow("MasterLevelWindow", null, null, null, LoadSceneMode.Additive);
			});
		}
		else if(b != null) {
			b.interactable = false;
		}
		LevelStr.text = MasterLevelInfo.Instance.Level.ToString();
		OnExpUpdate(MasterLevelInfo.Instance.Exp, MasterLevelInfo.Instance.CurrentTemplate.UpgradeExp, true);
		CollectionAnimationManager.Instance.OnLevelUpgraded += OnUpgrade;
		CollectionAnimationManager.Instance.OnExpAdded  += OnExpAdded;
	}
	private void OnDestroy() {
		CollectionAnimationManager.Instance.OnLevelUpgraded  -= OnUpgrade;
		CollectionAnimationManager.Instance.OnExpAdded -= OnExpAdded;
	}

	void Update() {
		_timeout += Time.deltaTime;
		var contentSizeDelta = ExpFg.rectTransform.sizeDelta;
		if (ExpFg != null && _taskQueue.Count > 0 && _timeout > 0.2f) {
			_timeout = 0;
			float progress = _taskQueue.Dequeue();
			// upgrade
			if (Math.Abs(progress) < 0.01f) {
				contentSizeDelta.x = 0;
				ExpFg.fillAmount =  0;
				ExpFg.rectTransform.sizeDelta = contentSizeDelta;
				_timeout          = 0.2f;
			}
			else {
				// The difference is spread over 0.2 s. For example, moving from 0.2 to 0.6 adds
				// 0.4 × deltaTime / 0.2 each frame.
				delta = progress - ExpFg.fillAmount;
			}
		}
		if (_timeout < 0.2f) {
			ExpFg.fillAmount           += delta * Time.deltaTime / 0.2f;
			contentSizeDelta.x           =  _originWidth * ExpFg.fillAmount;
			ExpFg.rectTransform.sizeDelta = contentSizeDelta;
		}
	}

	public void OnExpAdded(int addedExp) {
		Logger.Log("On Exp added " + gameObject.GetInstanceID() + " exp: " + addedExp);
		// Kept within 0 and the maximum. When the maximum is 0, the text shows Max and the bar
		// goes full.
		_localCurExp = Mathf.Clamp(_localCurExp + addedExp, 0, _localMaxExp);
		if (_localMaxExp > 0) {
			ExpStr.text = $"{_localCurExp}/{_localMaxExp}";
			_taskQueue.Enqueue(_localCurExp / _localMaxExp);
		}
		else {
			ExpStr.text = "Max";
			_taskQueue.Enqueue(1);
		}
	}

	/// <summary>
	/// With immediate set, the bar jumps to the new fraction; otherwise the fraction is queued for
	/// animation.
	/// </summary>
	public void OnExpUpdate(int curExp, int maxExp, bool immediate = false) {
		_localCurExp = curExp;
		_localMaxExp = maxExp;
		if (maxExp == 0) {
			ExpStr.text = "Max";
		} else {
			ExpStr.text = $"{curExp}/{maxExp}";		
		}

		if (immediate) {
			var contentSizeDelta = ExpFg.rectTransform.sizeDelta;
			if (maxExp > 0) {
				ExpFg.fillAmount = (float) curExp / maxExp;
			}
			else {
				ExpFg.fillAmount = 1f;
			}

			contentSizeDelta.x            = _originWidth * ExpFg.fillAmount;
			ExpFg.rectTransform.sizeDelta = contentSizeDelta;
		}
		else if (maxExp > 0) {
			_taskQueue.Enqueue((float) curExp / maxExp);
		}
		else {
			_taskQueue.Enqueue(1f);
		}
	}

	public void OnUpgrade(int level, int curExp, int maxExp) {
		_localLevel = level;
		_localCurExp = curExp;
		_localMaxExp = maxExp;
		if (LevelStr == null) {
			return;
		}
		LevelStr.text =  $"{level}";
		// Queues a full bar, then a reset, then the new fraction. For example, 30/120 after a
		// level-up fills to 1, empties, then fills to 0.25.
		_taskQueue.Enqueue(1f);
		_taskQueue.Enqueue(0f);
		if (maxExp > 0) {
			ExpStr.text            = $"{_localCurExp}/{maxExp}";
			_taskQueue.Enqueue((float) _localCurExp / maxExp);
		} else {
			ExpStr.text = "Max";
			_taskQueue.Enqueue(1f);
		}
		SkillItemManager.Instance.UpgradeCheck();
	}
}
