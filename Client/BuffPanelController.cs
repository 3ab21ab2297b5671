/*
 * Keeps one icon per buff type inside BuffPanel. AddBuff creates an icon from Prefabs/Buff for the
 * types it accepts and sets its sprite and value text; UpdateBuff rewrites only the value text;
 * RemoveBuff destroys the icon and its entry. BuffTypeList, mapping each type to its live icon, is
 * the only record of what is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuffPanelController : MonoBehaviour
{
    #region Public Fields

    public GameObject BuffPanel;

    public Dictionary<BuffType, GameObject> BuffTypeList = new Dictionary<BuffType, GameObject>();

    #endregion

    private GameObject _prefab;

    private void Start()
    {
        // Loaded in Start, so AddBuff depends on Start having run first.
        _prefab = Resources.Load<GameObject>("Prefabs/Buff");
    }

    #region Public Methods and Operators

    public void AddBuff(BaseBuffObject buffObject)
    {
        BuffType type = buffObject.BuffType;
        Logger.Log("Buff type" + type);
        // The range check relies on BuffType's declaration order: every type from SlowDownBuff to
        // PowerArmorBuff, plus the three named types, gets an icon, and any other type is ignored.
        if ((type >= BuffType.SlowDownBuff && type <= BuffType.PowerArmorBuff)
            || type == BuffType.AutoHpGenBuff
            || type == BuffType.SpeedUpBuff || type == BuffType.SpeedDownBuff)
        {
            GameObject curBuffGo = null;

            // An existing live icon for the type means the call changes nothing. A destroyed icon
            // (Unity null) is replaced, and its entry is overwritten further down.
            if (!BuffTypeList.TryGetValue(type, out curBuffGo)
                || curBuffGo == null)
            {
                // add
                curBuffGo = Instantiate(_prefab);
                BuffController buffController = curBuffGo.GetComponent<BuffController>();
                Image buffIcon = buffController.BuffIcon;
                buffController.BuffTime = buffObject.BuffLifeTime;
                buffController.IsTimeBuff = buffObject.HasDuration;

                Text buffValue = curBuffGo.GetComponentInChildren<Text>();
                // The value is truncated: 3.9 shows "3", while 1.0 or 0.7 shows no number at all.
                int intValue = (int) buffObject.BuffValue;
                if (intValue > 1)
                {
                    buffValue.text = string.Format("{0}", intValue);
                }
                else
                {
                    buffValue.text = string.Empty;
                }

                // The icon comes from a Resources prefab named after the enum value's text, and
                // its Image sprite is copied.
                Image icon = Resources.Load<Image>(string.Format("Prefabs/Buffs/{0}", type));
                buffIcon.sprite = icon.sprite;

                curBuffGo.transform.SetParent(BuffPanel.transform);
                // SetParent keeps world scale by default, so the local scale is reset to one under
                // the panel.
                curBuffGo.transform.localScale = Vector3.one;

                BuffTypeList[type] = curBuffGo;
            }
        }
    }

    public void RemoveBuff(BaseBuffObject buffObject)
    {
        BuffType type = buffObject.BuffType;

        GameObject curBuffGo = null;
        if (BuffTypeList.TryGetValue(type, out curBuffGo))
        {
            DestroyImmediate(curBuffGo);

            // Removing the entry lets a later AddBuff of the same type create a fresh icon.
            BuffTypeList.Remove(type);
        }
    }

    /// <summary>
    /// Only the number text changes, using the same truncation rule as AddBuff; types with no icon
    /// are ignored.
    /// </summary>
    public void UpdateBuff(BaseBuffObject buffObject)
    {
        BuffType type = buffObject.BuffType;

        GameObject currentBuff = null;

        if (BuffTypeList.TryGetValue(type, out currentBuff))
        {
            Text buffValue = currentBuff.GetComponentInChildren<Text>();
            int intValue = (int) buffObject.BuffValue;
            if (intValue > 1)
            {
                buffValue.text = string.Format("{0}", intValue);
            }
            else
            {
                buffValue.text = string.Empty;
            }
        }
    }

    #endregion
}
