/*
 * Fills the equipment skill slot panel from SkillItemManager and the item templates, and runs the
 * paid reroll. UpdateEquipSlots fills the owned chosen slots, generates random skills for the rest
 * of the owned range, shows locked slots up to id 2 and fills the random slots with ids 3 to 5.
 * OnRefresh spends the cached price, redraws the slots and raises SkillRandomCount, and the price
 * is recomputed afterwards.
 */
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Code.Settings.TemplateData;

public class EquipSlotPanelController : MonoBehaviour 
{
    public EquipShowPanelController ShowPanelController;
    public List<EquipSlotController> RandomControllerList = new List<EquipSlotController>();
    public List<EquipSlotSelfChosenController> ChosenControllerList = new List<EquipSlotSelfChosenController>();
    public Text TextCoinCostNumber;

    void Start()
    {
        UpdateEquipSlots();
        UpdateCost();
    }

    private void UpdateCost()
    {
        // The price depends on how many rerolls the player has already done; if no template exists
        // for that count, the price falls back to 200.
        var costTemplate = TemplateDataManager.SkillRandomCostTempateManager.GetCost(PlayerSettings.Instance.SkillRandomCount);
        _coinCostNumber = 200;
        if (costTemplate != null)
        {
            _coinCostNumber = costTemplate.Cost.Num;
        }
        if (TextCoinCostNumber != null)
        {
            TextCoinCostNumber.text = _coinCostNumber.ToString();
        }
    }

    private void UpdateEquipSlots()
    {
        // ChosenControllerList is indexed by slot id, so it must hold at least three entries and
        // at least as many entries as there are owned slots.
        int ownedSlotCounter = SkillItemManager.Instance.OwnedSlotCounter;
        int count = 0;
        for (int i = 0; i < ownedSlotCounter; ++i)
        {
            var chosenController = ChosenControllerList[i];
            // Slots are not keyed by slot id, so each slot id needs a linear search; the break
            // stops at the first entry with that id, even if its template is missing.
            foreach (var kv in SkillItemManager.Instance.SkillItemSlots)
            {
                if (kv.Value.SlotId == i)
                {
                    ItemInfoTemplate itemTemp = null;
                    if (kv.Value.ItemInfo != null &&
                        TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(kv.Value.ItemInfo.ItemId, out itemTemp))
                    {
                        chosenController.UpdateEquipSlot(new EquipSelfChosenSlotContext()
                        {
                            ItemId = kv.Value.ItemId,
                            IconName = itemTemp.Icon,
                            Description = itemTemp.Name,
                            LockLevel = 0,
                            IsLocked = false,
                        });
                        chosenController.ShowPanelController = ShowPanelController;
                        chosenController.SlotPanelController = this;
                        chosenController.SlotId = i;
                        // count tracks how many owned slots were filled, not which ones.
                        count++;
                    }
                    break;
                }
            }
        }
        // Starts at the fill count, so only the tail of the owned range gets freshly generated
        // skills: with 3 owned slots and slots 0 and 1 found, count is 2 and only slot 2 is
        // generated. A failed generation or a missing template leaves that controller unchanged.
        for (int i = count; i < ownedSlotCounter; ++i)
        {
            var generateSkillSlot = SkillItemManager.Instance.GenerateRandomSkillAt(i);
            ItemInfoTemplate itemTemp = null;
            if (generateSkillSlot == null || generateSkillSlot.ItemInfo == null ||
                !TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(generateSkillSlot.ItemInfo.ItemId, out itemTemp))
                continue;
            var chosenController = ChosenControllerList[i];
            chosenController.UpdateEquipSlot(new EquipSelfChosenSlotContext()
            {
                ItemId = generateSkillSlot.ItemId,
                IconName = itemTemp.Icon,
                Description = itemTemp.Name,
                LockLevel = 0,
                IsLocked = false,
            });
            chosenController.ShowPanelController = ShowPanelController;
            chosenController.SlotPanelController = this;
            chosenController.SlotId = i;
        }

        // Slot ids from OwnedSlotCounter up to 2 are shown locked, with the lock icon and the
        // unlock level from UnlockLevels; a slot id with no entry is left untouched.
        for (int i = ownedSlotCounter; i < 3; ++i)
        {
            var chosenController = ChosenControllerList[i];
            foreach (var kv in SkillItemManager.Instance.SkillItemSlots)
            {
                if (kv.Value.SlotId == i)
                {
                    chosenController.UpdateEquipSlot(new EquipSelfChosenSlotContext()
                    {
                        ItemId = kv.Value.ItemId,
                        IconName = "icon_lock",
                        Description = string.Empty,
                        LockLevel = SkillItemManager.UnlockLevels[i],
                        IsLocked = true,
                    });
                    chosenController.ShowPanelController = ShowPanelController;
                    chosenController.SlotPanelController = this;
                    chosenController.SlotId = i;
                    break;
                }
            }
        }

        // Slot ids 3 to 5 are the random slots and map to RandomControllerList indices 0 to 2.
        for (int i = 3; i < 3 + 3; ++i)
        {
            var randomController = RandomControllerList[i - 3];
            foreach (var kv in SkillItemManager.Instance.SkillItemSlots)
            {
                if (kv.Value.SlotId == i)
                {
                    ItemInfoTemplate itemTemp = null;
                    if (kv.Value.ItemInfo != null &&
                        TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(kv.Value.ItemInfo.ItemId, out itemTemp))
                    {
                        randomController.UpdateEquipSlot(new EquipSlotContext()
                        {
                            ItemId = kv.Value.ItemId,
                            IconName = itemTemp.Icon,
                            Description = itemTemp.Name
                        });
                        randomController.ShowPanelController = ShowPanelController;
                        randomController.SlotPanelController = this;
                        randomController.SlotId = i;
                    }
                    break;
                }
            }   
        }
        ShowPanelController.ShowButtonsUpdate();
    }
    
    /// <summary>
    /// Turns the toggle component on or off for every slot controller in both lists, which blocks
    /// or restores selection.
    /// </summary>
    public void EnableToggles(bool enable)
    {
        foreach (var controller in RandomControllerList)
        {
            controller.IconToggle.enabled = enable;
        }
        foreach (var controller in ChosenControllerList)
        {
            controller.IconToggle.enabled = enable;
        }

    }

    /// <summary>
    /// Price of one reroll, set by UpdateCost from Start and after each refresh attempt, and read
    /// by OnRefresh.
    /// </summary>
    private int _coinCostNumber;

    public void OnRefresh()
    {
        // Item 1 is spent in the cached amount; if the spend fails, only the price recompute below
        // runs.
        if (PlayerSettings.Instance.SpendItem(1, _coinCostNumber))
        {
            MasterLevelInfo.Instance.OnRandomSkill(true);
            UpdateEquipSlots();
            if (ShowPanelController.ModeType == EquipShowModeType.SwitchType)
            {
                // In switch mode the switch panel is redrawn for the selected item so that it
                // matches the rerolled slots.
                ShowPanelController.ShowSwitchPanelBy(ShowPanelController.CurrentSelectedItemId);
            }
            // The counter rises only after a successful spend and is saved at once, so the
            // following UpdateCost prices the next reroll.
            PlayerSettings.Instance.SkillRandomCount++;
            PlayerSettings.Instance.SaveSettings();
        }
        UpdateCost();
    }
}
