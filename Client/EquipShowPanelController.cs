/*
 * Builds and manages an item catalogue panel with two modes. Check mode lists owned skill items
 * and level-1 locked items in two grids. Switch mode lists only the items that could go into a
 * given slot. Start loads the button prefab, fills both check grids, sizes them from their row
 * counts and enters check mode; a delayed coroutine then refreshes the random and selected
 * markers. HandlePrepareSwitch picks the mode, and after the grids get a short layout delay,
 * HandleShowInfo scrolls to the chosen item and opens it. OnShowInfo keeps only the clicked button
 * at full width and raises OnSwitchAction when a switch-mode button is picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using UnityEngine;
using UnityEngine.UI;

public class EquipShowPanelController : MonoBehaviour
{
    public Text Title;
    public Image Title1;
    public Image Title2;
    public GameObject SwitchPanel;
    public LayoutElement SwitchLayoutElement;
    public Transform SwitchTransform;
    public MyGridLayoutGroup SwitchGroup;
    public RectTransform SwitchContent;
    public GameObject CheckPanel;
    public LayoutElement OwnedLayoutElement;
    public LayoutElement LockedLayoutElement;
    public Transform OwnedTransform;
    public Transform LockedTransform;
    public MyGridLayoutGroup OwnedGroup;
    public MyGridLayoutGroup LockedGroup;
    public RectTransform Content;

    /// <summary>
    /// Set only in HandlePrepareSwitch. It decides which list and content HandleShowInfo scrolls
    /// and whether OnShowInfo accepts a click.
    /// </summary>
    public EquipShowModeType ModeType
    {
        get { return _modeType; }
    }

    /// <summary>
    /// Item that gets the selected marker in ShowButtonsUpdate. HandlePrepareSwitch overwrites it,
    /// and an accepted switch-mode click updates it.
    /// </summary>
    public int CurrentSelectedItemId;

    private List<BigInfoButtonController> _switchButtonList = new List<BigInfoButtonController>();
    private List<BigInfoButtonController> _ownedButtonList = new List<BigInfoButtonController>();
    private List<BigInfoButtonController> _lockedButtonList = new List<BigInfoButtonController>();
    private GameObject _ownedPrefab;
    private GameObject _lockedPrefab;
    private EquipShowModeType _modeType;


    private void Start()
    {
        // Both prefab fields load the same BigInfoButton resource; owned and locked buttons differ
        // only in their parent and group.
        _ownedPrefab = Resources.Load("Prefabs/UI/BigInfoButton") as GameObject;
        _lockedPrefab = Resources.Load("Prefabs/UI/BigInfoButton") as GameObject;
        LoadEquips();
        // Starts in check mode with item id 0, so nothing is scrolled to or opened unless some
        // button carries id 0.
        HandlePrepareSwitch(false);
    }

    private void LoadEquips()
    {
        LoadCurrentLevelInfo();
        LoadLockInfo();
        // The marker refresh runs 0.2 s later, after both check grids have been filled.
        StartCoroutine(DelayStart());
    }

    private IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(0.2f);
        ShowButtonsUpdate();
    }


    private void LoadCurrentLevelInfo()
    {
        // Creates one button per entry in the skill item dictionary. Each sits under OwnedGroup,
        // whose widths OnShowInfo later applies.
        var itemDic = SkillItemManager.Instance.SkillItemDictionary;

        float contentHeight = 60;
        float itemHeight = OwnedGroup.cellSize.y;
        float spaceHeight = OwnedGroup.spacing.y;
        int column = OwnedGroup.constraintCount;

        foreach (SkillItemInfoTemplate infoItem in itemDic.Values)
        {
            var item = Instantiate<GameObject>(_ownedPrefab);
            var con = item.GetComponent<BigInfoButtonController>();
            //increase content
            string level = "等级" + infoItem.Level;
            ItemInfoTemplate template;
            TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(infoItem.ItemId,out template);
            con.UpdateUI(level, infoItem.Name, infoItem.Description, template.Icon);
            con.MyGroup = OwnedGroup;
            con.ItemId = infoItem.ItemId;
            item.transform.SetParent(OwnedTransform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            con.OnClickAction += OnShowInfo;
            _ownedButtonList.Add(con);
        }
        // The height is a 60-unit header plus rows rounded up by column count. Example: 7 items in
        // 3 columns gives (6/3 + 1) = 3 rows. With no items, -1/column truncates to 0, so one
        // empty row is still counted.
        contentHeight += ((itemDic.Values.Count - 1) / column + 1) * (itemHeight + spaceHeight);
        OwnedLayoutElement.preferredHeight = contentHeight;
    }

    private void LoadLockInfo()
    {
        var itemDic = SkillItemManager.Instance.SkillItemDictionary;

        float contentHeight = 60;
        float itemHeight = LockedGroup.cellSize.y;
        float spaceHeight = LockedGroup.spacing.y;
        int column = LockedGroup.constraintCount;

        // Walks every item template and keeps skill items that have no entry in the skill item
        // dictionary under their converted skill id.
        foreach (KeyValuePair<int, ItemInfoTemplate> keyValuePair in TemplateDataManager.ItemTemplateManager.ItemDictionary)
        {
            var itemInfo = keyValuePair.Value;
            if (itemInfo.Type == ItemType.SkillItem)
            {
                SkillItemInfoTemplate slotTemp = null;
                if (!itemDic.TryGetValue(SkillItemManager.ToSkillId(itemInfo.ItemId), out slotTemp))
                {
                    var skillItemInfo = TemplateDataManager.SkillItemInfoTemplateManager.GetByItemId(itemInfo.ItemId);
                    // Only templates at Level 1 become locked buttons.
                    if (skillItemInfo.Level == 1)
                    {
                        var item = Instantiate<GameObject>(_lockedPrefab);
                        var con = item.GetComponent<BigInfoButtonController>();
                        string level = "等级" + skillItemInfo.Level;
                        con.MyGroup = LockedGroup;
                        con.ItemId = skillItemInfo.ItemId;
                        ItemInfoTemplate template;
                        TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(skillItemInfo.ItemId, out template);
                        con.UpdateUI(level, skillItemInfo.Name, skillItemInfo.Description, template.Icon);
                        item.transform.SetParent(LockedTransform);
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = Vector3.zero;
                        con.OnClickAction += OnShowInfo;
                        _lockedButtonList.Add(con);
                    }
                }
            }
        }
        // Uses the number of locked buttons actually created, with the same rounding and one-row
        // minimum as the owned grid.
        int count = _lockedButtonList.Count;
        contentHeight += ((count - 1) / column + 1) * (itemHeight + spaceHeight);
        LockedLayoutElement.preferredHeight = contentHeight;
    }


    /// <summary>
    /// Called by every button click and by HandleShowInfo. In switch mode, clicks on owned or
    /// locked buttons are cleared and ignored, while an accepted click records the id and notifies
    /// OnSwitchAction. After that, a button with IsClicked set is widened. Every button in all
    /// three lists, apart from a clicked button that is still on, is cleared and shrunk to its
    /// group's minimum width.
    /// </summary>
    private void OnShowInfo(BigInfoButtonController controller)
    {
        if (_modeType == EquipShowModeType.SwitchType)
        {
            //only use switchButtonlist
            bool flag = false;
            foreach (BigInfoButtonController conBase in _switchButtonList)
            {
                if (conBase == controller)
                {
                    flag = true;
                    break;
                }
            }

            if (!flag)
            {
                controller.IsClicked = false;
                return;
            }
            
            CurrentSelectedItemId = controller.ItemId;
            // Raised before any widths change, with CurrentSelectedItemId already updated.
            if (OnSwitchAction != null)
            {
                OnSwitchAction(controller.ItemId);
            }

        }

        if (controller.IsClicked)
        {
            controller.ChangeWidth(controller.MyGroup.DefaultWidth);
        }

        foreach (BigInfoButtonController conBase in _switchButtonList)
        {
            // The second test also collapses the clicked button itself when its IsClicked is off.
            if ((conBase != controller) ||
                (conBase == controller && !controller.IsClicked))
            {
                conBase.IsClicked = false;
                conBase.ChangeWidth(SwitchGroup.MinWidth);
            }
        }

        foreach (BigInfoButtonController conBase in _ownedButtonList)
        {
            if ((conBase != controller) ||
                (conBase == controller && !controller.IsClicked))
            {
                conBase.IsClicked = false;
                conBase.ChangeWidth(OwnedGroup.MinWidth);
            }
        }

        foreach (BigInfoButtonController conBase in _lockedButtonList)
        {
            if ((conBase != controller) ||
                (conBase == controller && !controller.IsClicked))
            {
                conBase.IsClicked = false;
                conBase.ChangeWidth(LockedGroup.MinWidth);
            }
        }
    }

    /// <summary>
    /// Builds a lookup from slot contents keyed by item id. It marks owned and locked buttons whose
    /// item sits in a Random slot, and marks the one matching CurrentSelectedItemId.
    /// </summary>
    public void ShowButtonsUpdate()
    {
        var slotList = SkillItemManager.Instance.SkillItemSlots.Values.ToList();
        var dict = new Dictionary<int, SkillSlot>();
        foreach (var slot in slotList)
        {
            // Dictionary.Add throws if two slots hold the same item id.
            dict.Add(slot.ItemId, slot);
        }
        foreach (var con in _ownedButtonList)
        {
            SkillSlot slot;
            if (dict.TryGetValue(con.ItemId, out slot))
            {
                if (slot.SlotType == SkillSlotType.Random)
                {
                    con.SetRandomEnable(true);
                }
                else
                {
                    con.SetRandomEnable(false);
                }
            }
            else
            {
                con.SetRandomEnable(false);
            }

            if (con.ItemId == CurrentSelectedItemId)
            {
                con.SetSelectedEnable(true);
            }
            else
            {
                con.SetSelectedEnable(false);
            }
        }
        foreach (var con in _lockedButtonList)
        {
            SkillSlot slot;
            if (dict.TryGetValue(con.ItemId, out slot))
            {
                if (slot.SlotType == SkillSlotType.Random)
                {
                    con.SetRandomEnable(true);
                }
                else
                {
                    con.SetRandomEnable(false);
                }
            }
            else
            {
                con.SetRandomEnable(false);
            }

            if (con.ItemId == CurrentSelectedItemId)
            {
                con.SetSelectedEnable(true);
            }
            else
            {
                con.SetSelectedEnable(false);
            }
        }
        // Switch buttons only get the selected marker, and only in switch mode; their random
        // marker is left as it was.
        if (ModeType == EquipShowModeType.SwitchType)
        {
            foreach (var con in _switchButtonList)
            {
                if (con.ItemId == CurrentSelectedItemId)
                {
                    con.SetSelectedEnable(true);
                }
                else
                {
                    con.SetSelectedEnable(false);
                }
            }
        }
    }

    /// <summary>
    /// Scrolls the content so the row holding itemId sits at the top, then opens that button. Rows
    /// count from zero: in 3 columns the 5th button is in row (5 - 1) / 3 = 1, so the offset is one
    /// cell plus one spacing.
    /// </summary>
    public void HandleShowInfo(int itemId, bool isLocked)
    {
        BigInfoButtonController con = null;
        //计算选项所在位置
        float contentHeight = 0f;
        float itemHeight = OwnedGroup.cellSize.y;
        float spaceHeight = OwnedGroup.spacing.y;
        int column = OwnedGroup.constraintCount;
        int count = 0;

        // Both searches use the owned grid's cell, spacing and column values, even when scanning
        // switch buttons.
        var buttonList = (ModeType == EquipShowModeType.CheckType) ? _ownedButtonList : _switchButtonList;
        var myContent = (ModeType == EquipShowModeType.CheckType) ? Content : SwitchContent;
  

        foreach (var item in buttonList)
        {
            count++;
            if (item.ItemId == itemId)
            {
                count = (count - 1) / column;
                contentHeight += itemHeight * count + spaceHeight * count;
                con = item;
                break;
            }
        }

        
        if (con == null)
        {
            // Reached in either mode when the first list has no match. Locked rows begin below the
            // owned section, at its full preferred height plus 30.
            contentHeight = 30 + OwnedLayoutElement.preferredHeight;

            itemHeight = LockedGroup.cellSize.y;
            spaceHeight = LockedGroup.spacing.y;
            column = LockedGroup.constraintCount;
            count = 0;
            foreach (var item in _lockedButtonList)
            {
                count++;
                if (item.ItemId == itemId)
                {
                    count = (count - 1) / column;
                    contentHeight += itemHeight * count + spaceHeight * count;
                    con = item;
                    break;
                }
            }
        }


        // If no list holds the id, nothing scrolls. Setting IsClicked first makes OnShowInfo widen
        // this button and collapse the others.
        if (con != null)
        {
            Vector2 pos = myContent.anchoredPosition;
            pos.y = contentHeight;
            myContent.anchoredPosition = pos;
            con.IsClicked = true;
            OnShowInfo(con);
        }
    }

    public event Action<int> OnSwitchAction;
    /// <summary>
    /// The selected id and mode are set first because ShowSwitchPanelBy and the delayed
    /// HandleShowInfo both read them.
    /// </summary>
    public void HandlePrepareSwitch(bool isOn, int itemId = 0)
    {
        CurrentSelectedItemId = itemId;
        if (isOn)
        {
            _modeType = EquipShowModeType.SwitchType;
            SwitchPanel.SetActive(true);
            CheckPanel.SetActive(false);
            Title.text = "可替换道具";
            Title1.gameObject.SetActive(false);
            Title2.gameObject.SetActive(true);
            ShowSwitchPanelBy(itemId);
        }
        else
        {
            _modeType = EquipShowModeType.CheckType;
            SwitchPanel.SetActive(false);
            CheckPanel.SetActive(true);
            Title.text = "道具图鉴";
            Title1.gameObject.SetActive(true);
            Title2.gameObject.SetActive(false);
            ShowCheckPanelBy(itemId);
        }
    }

    private void ClearSwitchPanel()
    {
        for (int i = 0; i < _switchButtonList.Count; i++)
        {
            // DestroyImmediate takes the old buttons out of SwitchTransform at once, before the
            // new ones are added under it.
            DestroyImmediate(_switchButtonList[i].gameObject);
        }
        _switchButtonList.Clear();
    }

    private void ShowCheckPanelBy(int itemId)
    {
        StartCoroutine(DelayCallback(new List<MyGridLayoutGroup>(){OwnedGroup, LockedGroup}, itemId, true));
    }

    public void ShowSwitchPanelBy(int itemId)
    {
        //Generate a dict for skill adding state
        ClearSwitchPanel();
        // Same slot lookup as ShowButtonsUpdate, and it also throws on a duplicate item id.
        var slotList = SkillItemManager.Instance.SkillItemSlots.Values.ToList();
        var dict = new Dictionary<int, SkillSlot>();
        foreach (var slot in slotList)
        {
            dict.Add(slot.ItemId, slot);
        }
        var itemDic = SkillItemManager.Instance.SkillItemDictionary;

        float contentHeight = 30;
        float itemHeight = SwitchGroup.cellSize.y;
        float spaceHeight = SwitchGroup.spacing.y;
        int column = SwitchGroup.constraintCount;

        foreach (SkillItemInfoTemplate infoItem in itemDic.Values)
        {
            SkillSlot slot;
            //Show the current item and items that are not in any slot
            if ((infoItem.ItemId == itemId) || !dict.TryGetValue(infoItem.ItemId, out slot))
            {
                var item = Instantiate<GameObject>(_ownedPrefab);
                var con = item.GetComponent<BigInfoButtonController>();
                //increase content
                string level = "等级" + infoItem.Level;
                ItemInfoTemplate template;
                TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(infoItem.ItemId, out template);
                con.UpdateUI(level, infoItem.Name, infoItem.Description, template.Icon);
                con.MyGroup = SwitchGroup;
                con.ItemId = infoItem.ItemId;
                item.transform.SetParent(SwitchTransform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                // Only switch buttons tint their selection image yellow.
                con.SelectedImage.color = Color.yellow;
                con.OnClickAction += OnShowInfo;
                _switchButtonList.Add(con);
            }
        }


        // The height counts every dictionary entry, not just the buttons shown, so the area can be
        // taller than its filled rows.
        contentHeight += ((itemDic.Values.Count - 1) / column + 1) * (itemHeight + spaceHeight);
        SwitchLayoutElement.preferredHeight = contentHeight;

        StartCoroutine(DelayCallback(new List<MyGridLayoutGroup>() { SwitchGroup }, itemId, false));
    }

    /// <summary>
    /// Starts each grid's own layout refresh coroutine, waits 0.02 s, then opens itemId and
    /// refreshes the markers.
    /// </summary>
    private IEnumerator DelayCallback(List<MyGridLayoutGroup> list, int itemId, bool isLocked)
    {
        foreach (var item in list)
        {
            StartCoroutine(item.DelayUIUpdate());
        }
        yield return new WaitForSeconds(0.02f);
        HandleShowInfo(itemId, isLocked);
        ShowButtonsUpdate();
    }
}
