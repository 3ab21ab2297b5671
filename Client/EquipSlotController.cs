/*
 * Represents one equipment slot. UpdateEquipSlot fills in its description, stored item id and icon
 * from an EquipSlotContext, and turning its toggle on opens the show panel in check mode on that
 * item id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Passed to UpdateEquipSlot as a plain object and cast back there.
/// </summary>
public class EquipSlotContext
{
    public int ItemId;
    public string IconName;
    public string Description;
}


public class EquipSlotController : MonoBehaviour
{
    public int SlotId;
    public Image RandomIcon;
    public Image Icon;
    public Text Descript;
    public Toggle IconToggle;
    public EquipShowPanelController ShowPanelController;
    public EquipSlotPanelController SlotPanelController;
    protected int _itemId;
    public virtual void Start()
    {
        IconToggle.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                {
                    // Turning the toggle off does nothing.
                    ShowPanelController.HandlePrepareSwitch(false, _itemId);
                }
            });
    }

    public virtual void UpdateEquipSlot(object context)
    {
        EquipSlotContext cont = (context as EquipSlotContext);
        Descript.text = cont.Description;
        _itemId = cont.ItemId;
        // IconName names a prefab under UI/Icon, and the Image on that prefab supplies the sprite.
        Icon.sprite = (Resources.Load("UI/Icon/" + cont.IconName) as GameObject).GetComponent<Image>().sprite;
    }
}
