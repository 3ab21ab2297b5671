/*
 * Drives a chosen skill slot that can be locked or swapped. UpdateEquipSlot stores the lock state
 * and the description text. Start replaces the toggle's listeners, so selecting an unlocked slot
 * enters switch state and asks ShowPanelController to prepare a switch. When OnSwitchAction fires
 * in switch state, the slot shows the new item and writes it to SkillItemManager.
 */
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using UnityEngine.UI;

public class EquipSelfChosenSlotContext : EquipSlotContext
{
    public bool IsLocked;
    public int LockLevel;
}

public class EquipSlotSelfChosenController : EquipSlotController
{
    public int LockLevel;
    public Button OkButton;
    public Image Arrow;
    private ChosenButtonState _buttonState;
    /// <summary>
    /// The setter acts only on HideState, which hides OkButton; SwitchState just records the state
    /// that OnEquipChangeAction checks.
    /// </summary>
    private ChosenButtonState ButtonState
    {
        get { return _buttonState; }
        set
        {
            _buttonState = value;
            switch (_buttonState)
            {
                case ChosenButtonState.HideState:
                    OkButton.gameObject.SetActive(false);
                    break;
            }
        }
    }

    private bool _isLocked = false;
    public override void Start()
    {
        base.Start();
        ButtonState = ChosenButtonState.HideState;
        // Clearing the listeners first drops any added by base.Start, so only the handler below
        // reacts to the toggle.
        IconToggle.onValueChanged.RemoveAllListeners();
        // Reads the lock state set by UpdateEquipSlot, so it takes effect only if the slot was
        // filled before Start ran.
        if (_isLocked)
        {
            IconToggle.interactable = false;
        }

        IconToggle.onValueChanged.AddListener((isOn) => 
        {
            if(!isOn)
                Arrow.gameObject.SetActive(false);

            if (!_isLocked)
            {
                if (isOn)
                {
                    // Logic of Change this slot
                    ButtonState = ChosenButtonState.SwitchState;
                    ShowPanelController.HandlePrepareSwitch(true, _itemId);
                    Arrow.gameObject.SetActive(true);
                }
                else
                {
                    ButtonState = ChosenButtonState.HideState;
                }
            }
            else
            {
                // A locked slot still reports the selection, with false as the first argument, but
                // never enters switch state.
                if (isOn)
                {
                    ShowPanelController.HandlePrepareSwitch(false, _itemId);
                }
            }
        });
        RandomIcon.gameObject.SetActive(false);
        ShowPanelController.OnSwitchAction += OnEquipChangeAction;
    }

    void Destroy()
    {
        ShowPanelController.OnSwitchAction -= OnEquipChangeAction;
    }

    void SwitchSlot()
    {
        SkillItemManager.Instance.UpdateSlot(SlotId, _itemId);
        MasterLevelInfo.Instance.UpdateSkillSlots();
        ShowPanelController.ShowButtonsUpdate();
    }

    public void OnEquipChangeAction(int itemId)
    {
        if (ButtonState == ChosenButtonState.SwitchState)
        {
            SkillSlot oldSlot = null;
            int skillId = SkillItemManager.ToSkillId(itemId);
            // The swap goes ahead only when the chosen skill is not already in a slot and its item
            // template exists.
            if (!SkillItemManager.Instance.SkillItemSlots.TryGetValue(skillId, out oldSlot))
            {
                ItemInfoTemplate itemTemp = null;
                if (TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(itemId, out itemTemp))
                {
                    // Calls the base version directly, so this slot's lock text and lock state
                    // stay as they were.
                    base.UpdateEquipSlot(new EquipSlotContext()
                    {
                        ItemId = itemId,
                        IconName = itemTemp.Icon,
                        Description = itemTemp.Name
                    });
                    SwitchSlot();
                }
            }
        }
    }

    public override void UpdateEquipSlot(object context)
    {
        base.UpdateEquipSlot(context);
        // The as cast yields null for any other context type, so callers must pass an
        // EquipSelfChosenSlotContext.
        var equipSelfChosenSlotContext = context as EquipSelfChosenSlotContext;
        if (equipSelfChosenSlotContext.IsLocked)
        {
            LockLevel = equipSelfChosenSlotContext.LockLevel;
            Descript.text = string.Format("{0}级可替换", equipSelfChosenSlotContext.LockLevel);
        }
        else
        {
            Descript.text = "可替换";
        }
        _isLocked = equipSelfChosenSlotContext.IsLocked;
        if (!_isLocked)
        {
            RandomIcon.gameObject.SetActive(false);
        }
    }
}
