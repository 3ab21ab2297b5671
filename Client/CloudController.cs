/*
 * Plays a Spine cloud animation during battle room transitions, driven by string events from
 * GlobalEvent. Entering or loading a room plays "in" and shows a random localized tip. Quitting,
 * or receiving two BattlePlayerLoaded/BattleSceneLoaded events, plays "out" and hides the tip.
 * _cloudState stops the current direction from replaying, and each instance stays in the static
 * ControllerList from Start until OnDestroy.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core;
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using Spine.Unity;

public class CloudController : MonoBehaviour
{
    public Animator TipPanel;
    public Text TipContent;

    public SkeletonGraphic Animation;

    public bool NeedHideFirst;

    public static List<CloudController> ControllerList = new List<CloudController>();

    private CloudState _cloudState;
    private bool _isAnimationReady;
    /// <summary>
    /// Counts load events since the last enter, load or quit; each of those resets it to zero.
    /// </summary>
    private int _roomReadyCount;
    private System.Random _random = new System.Random();

    private enum CloudState
    {
        Unknown = 0,
        CloudIn = 1,
        CloudOut = 2,
    }
    
	// Use this for initialization
	void Start ()
    {
        GlobalEvent.Instance.OnEvent += this.OnGameEvent;

        // With NeedHideFirst the renderer stays disabled until CloudIn re-enables it; CloudOut
        // does not re-enable it.
        Animation.enabled = !NeedHideFirst;
        // Because the state starts as out, CloudOut is skipped until a CloudIn has run.
        _cloudState = CloudState.CloudOut;
        ChangeAnimation("out");

        ControllerList.Add(this);
    }

    void OnDestroy()
    {
        GlobalEvent.Instance.OnEvent -= this.OnGameEvent;
        ControllerList.Remove(this);
    }

    private void OnGameEvent(string eventId, object sender, GlobalEventArgs args)
    {
        Logger.Log("GameEvent:" + eventId);
        switch (eventId)
        {
            case "BattlePlayerLoaded":
            case "BattleSceneLoaded":
                _roomReadyCount++;
                // Player then scene, in either order, reaches 2; a repeated event also counts, and
                // later counts only hit the already-out guard.
                if (_roomReadyCount >= 2)
                {
                    CloudOut();
                }
                break;
            case "BattleRoomQuit":
                CloudOut();
                _roomReadyCount = 0;
                break;
            case "BattleRoomEnter":
                CloudIn();
                _roomReadyCount = 0;
                break;
            case "BattleRoomLoaded":
                CloudIn();
                _roomReadyCount = 0;
                break;
        }
    }

    private void CloudOut()
    {
        if (Animation != null && _cloudState != CloudState.CloudOut)
        {
            Animation.gameObject.SetActive(true);
            _cloudState = CloudState.CloudOut;
            ChangeAnimation("out");
        }
    }

    private void CloudIn()
    {
        if (Animation != null && _cloudState != CloudState.CloudIn)
        {
            Animation.enabled = true;
            Animation.gameObject.SetActive(true);
            _cloudState = CloudState.CloudIn;
            ChangeAnimation("in");
        }
    }

    private void ChangeAnimation(string animationName)
    {
        // Without a skeleton or animation state, nothing plays and the tip keeps its current
        // visibility.
        if (Animation != null && Animation.AnimationState != null)
        {
            Animation.AnimationState.SetAnimation(0, animationName, false);
        }
        else
        {
            return;
        }

        if (animationName == "in")
        {
            ShowTip();
        }
        else
        {
            HideTip();
        }
    }

    private void ShowTip()
    {
        TipPanel.gameObject.SetActive(true);
        TipPanel.SetBool("IsShow", true);
        // The upper bound is exclusive, so the key ends in 1 through 6.
        int tipIndex = _random.Next(1, 7);
        TipContent.text = LanguageManager.Instance.GetTextValue("TIP_tip" + tipIndex);
    }

    private void HideTip()
    {
        TipPanel.SetBool("IsShow", false);
    }
}
