/*
 * Animates the experience bar and offers upgrade choices. Each change of experience is queued as a
 * target fill fraction; Update takes one target every 0.2 s and eases the fill toward it over the
 * next 0.2 s, setting the bar width to 400 times the fill. A target near zero makes the bar empty
 * at once. OnMaxExpChange queues 1 then 0, so the bar fills and resets before the next fraction.
 * ShowUpgrade swaps the exp panel for buttons; picking one restores the panel and passes the id to
 * the callback.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class ExpController : MonoBehaviour
{
    #region Public Fields

    public GameObject ExpPanel;
    public Text ExpText;
    public Image ExpImage;
    public Text LevelText;
    public GameObject UpgradePanel;

    #endregion

    #region Fields

    private List<GameObject> _buttons = new List<GameObject>();

    private int _curExp;

    private int _maxExp;

    /// <summary>
    /// Pending fill targets, taken one at a time by Update.
    /// </summary>
    private Queue<float> _taskQueue = new Queue<float>();

    /// <summary>
    /// Seconds since the last target was taken; below 0.2 means an animation step is running.
    /// </summary>
    private float _timeout;

    /// <summary>
    /// The total change in fill for the current step, spread over 0.2 seconds.
    /// </summary>
    private float delta;
    private bool _upgradeShownFlag;

    #endregion

    #region Methods

    private void Start()
    {
    }

    private void Update()
    {
        _timeout += Time.deltaTime;
        Vector2 size = ExpImage.rectTransform.sizeDelta;
        if (ExpImage != null && _taskQueue.Count > 0 && _timeout > 0.2f)
        {
            _timeout = 0f;
            float target = _taskQueue.Dequeue();
            if (Math.Abs(target) < 0.01f)
            {
                size.x = 0f;
                ExpImage.fillAmount = 0f;
                ExpImage.rectTransform.sizeDelta = size;
                // Setting the timer to 0.2 skips the animation branch, so the empty bar stays
                // empty.
                _timeout = 0.2f;
            }
            else
            {
                delta = target - ExpImage.fillAmount;
            }
        }

        if (_timeout < 0.2f)
        {
            // Each frame adds delta*dt/0.2. Going from 0.2 to 0.6 gives delta 0.4, so at 60 fps
            // each frame adds about 0.033 and the fill reaches about 0.6 after 0.2 s; frame timing
            // makes this approximate.
            ExpImage.fillAmount += delta * Time.deltaTime / 0.2f;
            size.x = 400f * ExpImage.fillAmount;
            ExpImage.rectTransform.sizeDelta = size;
        }
    }

    private IEnumerator ShowUpgradeTask(List<int> upgrades, Action<int> callback)
    {
        // Waits one animation step before the exp panel is hidden.
        yield return new WaitForSeconds(0.2f);
        ExpPanel.SetActive(false);
        UpgradePanel.SetActive(true);
        for (int i = 0; i < upgrades.Count; i++)
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/UpgradeButton");
            GameObject buttonGo = Instantiate(prefab);
            buttonGo.transform.SetParent(UpgradePanel.transform);
            buttonGo.transform.localScale = Vector3.one;
            UpgradeButton upgradeButton = buttonGo.GetComponent<UpgradeButton>();
            upgradeButton.UpgradeId = upgrades[i];
            // Each button first restores the exp panel, which destroys every button, and then
            // passes the chosen id on.
            upgradeButton.RegisterEvent(
                id =>
                {
                    ShowExpPanel();
                    callback(id);
                });
            _buttons.Add(buttonGo);
        }
    }

    private void ShowExpPanel()
    {
        _upgradeShownFlag = false;
        ExpPanel.SetActive(true);
        UpgradePanel.SetActive(false);
        foreach (GameObject button in _buttons)
        {
            DestroyImmediate(button);
        }

        _buttons.Clear();
    }

    #endregion

    #region Public Methods and Operators

    public void OnMaxExpChange(int maxValue)
    {
        _maxExp = maxValue;
        _taskQueue.Enqueue(1f);
        _taskQueue.Enqueue(0f);
        ExpText.text = string.Format("{0}/{1}", 0, _maxExp);
    }

    public void OnCurExpChange(int curValue)
    {
        _curExp = curValue;
        // The cast gives a float division, so 30 of 120 becomes 0.25 and not 0.
        _taskQueue.Enqueue((float) _curExp / _maxExp);
        ExpText.text = string.Format("{0}/{1}", _curExp, _maxExp);
    }

    public void OnLevelChange(int level)
    {
        LevelText.text = string.Format("Lv. {0}", level);
    }

    public void ShowUpgrade(List<int> upgrades, Action<int> callback)
    {
        Logger.Log("Show upgrade");
        // Ignored while a choice is already shown; ShowExpPanel clears the flag.
        if (_upgradeShownFlag)
        {
            return;
        }

        _upgradeShownFlag = true;
        StartCoroutine(ShowUpgradeTask(upgrades, callback));
    }

    #endregion
}
