/*
 * Keeps one object pool per prefab id to reuse item objects. Each pool is stored as object and
 * cast back to ObjectPool<T>, so a given prefab id must always be used with the same T.
 * FetchItemObject takes an object from the pool and instantiates the prefab only when the pooled
 * script has no GameObject yet. ResetItemObject returns the object to its pool after a delay
 * through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemObjectManager : MonoBehaviour {

    public static ItemObjectManager Instance { get; private set; }

    public Dictionary<uint, object> ObjectMemPool = new Dictionary<uint, object>();

    public ItemObjectManager()
    {    
    }

    private void Awake()
    {
        // The first instance to wake wins, and later ones do not replace it.
        if (Instance == null)
        {
            Instance = this;
        }
    }

	private void OnDestroy()
	{
		ObjectMemPool.Clear();
	}
	public T FetchItemObject<T>(uint prefabId, GameObject prefab, Vector3 position) where T : class, IResetable, new()
    {
        GameObject gameObject = null;
        T itemObjectScript = null;
        object itemObjectPool = null;
        if (!ObjectMemPool.TryGetValue(prefabId, out itemObjectPool) || itemObjectPool == null)
        {
            // The pool is created lazily on the first fetch for this prefab id.
            itemObjectPool = new ObjectPool<T>(0, null, (t, o) => { });
            ObjectMemPool.Add(prefabId, itemObjectPool);
        }

        itemObjectScript = (itemObjectPool as ObjectPool<T>).New(position);
        gameObject = itemObjectScript.GetGameObject();
        // A script without a GameObject is new, so the prefab is instantiated and bound;
        // containers are registered with ObjectContainerManager only at this point.
        if (gameObject == null)
        {
            gameObject = Instantiate(prefab, Vector2.zero, Quaternion.identity) as GameObject;
            itemObjectScript.Init(gameObject, 0f);

            // 对象容器类
            var itemContainer = itemObjectScript as ItemObjectContainer;
            if (itemContainer != null)
            {
                ObjectContainerManager.Instance.AddContainer(prefabId, itemContainer);
            }
        }
        gameObject.transform.position = position;

        return itemObjectScript;
    }

    public void ResetItemObject<T>(uint prefabId, T obj, float waitTime) where T : class, IResetable, new()
    {
        StartCoroutine(ResetItemTask(prefabId, obj, waitTime));
    }

    IEnumerator ResetItemTask<T>(uint prefabId, T obj, float waitTime) where T : class, IResetable, new()
    {
        // If no pool exists yet for prefabId, the object is not stored anywhere.
        yield return new WaitForSeconds(waitTime);

        object itemObjectPool = null;
        if (ObjectMemPool.TryGetValue(prefabId, out itemObjectPool))
        {
            (itemObjectPool as ObjectPool<T>).Store(obj);
        }
    }
}
