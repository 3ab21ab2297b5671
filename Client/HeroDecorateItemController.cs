/*
 * List item for face, hat and glasses decorations that keeps its part data on an
 * IconAvatarController. Selecting it reports the part to the scroll view controller. Every item
 * subscribed to OnSelectedEvent then relabels itself as in use or owned by comparing part ids.
 */
using Assets.Code.Settings;
using UnityEngine;
using UnityEngine.UI;

//for Face,hat,Glasses
public class HeroDecorateItemController : HeroDecorationItemBase
{
    public IconAvatarController IconController;

    /// <summary>
    /// These properties pass straight through to IconController; nothing is stored on this
    /// component.
    /// </summary>
    public string ImageResource
    {
        get { return IconController.ImageResource; }
        set { IconController.ImageResource = value; }
    }
    public PartType PartType
    {
        get { return IconController.PartType; }
        set { IconController.PartType = value; }
    }

    public int PartId
    {
        get { return IconController.PartId; }
        set { IconController.PartId = value; }
    }

    public override void Start()
    {
        base.Start();
        BuyButton.onClick.AddListener(() => ControllerRef.OnBuyCheck(this, PartType, PartId));
        // ControllerRef must be set before Start. OnDestroy removes this handler before the base
        // class clears the reference.
        ControllerRef.OnSelectedEvent += OnSelected;
    }

    public override void OnDestroy()
    {
        ControllerRef.OnSelectedEvent -= OnSelected;
        base.OnDestroy();
    }

    public override void OnClicked(bool selected)
    {
        base.OnClicked(selected);
        if (selected)
        {
            ControllerRef.OnSelected(PartType, PartId);
        }
    }

    public override void UpdateBackground(bool selected)
    {
        base.UpdateBackground(selected);
        if (IsOwned)
        {
            if (selected)
            {
                Description.color = Color.yellow;
                Description.text = "使用中";
            }
            else
            {
                Description.text = "已拥有";
            }
        }

    }

    /// <summary>
    /// Compares PartId only; the part type is ignored. Unowned items keep their current text and
    /// background.
    /// </summary>
    void OnSelected(PartType type, int id)
    {
        Description.color = Color.white;
        if (IsOwned)
        {
            if (PartId == id)
            {
                Description.text = "使用中";
                Description.color = Color.yellow;
                Background.sprite = (Resources.Load("Prefabs/UI/EquipWindow/DecorationSlot2") as GameObject).GetComponent<Image>().sprite;
            }
            else
            {
                Description.text = "已拥有";
                Background.sprite = (Resources.Load("Prefabs/UI/EquipWindow/DecorationSlot3") as GameObject).GetComponent<Image>().sprite;
            }
        }
    }
}
