/*
 * Shows a free-gift panel driven by tasks held in PlayerSettings.Instance.FreeGiftManager, which
 * this component also ticks every frame once the guide is finished. Start picks the first
 * prize-ready or running task through CheckNextTask and subscribes to the manager's state-change
 * event. UpdateFreeGiftPanel then sets the title, button, prompt and visibility for that task, and
 * turns the per-frame countdown on or off. ReceiveReward sends the prize, plays the open animation
 * and, in an animation-event callback, moves on to the next task. The GiftState property maps each
 * state to a Spine skin and animation on the Gift graphic.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Models;
using Assets.Code.Settings;
using Assets.Code.Core;
using Assets.Code.Models.Task;
using Spine.Unity;
using System;
using Assets.Core;

public enum GiftState
{
    Running = 0,
    Ready = 1,
    Open = 2,
}

public class FreeGiftPanel : MonoBehaviour
{

    public GameObject FreePanel;

    public SkeletonGraphic Gift;

    public Button ReceiveGiftButton;
    public Text PromptText;

    public Text Title;


    private Assets.Code.Models.Task.Task _currentTask;


    private bool _needCountDown;
    private GiftState _giftState;
    public GiftState GiftState
    {
        get { return _giftState; }

        set
        {
            // Skin and animation change only when the value differs; since the field starts at
            // Running (0), a first assignment of Running plays nothing.
            if (_giftState != value)
            {
                _giftState = value;
                switch (_giftState)
                {
                    // Running plays onland once and Ready loops it on the same skin; Open switches
                    // to the giftB_2 skin and plays onhand once, all on track 0 so each replaces
                    // the last.
                    case GiftState.Running:
                        Gift.Skeleton.SetSkin("giftB");
                        Gift.AnimationState.SetAnimation(0, "onland", false);
                        break;

                    case GiftState.Ready:
                        Gift.Skeleton.SetSkin("giftB");
                        Gift.AnimationState.SetAnimation(0, "onland", true);
                        break;

                    case GiftState.Open:
                        Gift.Skeleton.SetSkin("giftB_2");
                        Gift.AnimationState.SetAnimation(0, "onhand", false);
                        break;

                }

            }
        }
    }

    // Use this for initialization
    void Start()
    {
        FreePanel.SetActive(false);

  

        // Before the guide is finished nothing is subscribed and the panel stays hidden; Update
        // skips its work under the same check, and the unsubscribe in OnDestroy does nothing when
        // no handler was added.
        if (!PlayerSettings.Instance.GuideFinish)
        {
            return;
        }

        GiftState = GiftState.Running;
        CheckNextTask();

        PlayerSettings.Instance.FreeGiftManager.OnTaskStateChangeEvent += OnTaskStateChanged;
    }

    void OnDestroy()
    {

        PlayerSettings.Instance.FreeGiftManager.OnTaskStateChangeEvent -= OnTaskStateChanged;
    }

    void OnTaskStateChanged(Assets.Code.Models.Task.Task task)
    {

        // Finished tasks are ignored here, so the panel keeps its current task until CheckNextTask
        // is called.
        if (task.State != Assets.Code.Models.Task.TaskState.TaskFinish)
        {

            UpdateFreeGiftPanel(task);
        }
    }

    void UpdateFreeGiftPanel(Assets.Code.Models.Task.Task task)
    {

        Title.text = task.TemplateData.Title;

        _currentTask = task;

        if (task.State == Assets.Code.Models.Task.TaskState.TaskGetPrize)
        {
            ReceiveGiftButton.enabled = true;
            PromptText.text = "领取";
            _needCountDown = false;

            FreePanel.SetActive(true);
            GiftState = GiftState.Ready;
        }
        else if (task.State == Assets.Code.Models.Task.TaskState.TaskRunning)
        {
            // Remaining time is clamped at zero, and the panel is activated only once 60 seconds
            // or less remain; otherwise its active state is left as it was. For example, 45 s left
            // shows the panel with 00:00:45, while 10 minutes left keeps a hidden panel hidden.
            TimeSpan ts = task.Condition.DueTime - System.DateTime.Now;
            if (ts.TotalSeconds <= 0)
            {
                ts = TimeSpan.Zero;
            }

            if(ts.TotalSeconds <= 60)
            {

                FreePanel.SetActive(true);
            }

            UpdatePromptTextWithTime(ts);
            _needCountDown = true;
        }
        else
        {
            FreePanel.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (!PlayerSettings.Instance.GuideFinish)
        {
            return;
        }

        PlayerSettings.Instance.FreeGiftManager.Update(Time.deltaTime);

        if (this._needCountDown && _currentTask != null)
        {

            // Once the due time passes, the panel is refreshed with the same task every frame
            // until the task is no longer running, and the text holds at 00:00:00 meanwhile.
            TimeSpan ts = _currentTask.Condition.DueTime - System.DateTime.Now;
            if (ts.TotalSeconds <= 0)
            {
                ts = TimeSpan.Zero;

                UpdateFreeGiftPanel(_currentTask);
            }

            UpdatePromptTextWithTime(ts);
        }

    }

    void UpdatePromptTextWithTime(System.TimeSpan ts)
    {

        if (_currentTask.State == Assets.Code.Models.Task.TaskState.TaskRunning)
        {
            // Only the Hours component is printed, so whole days are dropped: 26 hours remaining
            // shows as 02:00:00.
            PromptText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        }
    }

    public bool CheckNextTask()
    {
        // The countdown is cleared first so it stays off when no task qualifies; the first running
        // or prize-ready task in the dictionary's enumeration order wins.
        this._needCountDown = false;
        bool findTask = false;
        var dict = PlayerSettings.Instance.FreeGiftManager.TaskDictionary;
        foreach (var kv in dict)
        {
            var task = kv.Value;

            if (task.State == Assets.Code.Models.Task.TaskState.TaskGetPrize
                || task.State == Assets.Code.Models.Task.TaskState.TaskRunning)
            {

                UpdateFreeGiftPanel(task);
                findTask = true;
                break;
            }
        }


        if (!findTask)
        {
            FreePanel.SetActive(false);
            ReceiveGiftButton.enabled = false;
        }
        return findTask;
    }

    public void ReceiveReward()
    {
        SpecialEffectManager.Instance.PlayEffectOn("CollideEffect", Gift.gameObject, "gift", 2.0f, true, 40);



        // The button is disabled before the prize is sent, so it cannot be pressed again while the
        // open animation plays.
        this.ReceiveGiftButton.enabled = false;

        _currentTask.SendPrize();

        GiftState = GiftState.Open;

        AnimationEventManager.Instance.CheckAndExecuteAnimateEvent((AnimateEvent arg)=>
        {


            // In the callback the next task is looked up first and GiftState is set to Running
            // afterwards, so Running is the state left when it ends.
            this.CheckNextTask();
            GiftState = GiftState.Running;

        }, transform.localPosition);
       
        PlayerSettings.Instance.SaveSettings();
    }

}
