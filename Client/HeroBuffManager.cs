/*
 * Holds a hero's active buffs and applies all changes once per frame in Update. AddBuff only
 * queues a buff; Update then merges queued buffs into a map keyed by buff type and source id,
 * ticks every active buff's lifetime down, and ends and drops those at or below zero, raising the
 * added, updated and removed events along the way. RemoveBuff and CleanAllBuffs never remove
 * directly: they zero lifetimes so the next Update does the removal.
 */
using System;
using Assets.Code.Utils;
using UnityEngine;
using System.Collections.Generic;

public class HeroBuffManager : MonoBehaviour
{
    /// <summary>
    /// One active buff per (type, source id) pair; the comparer decides key equality.
    /// </summary>
    private Dictionary<BuffKeyTuple, BaseBuffObject> _buffList = new Dictionary<BuffKeyTuple, BaseBuffObject>(BuffKeyTupleComparer.Instance);
    /// <summary>
    /// Lookup by buff id for GetBuff and RemoveBuff; queued buffs not yet applied are absent.
    /// </summary>
    private Dictionary<int, BaseBuffObject> _buffIdDictionary = new Dictionary<int, BaseBuffObject>();
    private List<BaseBuffObject> _newBuffList = new List<BaseBuffObject>();
    private List<BaseBuffObject> _deleteBuffList = new List<BaseBuffObject>();

    public event Action<BaseBuffObject> OnBuffAdded;
    public event Action<BaseBuffObject> OnBuffRemoved;
    public event Action<BaseBuffObject> OnBuffUpdated;

    void OnDestroy()
    {
        _buffList.Clear();
        _buffIdDictionary.Clear();
        _newBuffList.Clear();
        _deleteBuffList.Clear();
    }

    void Update()
    {
        for (int i = 0; i < _newBuffList.Count; i++)
        {
            var buff = _newBuffList[i];
            var key = new BuffKeyTuple(buff.BuffType, buff.SourceId);
            // cannot stack with same type
            if (_buffList.ContainsKey(key))
            {
                // A repeat of an existing key only refreshes the held buff's lifetime and value;
                // the new object is neither begun nor indexed by its id.
                _buffList[key].BuffLifeTime = buff.BuffLifeTime;
                _buffList[key].BuffValue = buff.BuffValue;

                if (OnBuffUpdated != null)
                    OnBuffUpdated(_buffList[key]);

                continue;
            }

            _buffIdDictionary[buff.Id] = buff;
            _buffList[key] = buff;
            buff.BeginBuff();

            if (OnBuffAdded != null)
                OnBuffAdded(buff);

            Logger.LogFormat("really add buff, id={0}, type={1}", buff.Id, buff.BuffType);
        }
        _newBuffList.Clear();

        foreach (var kv in _buffList)
        {
            // time decrement
            kv.Value.BuffLifeTime -= Time.deltaTime;
            kv.Value.DoUpdate();

            // Expired buffs are collected first because removing from _buffList inside this
            // foreach would break the enumeration.
            if (kv.Value.BuffLifeTime <= 0f)
            {
                // DoUpdate has already run for this buff this frame, so it gets one last update
                // before EndBuff.
                _deleteBuffList.Add(kv.Value);
            }
        }

        foreach (var buff in _deleteBuffList)
        {
            buff.EndBuff();

            if (OnBuffRemoved != null)
                OnBuffRemoved(buff);

            Logger.LogFormat("really remove buff, id={0}, type={1}", buff.Id, buff.BuffType);
            _buffList.Remove(new BuffKeyTuple(buff.BuffType, buff.SourceId));
            _buffIdDictionary.Remove(buff.Id);
        }
        _deleteBuffList.Clear();
    }

    /// <summary>
    /// Null is ignored; a queued buff becomes visible to GetBuff only after the next Update.
    /// </summary>
    public void AddBuff(BaseBuffObject buff)
    {
        if (buff == null)
            return;

        _newBuffList.Add(buff);
    }

    public void CleanAllBuffs()
    {
        foreach (var kv in _buffList)
        {
            kv.Value.BuffLifeTime = 0f;
        }
    }

    public void RemoveBuff(int id)
    {
        var b = GetBuff(id);
        if (b == null)
        {
            return;
        }

        Logger.LogFormat("try remove buff, id={0}, type={1}", b.Id, b.BuffType);
        // Zero lifetime goes negative after the next frame's decrement, so the buff ends there.
        b.BuffLifeTime = 0f;
    }

    public BaseBuffObject GetBuff(int id)
    {
        BaseBuffObject buff;
        _buffIdDictionary.TryGetValue(id, out buff);
        return buff;
    }
}
