/*
 * Wraps pooled scene objects in containers and tracks them by prefab id. ItemObjectContainer holds
 * the object, its timers and a use flag, and Init must run before Reset or Return because it
 * assigns ItemObject. SyncObjectContainer adds a LidgrenTransformSnapShot that starts syncing when
 * marked used and stops on return, and the bomb and throwing containers forward reset and return
 * to their controllers. ObjectContainerManager keeps one set of containers per prefab id and finds
 * the container holding a given object, stopping its sync.
 */
using System.Collections.Generic;
using GameServer.ServerGameEngine.Network.Client;
using UnityEngine;

public class ItemObjectContainer : IResetable
{
    protected bool _isUsed = false;
    /// <summary>
    /// Timer keeps the duration given to Init; LeftTime starts equal to it and is settable, so it
    /// can count down while Timer stays fixed.
    /// </summary>
    public float Timer { get; private set; }

    public float LeftTime { get; set; }
    

    public bool IsUsed
    {
        get { return _isUsed; }
        set
        {
            _isUsed = value;
        }
    }

    public bool NeedTimer { get; set; }

    public GameObject ItemObject { get; set; }

    public virtual void Init(GameObject obj, float time)
    {
        Timer = LeftTime = time;
        ItemObject = obj;
        _isUsed = false;
        NeedTimer = false;
    }

    /// <summary>
    /// Only reactivates the object; Return deactivates it, so the two bracket each use.
    /// </summary>
    public void Reset(object obj)
    {
        ItemObject.SetActive(true);
    }

    /// <summary>
    /// Clears NeedTimer and the flag through the base IsUsed, then hides the object.
    /// </summary>
    public virtual void Return()
    {
        NeedTimer = false;
        IsUsed = false;
        ItemObject.SetActive(false);
    }

    public GameObject GetGameObject()
    {
        return ItemObject;
    }
}

public class SyncObjectContainer : ItemObjectContainer, IResetable
{
    private LidgrenTransformSnapShot _snapShot;
    /// <summary>
    /// Hides the base property with new, so only code holding a SyncObjectContainer-typed reference
    /// reaches this setter; base-typed references and ItemObjectContainer.Return set the plain
    /// flag.
    /// </summary>
    public new bool IsUsed
    {
        get { return _isUsed; }
        set {
            _isUsed = value;
            // False hides the object; true only starts snapshot sync and does not activate the
            // object, which Reset does.
            if (!_isUsed)
            {
                ItemObject.SetActive(value);
            }
            else if (_snapShot != null)
            {
                _snapShot.StartSync = value;
            }
        }
    }

    public override void Init(GameObject obj, float time)
    {
        base.Init(obj, time);
        // The snapshot component may be absent, hence the null checks wherever it is used.
        _snapShot = obj.GetComponent<LidgrenTransformSnapShot>();
    }

    public void StopSync()
    {
        if (_snapShot != null)
        {
            _snapShot.StartSync = false;
        }
    }

    public override void Return()
    {
        // Sync stops before base.Return hides the object.
        if (_snapShot != null)
        {
            _snapShot.StartSync = false;
        }
        base.Return();
    }
}

public class BombObjectContainer : SyncObjectContainer, IResetable
{
    private BombController _controller;

    public void Init(GameObject obj, float time)
    {
        base.Init(obj, time);
        // Relies on the base Init having set ItemObject first.
        _controller = ItemObject.GetComponent<BombController>();
    }

    public override void Return()
    {
        // Sync is stopped and the object hidden before the controller's own Return runs.
        base.Return();
        _controller.Return();
    }

    /// <summary>
    /// Explicit implementation: calls through IResetable, such as ObjectPool.New's Reset, run the
    /// controller reset and then the base Reset that reactivates the object.
    /// </summary>
    void IResetable.Reset(object obj)
    {
        _controller.Reset(obj);
        Reset(obj);
    }
}

public class ThrowingObjectContainer : SyncObjectContainer, IResetable
{
    private ThrowingObjectController _controller;

    public void Init(GameObject obj, float time)
    {
        base.Init(obj, time);
        _controller = ItemObject.GetComponent<ThrowingObjectController>();
    }

    void IResetable.Reset(object obj)
    {
        _controller.OnReset(obj);
        Reset(obj);
    }

    public override void Return()
    {
        base.Return();
        // After sync stops and the object is hidden, the controller is told to hide as well.
        _controller.NeedHide(true);
    }
}


public class ObjectContainerManager : MonoBehaviour
{
    public static ObjectContainerManager Instance { get; private set; }

    public Dictionary<uint, HashSet<ItemObjectContainer>> ItemContainerDict = new Dictionary<uint, HashSet<ItemObjectContainer>>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    
    private void OnDestroy()
    {
        foreach (var set in ItemContainerDict.Values)
        {
            set.Clear();
        }
        ItemContainerDict.Clear();
    }

    /// <summary>
    /// Creates the set for a prefab id on first use; adding the same container twice keeps one
    /// copy.
    /// </summary>
    public void AddContainer(uint prefabId, ItemObjectContainer container)
    {
        HashSet<ItemObjectContainer> containerSet = null;
        if (!ItemContainerDict.TryGetValue(prefabId, out containerSet) || containerSet == null)
        {
            containerSet = new HashSet<ItemObjectContainer>();
            ItemContainerDict.Add(prefabId, containerSet);
        }
        containerSet.Add(container);
    }

    /// <summary>
    /// Scans the prefab's set for the container wrapping obj and stops its sync if it is a
    /// SyncObjectContainer. Returns null when obj is null, the prefab id is unknown or nothing
    /// matches; the match stays in the set.
    /// </summary>
    public ItemObjectContainer ResetContainer(uint prefabId, GameObject obj)
    {
        ItemObjectContainer rlt = null;
        if (obj != null)
        {
            HashSet<ItemObjectContainer> containerSet = null;
            if (ItemContainerDict.TryGetValue(prefabId, out containerSet))
            {
                foreach (var container in containerSet)
                {
                    if(container.ItemObject == obj)
                    {
                        if (container is SyncObjectContainer)
                        {
                            ((SyncObjectContainer)container).StopSync();
                        }
                        rlt = container;
                        break;
                    }
                    
                }
            }
        }
        return rlt;
    }
}
