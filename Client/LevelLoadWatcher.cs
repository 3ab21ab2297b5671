/*
 * Announces "BattlePlayerLoaded" through GlobalEvent once, when this object starts in the loaded
 * scene.
 */
#region

using Assets.Code.Core;
using UnityEngine;

#endregion

public class LevelLoadWatcher : MonoBehaviour
{
    #region Methods

    private void Start()
    {
        GlobalEvent.Instance.SendEvent("BattlePlayerLoaded", this, null);
    }

    private void Update()
    {
    }

    #endregion
}
