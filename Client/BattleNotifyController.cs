/*
 * Queues kill notifications from player deaths and plays them one at a time as an animated banner.
 * The banner shows both players' names and avatars, a kill-streak or first-kill graphic, and a
 * sound. OnPlayerDie records each death and caches both heroes' data. Update dequeues at most one
 * entry per MaxTimeout seconds, and PlayNotify fills the widgets from the cache and triggers the
 * animation. FontPool and HeroObjectPool are shared by these steps and cleared on destroy.
 */
using Assets.Code.Models.Task;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using MeltaLin.Protocol;
using Logos.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Control;
using Activator = System.Activator;


public class BattleNotifyController : MonoBehaviour
{
    #region Editor Variable

    public Text KillerName;

    public Text DeaderName;

    public IconAvatarController KillerAvatar;

    public IconAvatarController DeaderAvatar;
    
    public Image KillMethodImage;

    public Animator NotifyAnimation;

    #endregion

    #region Private Variable

    /// <summary>
    /// Earliest Time.time at which the next queued notification may play; it is set MaxTimeout
    /// seconds ahead after each play.
    /// </summary>
    private float _nextPlayTime;

    public float MaxTimeout = 2.5f;

    public Dictionary<string, Image> FontPool = new Dictionary<string, Image>();

    public Dictionary<string, HeroObject> HeroObjectPool = new Dictionary<string, HeroObject>();

    public Queue<PlayerRespawnRsp> PlayList = new Queue<PlayerRespawnRsp>();
    #endregion

    public event Action<ScoreType, int> OnScoreChanged;

    #region Private Methods

    void Awake()
    {
        if (NotifyAnimation == null)
        {
            NotifyAnimation = this.GetComponent<Animator>();
        }
        // Delays even the first notification by MaxTimeout after the component wakes.
        _nextPlayTime = Time.time + MaxTimeout;
    }

    void OnDestroy()
    {
        FontPool.Clear();
        HeroObjectPool.Clear();
        KillMethodImage.sprite = null;
    }

    void Update()
    {
        // If the queue sat empty past the deadline, a new entry plays on the next frame; otherwise
        // entries are spaced MaxTimeout apart, so three deaths in one frame take about 5 seconds
        // to show in full.
        if (_nextPlayTime < Time.time && PlayList.Count > 0)
        {
            var rsp = PlayList.Dequeue();
            PlayNotify(rsp);
            _nextPlayTime = Time.time + MaxTimeout;
        }
    }

    #endregion

    #region Public Methods

    public void RegisterPlayerAvatar(int shapeId, int faceId, int hatId, int glassId)
    {
        IconAvatarController.PreloadAvatar(shapeId, faceId, hatId, glassId);
    }

    public void OnPlayerDie(object obj)
    {
        var rsp = obj as PlayerRespawnRsp;
        if (rsp.KillInfo != null)
        {
            var killer = HeroManager.Instance.GetHero(rsp.KillInfo.KillerId);
            // A kill whose killer is not found is dropped here and never queued.
            if(killer==null)
                return;
            if (killer.IsPlayer)
            {
                Code.Control.RangeEventController.Instance.SendShakeEvent(3, killer.transform.position);
            }    
        }
        
        PlayList.Enqueue(rsp); 
        var killerId = rsp.KillInfo.KillerId;
        var deadId = rsp.KillInfo.DeadId;
        var killerHero = HeroManager.Instance.GetHero(killerId);
        var deadHero = HeroManager.Instance.GetHero(deadId);
        // Caches each hero's HeroObject by id at death time so PlayNotify, which may run seconds
        // later, can still read names and avatar parts; an id already present keeps its first
        // cached object.
        HeroObject heroObject = null;
        if (killerHero != null && !HeroObjectPool.TryGetValue(killerId, out heroObject))
        {
            HeroObjectPool.Add(killerId, killerHero.HeroObject);
        }
        if (deadHero != null && !HeroObjectPool.TryGetValue(deadId, out heroObject))
        {
            HeroObjectPool.Add(deadId, deadHero.HeroObject);
        }
    }

    /// <summary>
    /// 播放建筑物或英雄死亡后的头顶消息
    /// </summary>
    /// <param name="rsp"></param>
    private void PlayNotify(PlayerRespawnRsp rsp)
    {
        var killerId = rsp.KillInfo.KillerId;
        var deadId = rsp.KillInfo.DeadId;
        bool isFirstKill = rsp.KillInfo.TotalKillCount == 1;
        var killerHero = HeroManager.Instance.GetHero(killerId);
        var deadHero = HeroManager.Instance.GetHero(deadId);
        HeroObject killer = null;
        HeroObject dead = null;
        // Without both cached entries the queued notification is skipped silently.
        if (!HeroObjectPool.TryGetValue(killerId, out killer) || !HeroObjectPool.TryGetValue(deadId, out dead))
        {
            return;
        }
        KillerName.text = killer.Name;
        DeaderName.text = dead.Name;
        IconAvatarController.LoadAvatar(KillerAvatar, killer.ShapeId, killer.FaceId, killer.HatId, killer.GlassId);
        IconAvatarController.LoadAvatar(DeaderAvatar, dead.ShapeId, dead.FaceId, dead.HatId, dead.GlassId);

        var combo = rsp.KillInfo.KillCombo;
        // Streaks of 1 or 2 use the plain graphic font1 and play no sound; 3 to 8 map to
        // font3..font8 and sounds kill3..kill8, and anything above 8 is treated as 8. Example:
        // combo 5 loads battle_notify_font5 and plays kill5, while combo 12 loads font8.
        if (combo < 3)
        {
            combo = 1;
        }
        else if (combo > 8)
        {
            combo = 8;
        }
        var skin = isFirstKill ? "UI/Battle/battle_notify_fb" : string.Format("UI/Battle/battle_notify_font{0}", combo);
        Image image = null;
        // Loaded images are kept in FontPool by resource path so each graphic is loaded once.
        if(!FontPool.TryGetValue(skin, out image) || image == null)
        {
            image = Resources.Load<Image>(skin);
            FontPool.Add(skin, image);
        }
        KillMethodImage.sprite = image.sprite;
        
        NotifyAnimation.SetTrigger("On");
        // A first kill always uses the first-kill graphic and sound, whatever the combo.
        if (isFirstKill)
        {
            SoundManager.Instance.PlayEffect("killfirst");
        }else if (combo > 1)
        {
            SoundManager.Instance.PlayEffect("kill" + combo);
        }
    }


    #endregion
}
