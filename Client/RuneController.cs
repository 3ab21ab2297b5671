/*
 * Client-side view of a rune pickup. It applies the networked skin to a Spine skeleton, keeps
 * every live rune in a static table keyed by network id, and plays the pickup sequence. Start and
 * Reset both read RuneMessageHandler.ObjectInfo, register the rune in RuneList and raise
 * OnCreated. Reset runs again on every deserialization, so one object is reused for successive
 * runes. SelfDestroy calls PrepareDestroy, which fades an owned pickup, sends effect and sound
 * events, turns on the pull toward the owner, and then removes the id from RuneList.
 */
using System;
using System.Collections.Generic;
using Code.Control;
using GameServer.ServerGameEngine.Network.Client;
using UnityEngine;

public class RuneController: MonoBehaviour
{
    /// <summary>
    /// Live runes keyed by network id. Entries are added in Start and Reset and removed only in
    /// PrepareDestroy, so each add must follow a removal of the same id.
    /// </summary>
    public static Dictionary<uint, RuneController> RuneList = new Dictionary<uint, RuneController>();
    //消息处理器
    public RuneMessageHandler MessageHandler;
    //骨骼动画
    public Spine.Unity.SkeletonAnimation Animation;
    //被吸收到的玩家Id
    public uint OwnerPlayerId;
    //被吸收到的玩家网络对象
    public LidgrenGameObject PlayerObject;
    //神符的影子
    public Canvas ShadowCanvas;

    /// <summary>
    /// Cached key for RuneList, refreshed on every Reset so PrepareDestroy removes the current id.
    /// </summary>
    private uint _netId;
    private bool _moveToTarget = false;

    /// <summary>
    /// Raised with the skin name and object on every setup, from Start and from each Reset.
    /// </summary>
    public static event Action<string, GameObject> OnCreated;
    /// <summary>
    /// Skin name to effect name, read by FadeComplete; a skin missing here sends no pickup effect.
    /// </summary>
    public static readonly Dictionary<string, string> RuneSkinBuffDic = new Dictionary<string, string>()
    {
        { "AtkUpRune","BUFF1"},
        { "DefenceUpRune","BUFF1"},
        { "SpeedBoostRune","BUFF1"},
        { "InvisibleRune","BUFF1"},
        { "HeartUpRune","Gainbuff5"},
        { "HealUp","Gainbuff11"},
        { "HandUpRune","Gainbuff6"},
        { "SpeedUpRune","Gainbuff7"},
        { "IncreaseCameraSizeRune","BUFF1"},
        { "CrossingRune","BUFF1"},
        { "star","Star"},
        { "skillbox","Randomgift"},
    };

    public static readonly Dictionary<int, string> RuneIdGainEffectDict = new Dictionary<int, string>()
    {
        { 109, "Gainbuff1"},
        { 110, "Gainbuff2"},
        { 111, "Gainbuff3"},
        { 112, "Gainbuff4"},
        { 113, "Gainbuff5"},
        { 114, "Gainbuff6"},
        { 117, "Gainbuff8"},
        { 116, "Gainbuff10"},
    };

    public static readonly Dictionary<string, string> RuneSkinGainEffectDict = new Dictionary<string, string>()
    {
        { "AtkUpRune","Gainbuff1"},
        { "DefenceUpRune","Gainbuff2"},
        { "SpeedBoostRune","Gainbuff3"},
        { "InvisibleRune","Gainbuff4"},
        { "HeartUpRune","Gainbuff5"},
        { "HealUp","Gainbuff11"},
        { "HandUpRune","Gainbuff6"},
        { "SpeedUpRune","Gainbuff7"},
        { "IncreaseCameraSizeRune","Gainbuff8"},
        { "CrossingRune","Gainbuff10"},
        { "star","Star"},
    };

    public bool MoveToTarget
    {
        get { return _moveToTarget; }
        set { _moveToTarget = value; }
    }
    private void Start()
    {
        Logger.Log("Add run with skin" + MessageHandler.ObjectInfo.SkinName, null);
        Animation.Skeleton.SetSkin(MessageHandler.ObjectInfo.SkinName);
        UpdateAnimation();
        if (OnCreated != null)
        {
            OnCreated(MessageHandler.ObjectInfo.SkinName, gameObject);
        }
        // The id comes from a LidgrenGameObject on the same object, so that component must be
        // present.
        _netId = GetComponent<LidgrenGameObject>().NetId;
        RuneList.Add(_netId, this);
        _moveToTarget = false;
        // Later payloads reuse this object: each deserialization reruns Reset with the new skin.
        MessageHandler.OnDeserialized += Reset;
        // Captured once, so Reset and OnValueUpdate always scale from the starting colour rather
        // than from a faded one.
        _originValue = Animation.skeleton.GetColor();
    }

    private void OnDestroy()
    {
        // Stops the handler from invoking Reset after this component is destroyed.
        MessageHandler.OnDeserialized -= Reset;
    }

    public void Reset()
    {
        // Clears the previous pickup's owner so a stale id can't trigger collect effects for the
        // reused rune.
        OwnerPlayerId = 0;
        PlayerObject = null;
        Logger.Log("Add run with skin" + MessageHandler.ObjectInfo.SkinName, null);
        Animation.Skeleton.SetSkin(MessageHandler.ObjectInfo.SkinName);
        // Undoes the fade that OnValueUpdate left from the previous pickup.
        Animation.skeleton.SetColor(_originValue);
        UpdateAnimation();
        gameObject.SetActive(true);
        // Shows the shadow again after SelfDestroy hid it.
        ShadowCanvas.gameObject.SetActive(true);
        _moveToTarget = false;
        if (OnCreated != null)
        {
            OnCreated(MessageHandler.ObjectInfo.SkinName, gameObject);
        }
        // Only star skins get a punch of _starPunchSize (1.5, 1.5, 1) over 1 second when they
        // respawn.
        if (MessageHandler.ObjectInfo.SkinName == "star")
        {
            iTween.PunchScale(this.gameObject, _starPunchSize, 1.0f);
        }
        _netId = GetComponent<LidgrenGameObject>().NetId;
        // Throws if this id is still listed.
        RuneList.Add(_netId, this);
    }

    private void UpdateAnimation()
    {
        // Skill boxes loop "updown" on track 0; every other skin loops "bounce".
        if (MessageHandler.ObjectInfo.SkinName == "skillbox")
        {
            Animation.AnimationState.SetAnimation(0, "updown", true);
        }
        else
        {
            Animation.AnimationState.SetAnimation(0, "bounce", true);
        }
    }

    Color _originValue;
    private static Vector3 _starPunchSize = new Vector3(1.5f, 1.5f, 1f);
    void Update()
    {
        if (_moveToTarget)
        {
            if (gameObject.activeInHierarchy && transform != null && PlayerObject != null)
            {
                Vector3 v = Vector3.zero;
                // The velocity starts at zero every frame, so no momentum carries between frames.
                // The smooth time is three frames' worth of delta time, which is 0.05 s at 60 fps.
                transform.position = Vector3.SmoothDamp(transform.position, PlayerObject.transform.position, ref v, 3 * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Always returns true. The reset delay is 0.7 + 0.3 = 1.0 s, which is longer than the 0.5 s
    /// fade that PrepareDestroy starts.
    /// </summary>
    public static bool SelfDestroy(uint prefabId, GameObject obj) 
    {
        var ctrl = obj.GetComponent<RuneController>();
        var delay = 0.7f;
        ctrl.PrepareDestroy();
        ctrl.ShadowCanvas.gameObject.SetActive(false);
        var container = ObjectContainerManager.Instance.ResetContainer(prefabId, obj);
        ItemObjectManager.Instance.ResetItemObject<SyncObjectContainer>(prefabId, (SyncObjectContainer)container, delay + 0.3f);
        return true;
    }

    public void OnValueUpdate(float v)
    {
        // iTween calls this by name through "onupdate", with v running from 1 to 0, so the colour,
        // alpha included, fades to zero. Renaming the method breaks the fade.
        Animation.skeleton.SetColor(_originValue * v);
    }

    public void FadeComplete(GameObject obj)
    {
        string name = "BUFF1";
        // On a miss, TryGetValue writes null, so the initial "BUFF1" never survives and an
        // unlisted skin sends nothing.
        RuneSkinBuffDic.TryGetValue(MessageHandler.ObjectInfo.SkinName, out name);
        if (name!=null)
        {
            // Only "Randomgift" (the skillbox skin) goes through "CollideEffect"; every other
            // effect uses "RuneEffect".
            if (name=="Randomgift")
            {
                RangeEventController.Instance.SendLocalEffectEvent("CollideEffect", obj, name, transform.position);
            }
            else
            {
                RangeEventController.Instance.SendLocalEffectEvent("RuneEffect", obj, name, transform.position);
            }
        }
    }

    public void PrepareDestroy()
    {
        var obj = gameObject;

        // Collect effects run only when there is an owner (id 0 means none) and the pickup passes
        // the distance check.
        if (OwnerPlayerId > 0 && RangeEventController.Instance.DistanceCheck(obj.transform.position))
        {
            // Fetched here so that Update can pull the rune toward this owner once MoveToTarget is
            // set.
            PlayerObject = Assets.Code.Control.NetworkManager.Instance.Client.GetNetworkObject(OwnerPlayerId);

            iTween.ValueTo(obj, iTween.Hash(
                "from", 1f,
                "to", 0f, 
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInOutSine,
                "onupdate", "OnValueUpdate"));

            FadeComplete(PlayerObject.gameObject);

            // Sounds play only when the collector is the local player.
            if (RangeEventController.Instance != null && PlayerObject.IsLocalPlayer)
            {
                switch (MessageHandler.ObjectInfo.SkinName)
                {
                    case "star":
                        RangeEventController.Instance.SendSoundEvent("EatStar", obj.transform.position);
                        break;
                    case "skillbox":
                        RangeEventController.Instance.SendSoundEvent("EatSkill", obj.transform.position);
                        break;
                    default:
                        RangeEventController.Instance.SendSoundEvent("EatRuneSound", obj.transform.position);
                        break;
                }
            }

            // Starts the per-frame pull toward PlayerObject in Update.
            MoveToTarget = true;
        }
        // The id is removed even for unowned or out-of-range pickups, so the next Reset can add it
        // again.
        RuneList.Remove(_netId);
    }
}
