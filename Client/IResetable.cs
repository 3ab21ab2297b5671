/*
 * Declares a contract for resettable objects that can hand back their GameObject.
 */
using UnityEngine;

public interface IResetable
{
    void Init(GameObject obj, float time);

    void Return();

    void Reset(object obj);

    GameObject GetGameObject();
}
