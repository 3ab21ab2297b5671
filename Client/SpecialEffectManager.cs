/*
 * Pools effect objects loaded from resources, keyed by resource path, and frees each one when its
 * timer runs out. FindProperEffect hands out a free pooled object, or creates one while the key
 * holds fewer than MaxListCount. The play methods place it, start its animation or particles, and
 * mark it used with a timer. Update counts the timers down and calls ReturnEffectObject, which
 * only marks the object free. Separate pools keyed by effect name hand out ParticleEffectObject
 * instances built by InitiateEffectObject. Both paths share one prefab cache, and CleanResource
 * empties the caches and pools.
 */
using System;
using System.Collections.Generic;
using Code.Control;
using UnityEngine;
using Spine.Unity;
using Assets.Code.Settings;
using Random = UnityEngine.Random;

public class SpecialEffectManager : MonoBehaviour
{
    /// <summary>
    /// Cap on pooled objects per resource key; once it is reached and no object is free, play calls
    /// skip the effect.
    /// </summary>
    [NonSerialized]public static int MaxListCount = 20;
    public static SpecialEffectManager Instance { get; private set; }
    public GameObject FireJetTrailParticle;
    public GameObject OctopusTrailParticle;
    public GameObject NormalItemTrailParticle;
    public GameObject GiftBoxTrailParticle;
    public GameObject GiftBoxStarParticle;
    
    List<CollidePair> _collidePairList = new List<CollidePair>();

    Dictionary<string, GameObject> _prefabDict = new Dictionary<string, GameObject>();
    
    List<GameObject> _effectPool = new List<GameObject>();
    Dictionary<string, List<EffectObject>> _objectDict = new Dictionary<string, List<EffectObject>>();
    Dictionary<string, ObjectPool<ParticleEffectObject>> _specialEffectPool = new Dictionary<string, ObjectPool<ParticleEffectObject>>(); 

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Update()
    {
        foreach (List<EffectObject> list in _objectDict.Values)
        {
            // Entries whose object was destroyed elsewhere are pruned first; i steps back and j is
            // refreshed so no entry is skipped. This must come before the foreach below, which
            // cannot remove items while it enumerates.
            for (int i = 0,j = list.Count; i < j; i++)
            {
                if (list[i].Effect == null)
                {
                    list.RemoveAt(i);
                    i--;

                    j = list.Count;
                }
            }

            foreach (EffectObject effectObject in list)
            {
                if (!effectObject.IsUsed)
                {
                    continue;
                }

                effectObject.Timer -= Time.deltaTime;
                // A timer of 2 from PlayEffect frees the object after about two seconds of frames.
                if (effectObject.Timer < 0)
                {
                    ReturnEffectObject(effectObject);
                }
            }
        }
    }
    
    /// <summary>
    /// Freeing leaves the object active and in place. It only stops the countdown, turns off the
    /// canvas controller PlayEffectOn may have enabled, and resets the timer.
    /// </summary>
    public void ReturnEffectObject(EffectObject effectObject)
    {
        if (!effectObject.IsUsed)
        {
            return;
        }

        effectObject.IsUsed = false;
        var canvasViewController = effectObject.Effect.GetComponent<BattleObjectCanvasViewController>();
        if (canvasViewController != null)
        {
            canvasViewController.enabled = false;
        }

        effectObject.Timer = 2;
    }

    /// <summary>
    /// Destroys every object in the resource-keyed pools and forgets the cached prefabs and
    /// particle pools, so later requests load and instantiate again.
    /// </summary>
    public void CleanResource()
    {
        _prefabDict.Clear();
        
        foreach (List<EffectObject> list in _objectDict.Values)
        {
            foreach (EffectObject effectObject in list)
            {
                Destroy(effectObject.Effect);
            }
            
            list.Clear();
        }
        
        _specialEffectPool.Clear();
        _objectDict.Clear();
    }

    public void PlayCollideEffect(Vector2 pos, GameObject player)
    {
        RangeEventController.Instance.SendGlobalEffectEvent("CollideEffect", pos, "hit", player.transform.position);      
        RangeEventController.Instance.SendSoundEvent("Collide", player.transform.position);
    }

    private EffectObject FindProperEffect(string key)
    {
        List<EffectObject> objectList = null;
        if (!_objectDict.TryGetValue(key, out objectList))
        {
            objectList = new List<EffectObject>();
            _objectDict.Add(key, objectList);
        }

        int count = objectList.Count;
        for (int i = 0; i < count; i++)
        {
            if (objectList[i].IsUsed)
            {
                continue;
            }

            // A destroyed object is skipped but still counts toward the cap until Update prunes
            // it.
            if (objectList[i].Effect == null)
            {
                continue;
            }

            return objectList[i];
        }

        if (count >= MaxListCount)
        {
            return null;
        }

        GameObject prefab = null;
        if (!_prefabDict.TryGetValue(key, out prefab))
        {
            prefab = Resources.Load<GameObject>(key);
            _prefabDict.Add(key, prefab);
        }

        // Random.Range with int arguments excludes the upper bound, so the Z rotation is a whole
        // number from 0 to 179 degrees. The new entry starts unused until the calling play method
        // marks it used.
        GameObject effect = Instantiate(prefab, Vector2.zero, Quaternion.Euler(0, 0, Random.Range(0, 180)));
        EffectObject newEffect = new EffectObject() {IsUsed = false, Effect = effect};
        objectList.Add(newEffect);
        return newEffect;
    }

    public void PlayEffect(string effectName, Vector2 pos, string animationName = null)
    {
        var key = GameSettings.ResourcePrefabsPath + effectName;
        EffectObject objectInfo = FindProperEffect(key);
        if (objectInfo == null)
        {
            return;
        }
        
        var effect = objectInfo.Effect;
        // Plays on Spine track 0 without looping; if the object has no SkeletonAnimation, this
        // throws.
        if (animationName != null)
        {
            SkeletonAnimation skeletonAnimation = effect.GetComponent<SkeletonAnimation>();
            skeletonAnimation.state.SetAnimation(0, animationName, false);
        }

        // Detaching first makes pos a world position even if the object was last used under a
        // parent.
        effect.transform.SetParent(null);
        effect.transform.position = pos;
        objectInfo.Timer = 2;
        objectInfo.IsUsed = true;
    }

    public EffectObject PlayEffectOn(string effectName, GameObject parent, string animationName = null, float timer = 2, bool canRotate = true, float scale = 1.0f)
    {
        var key = GameSettings.ResourcePrefabsPath + effectName;
        EffectObject objectInfo = FindProperEffect(key);
        if (objectInfo == null)
        {
            return objectInfo;
        }
        
        GameObject effect = objectInfo.Effect;
        if (animationName != null)
        {
            SkeletonAnimation skeletonAnimation = effect.GetComponent<SkeletonAnimation>();
            skeletonAnimation.state.SetAnimation(0, animationName, false);
        }

        effect.transform.SetParent(parent.transform);
        effect.transform.localScale = new Vector3(scale, scale, scale);
        effect.transform.localPosition = new Vector3(0, 0, 0);
        objectInfo.Timer = timer;
        objectInfo.IsUsed = true;

        // The canvas controller is added the first time it is needed and re-enabled on reuse,
        // since ReturnEffectObject disables it.
        if (!canRotate)
        {
            var battleObjectCanvasViewController = effect.GetComponent<BattleObjectCanvasViewController>();
            if (battleObjectCanvasViewController == null)
            {
                effect.AddComponent<BattleObjectCanvasViewController>();
            }
            else
            {
                battleObjectCanvasViewController.enabled = true;
            }
        }

        return objectInfo;
    }
    
    public EffectObject PlayParticalEffect(string effectName, Vector2 pos, float timer = 2, GameObject parent = null)
    {
        var key = GameSettings.ResourcePrefabsPath + "Particles/" + effectName;
        EffectObject objectInfo = FindProperEffect(key);
        if (objectInfo == null)
        {
            return null;
        }
        
        // Without a parent the object only moves to pos and keeps whatever parent it already had.
        if (parent != null)
        {
            objectInfo.Effect.transform.SetParent(parent.transform);
            objectInfo.Effect.transform.localScale = Vector3.one;
            objectInfo.Effect.transform.localPosition = Vector3.zero;
        }
        else
        {
            objectInfo.Effect.transform.position = pos;
        }
            
        objectInfo.Timer = timer;
        objectInfo.IsUsed = true;
        GameObject effect = objectInfo.Effect;
        ParticleSystem particleSystem = effect.GetComponent<ParticleSystem>();
        if (particleSystem != null)
        {
            particleSystem.Play();
        }
        
        return objectInfo;
    }

    public ParticleEffectObject GetEffect(string effectName)
    {
        ObjectPool<ParticleEffectObject> systemList;
        // Each effect name gets its own pool on the first request, and that pool is given
        // InitiateEffectObject.
        if (!_specialEffectPool.TryGetValue(effectName, out systemList))
        {
            systemList = new ObjectPool<ParticleEffectObject>(10, null, InitiateEffectObject);
            _specialEffectPool.Add(effectName, systemList);
        } 
        
        return systemList.New(effectName);
    }

    public void ReturnParticleEffect(ParticleEffectObject obj)
    {
        ObjectPool<ParticleEffectObject> systemList;
        // An object whose name has no pool is ignored, as happens after CleanResource has cleared
        // the pools.
        if (!_specialEffectPool.TryGetValue(obj.EffectName, out systemList))
        {
            return;
        }
        systemList.Store(obj);
    }

    /// <summary>
    /// effectName must be a string because of the cast below; the prefab cache is shared with
    /// FindProperEffect under the same Particles/ key.
    /// </summary>
    private void InitiateEffectObject(ParticleEffectObject obj, object effectName)
    {
        var key = GameSettings.ResourcePrefabsPath + "Particles/" + effectName;
        GameObject objectPrefab = null;
        if (!_prefabDict.TryGetValue(key, out objectPrefab))
        {
            objectPrefab = Resources.Load<GameObject>(key);
            _prefabDict.Add(key, objectPrefab);
        }
        obj.Effect = Instantiate(objectPrefab);
        
        obj.EffectName = (string)effectName;
        obj.Particle = obj.Effect.GetComponent<ParticleSystem>();
    }
}
