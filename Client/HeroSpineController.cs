/*
 * Plays a hero's Spine skeleton animations for the state machine and applies appearance changes
 * and flash effects to it. Each On...Action method switches track 0 through ChangeAnimation, which
 * marks the state machine not ready until Spine's Start event sets it ready again. Spine's End
 * event, or a timed Invoke, then reports AnimationEnd or DieEnd back to the state machine. The
 * Change... coroutines copy slots from part prefabs into the hero skeleton after a short delay.
 * Flashes tween the skeleton colour and restore the colour captured in Start when their timer
 * ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Models;
using Spine;
using Spine.Unity;
using UnityEngine;

public class HeroSpineController : MonoBehaviour
{
    public SkeletonAnimation Animation;
    public MeshRenderer AnimationRender;
    public HeroStateMachine StateMachine;
    private static System.Random _rand = new System.Random();

    private Color _originValue;
    private int _carryCount;
    private bool _lateUpdateOnce;
    private float _timeout = 10f;

    public event Action OnFlashEndEvent;

    void Awake()
    {
        Animation = GetComponent<SkeletonAnimation>();
        SpineUtils.Reload(Animation);
        // Flips the skeleton itself on both axes rather than through the transform.
        Animation.Skeleton.FlipY = true;
        Animation.Skeleton.FlipX = true;
        AnimationRender = Animation.GetComponent<MeshRenderer>();
    }

    void LateUpdate()
    {
        // Every frame this forces the _Stencil float of each shared material back to 0. Because
        // the materials are shared, the change reaches every renderer using them; the
        // Approximately check skips writes when the value is already 0.
        if (AnimationRender != null)
        {
            for (var i = 0; i < AnimationRender.sharedMaterials.Length; i++)
            {
                if (!Mathf.Approximately(AnimationRender.sharedMaterials[i].GetFloat("_Stencil"), 0f))
                {
                    AnimationRender.sharedMaterials[i].SetFloat("_Stencil", 0f);
                }
            }
        }
    }

    void Start()
    {
        // Any animation starting on the state marks the state machine ready, clearing the false
        // set by ChangeAnimation.
        Animation.state.Start += (track) =>
        {
            Logger.LogFormat("is start animation on {0}", StateMachine.CurrentState);
            StateMachine.IsAnimationReady = true;
        };
        // Only born and die animations advance the state machine when they end; an end in any
        // other state triggers nothing here.
        Animation.state.End += (track) =>
        {
            if (StateMachine.CurrentState == HeroState.BornState ||
                StateMachine.CurrentState == HeroState.DieState)
            {
                Logger.LogFormat("is end animation on {0}", StateMachine.CurrentState);
                StateMachine.ChangeStateOn(HeroEventTrigger.AnimationEnd);
            }
        };
        // Captured after Awake's reload, this colour is the baseline for the flash updates,
        // ChangeOpacity and OnFlashEnd.
        _originValue = Animation.Skeleton.GetColor();
    }

    /// <summary>
    /// Waits 0.1 s, then handles each prefab path in the shape config. It loads the prefab, reloads
    /// its SkeletonRenderer and copies a slot into the hero skeleton, where a key K maps to slot
    /// KSlot and bone KBone. A null config changes nothing.
    /// </summary>
    public IEnumerator ChangeShape(int partId)
    {
        yield return new WaitForSeconds(.1f);
        var config = RawDataManager.Instance.GetShapeConfig(partId);
        if (config != null)
        {
            foreach (var item in config.Prefabs)
            {
                var prefab = Resources.Load(item.Value) as GameObject;
                var render = prefab.GetComponent<SkeletonRenderer>();
                SpineUtils.Reload(render);
                SpineUtils.ChangeSlot(render.skeleton, Animation.skeleton, item.Key + "Slot", item.Key + "Bone");
            }
            _lateUpdateOnce = false;
        }
    }

    /// <summary>
    /// Same flow, but it starts after 0.15 s and waits 0.1 s before each part. The Eye key is
    /// applied twice, to LeftEyeSlot/LeftEyeBone and then RightEyeSlot/RightEyeBone, with the
    /// source renderer reloaded before each copy.
    /// </summary>
    public IEnumerator ChangeFace(int partId)
    {
        yield return new WaitForSeconds(0.15f);
        var config = RawDataManager.Instance.GetFaceConfig(partId);
        if (config != null)
        {
            foreach (var item in config.Prefabs)
            {
                var prefab = Resources.Load(item.Value) as GameObject;
                var render = prefab.GetComponent<SkeletonRenderer>();
                yield return new WaitForSeconds(0.1f);
                SpineUtils.Reload(render);
                if (item.Key == "Eye")
                {
                    SpineUtils.ChangeSlot(render.skeleton, Animation.skeleton, "Left" + item.Key + "Slot", "Left" + item.Key + "Bone");
                    yield return new WaitForSeconds(0.1f);
                    SpineUtils.Reload(render);
                    SpineUtils.ChangeSlot(render.skeleton, Animation.skeleton, "Right" + item.Key + "Slot", "Right" + item.Key + "Bone");
                }
                else
                {
                    SpineUtils.ChangeSlot(render.skeleton, Animation.skeleton, item.Key + "Slot", item.Key + "Bone");
                }
            }
            _lateUpdateOnce = false;
        }
    }

    /// <summary>
    /// Waits 0.3 s. Part ids of 1 or less skip the config lookup and leave the current hat slots
    /// untouched.
    /// </summary>
    public IEnumerator ChangeHat(int partId)
    {
        yield return new WaitForSeconds(.3f);
        if (partId > 1)
        {
            var config = RawDataManager.Instance.GetHatConfig(partId);
            if (config != null)
            {
                foreach (var item in config.Prefabs)
                {
                    var prefab = Resources.Load(item.Value) as GameObject;
                    var render = prefab.GetComponent<SkeletonRenderer>();
                    SpineUtils.Reload(render);
                    SpineUtils.ChangeSlot(render.skeleton, Animation.skeleton, item.Key + "Slot", item.Key + "Bone");
                }
                _lateUpdateOnce = false;
            }
        }
    }

    /// <summary>
    /// Works like ChangeHat, with a 0.4 s delay and the glass config.
    /// </summary>
    public IEnumerator ChangeGlass(int partId)
    {
        yield return new WaitForSeconds(.4f);
        if (partId > 1)
        {
            var config = RawDataManager.Instance.GetGlassConfig(partId);
            if (config != null)
            {
                foreach (var item in config.Prefabs)
                {
                    var prefab = Resources.Load(item.Value) as GameObject;
                    var render = prefab.GetComponent<SkeletonRenderer>();
                    SpineUtils.Reload(render);
                    SpineUtils.ChangeSlot(render.skeleton, Animation.skeleton, item.Key + "Slot", item.Key + "Bone");
                }
                _lateUpdateOnce = false;
            }
        }
    }

    /// <summary>
    /// Re-enables the renderer hidden by OnDeadAction and plays move1 once before looping it. It
    /// flashes for the respawn invulnerability time and forces AnimationEnd after 0.5 s, regardless
    /// of Spine's End event.
    /// </summary>
    public void OnBornAction()
    {
        Logger.Log("on born", null);
        AnimationRender.enabled = true;
        ChangeAnimation("move1", false);
        Animation.state.AddAnimation(0, "move1", true, 0f);
        StartFlash(GameController.GlobalInvulnerableTimeAfterRespawn);
        ForceEndAnimation(.5f);
    }

    /// <summary>
    /// Invoke calls methods by name, so renaming DieEndAnimation or EndAnimation without updating
    /// these strings silently stops the transition.
    /// </summary>
    private void ForceDieEnd(float time)
    {
        Invoke("DieEndAnimation", time);
    }
    private void DieEndAnimation()
    {
        StateMachine.ChangeStateOn(HeroEventTrigger.DieEnd);
    }

    private void ForceEndAnimation(float time)
    {
        Invoke("EndAnimation", time);
    }

    /// <summary>
    /// Sets IsAnimationReady before firing the trigger, so the state machine sees the hero as ready
    /// even if no Spine Start event has arrived since ChangeAnimation.
    /// </summary>
    private void EndAnimation()
    {
        StateMachine.IsAnimationReady = true;
        StateMachine.ChangeStateOn(HeroEventTrigger.AnimationEnd);
    }

    /// <summary>
    /// The tween runs only when DistanceCheck passes, but the end timer starts either way, so the
    /// colour reset and OnFlashEndEvent still happen after time seconds. The tween ping-pongs from
    /// 0.85 to 0.5 in 0.5 s legs and sends each value to OnFlashUpdate by name.
    /// </summary>
    public void StartFlash(float time)
    {
        if (Code.Control.RangeEventController.Instance.DistanceCheck(gameObject.transform.parent.position, gameObject.transform.parent.gameObject))
        {
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject, iTween.Hash("from", .85f, "to", .5f, "looptype", iTween.LoopType.pingPong, "loopcount", time, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad, "onupdate", "OnFlashUpdate"));
        }
        StartCoroutine(FlashEndWith(time));
    }

    /// <summary>
    /// Same timing as StartFlash, but each value goes to OnHurtFlashUpdate, which tints instead of
    /// fading.
    /// </summary>
    public void StartHurtFlash(float time)
    {
        if (Code.Control.RangeEventController.Instance.DistanceCheck(gameObject.transform.parent.position))
        {
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject, iTween.Hash("from", .85f, "to", .5f, "looptype", iTween.LoopType.pingPong, "loopcount", time, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad, "onupdate", "OnHurtFlashUpdate"));
        }
        StartCoroutine(FlashEndWith(time));
    }

    /// <summary>
    /// Each call starts its own timer and none is cancelled, so an earlier timer stops whatever
    /// tween is running on this object when it expires.
    /// </summary>
    public IEnumerator FlashEndWith(float time)
    {
        yield return new WaitForSeconds(time);
        iTween.Stop(gameObject);
        OnFlashEnd();
    }

    public void OnFlashUpdate(float v)
    {
        // Fades by setting only the skeleton alpha to the tween value.
        Animation.skeleton.A = v;
    }
    public void OnHurtFlashUpdate(float v)
    {
        // Keeps red at 1 and scales green and blue from the original colour; with a white original
        // and v of 0.5 the skeleton becomes (1, 0.5, 0.5).
        Animation.Skeleton.R = 1f;
        Animation.Skeleton.G = _originValue.g * v;
        Animation.Skeleton.B = _originValue.b * v;
    }
    public void OnFlashEnd()
    {
        // Undoes both flash kinds by restoring the full colour captured in Start.
        Animation.Skeleton.SetColor(_originValue);
        if (OnFlashEndEvent != null)
        {
            OnFlashEndEvent();
        }
    }

    public void OnMoveAction()
    {
        Logger.Log("on move", null);
        ChangeAnimation("move1");
    }

    public void OnRushAction()
    {
        Logger.Log("on rush", null);
        ChangeAnimation("rush1");
    }

    public void OnDieAction()
    {
        // die1 plays once and the state machine gets DieEnd after 1 s; the Spine End event also
        // sends AnimationEnd while in DieState.
        ChangeAnimation("die1", false);
        ForceDieEnd(1);
    }

    public void OnDeadAction()
    {
        Animation.GetComponent<MeshRenderer>().enabled = false;
    }

    public void OnMoveWithThingAction()
    {
        Logger.Log("on movewiththing", null);
        ChangeAnimation("movewiththing");
    }

    /// <summary>
    /// Plays the throw once, with looping move1 queued on track 0 to follow it.
    /// </summary>
    public void OnThrowAction()
    {
        Logger.Log("on throw", null);
        ChangeAnimation("throw", false);
        Animation.state.AddAnimation(0, "move1", true, 0f);
    }

    public void OnCatchAction()
    {
        Logger.Log("on catch", null);
        // Resumes first so that a paused time scale does not freeze the catch animation.
        Resume();
        ChangeAnimation("juqi", false);
        Animation.state.AddAnimation(0, "movewiththing", true, 0f);
    }

    public void OnFallAction()
    {
        Resume();
        ChangeAnimation("die2", false);
        ForceEndAnimation(2);
    }

    private void ChangeAnimation(string animationName, bool needLoop = true)
    {
        // Stays not ready until the Spine Start event fires for the new animation.
        StateMachine.IsAnimationReady = false;

        // Resetting to the setup pose and clearing tracks drops any queued or mixing animation.
        // The zero-time updates then apply the new animation's first frame immediately instead of
        // on the next frame.
        Animation.skeleton.SetToSetupPose();
        Animation.state.ClearTracks();
        Animation.state.SetAnimation(0, animationName, needLoop);
        Animation.skeleton.Update(0f);
        Animation.state.Update(0f);
        Animation.skeleton.UpdateWorldTransform();
    }

    public void HandleCarryCount(int cc)
    {
        _carryCount = cc;
    }

    public void Hide(bool needHide)
    {
        ChangeOpacity(needHide ? 0 : 1);
    }

    public void ChangeOpacity(float v)
    {
        // Colour times v scales all four channels of the original colour. A v of 0 gives black at
        // zero alpha, and a v of 1 restores the original.
        Animation.skeleton.SetColor(_originValue * v);
    }

    public void Pause()
    {
        // Stops animation time on all tracks; Resume sets the scale back to 1, not to any earlier
        // value.
        Animation.state.TimeScale = 0;
    }

    public void Resume()
    {
        Animation.state.TimeScale = 1;
    }
}
