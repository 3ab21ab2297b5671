// The host's part of Unity for the reward and shop screens: daily tasks, free gift, equip, master level and the gem and gold shops: their scenes and prefabs.
using Assets.Code.Views.Common;
using Assets.Code.Views.PurchaseGemWindow;
using Assets.Code.Views.PurchaseGoldWindow;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>The icons the equip window's slots load as prefabs (UI/Icon/...): the skill items' (Item.csv) and the lock.</summary>
    private static readonly string[] SlotIcons = { "skill_octopus", "skill_slippery", "skill_slow", "skill_giftbox", "icon_lock" };

    static partial void RegisterShops()
    {
        // The level display opens the master level window. The windows' close buttons call the
        // handlers that no code calls, as the saved scenes bind them.
        Scene("TopBarWindow", new[] { typeof(TopBarWindowController), typeof(CoinController), typeof(GemController) }, null, root =>
        {
            Child<MasterLevel>(root, "MasterLevel").NeedButton = true;
            Child<Button>(root, "MasterLevel");
        });
        Scene("EveryDayTaskWindow", new[] { typeof(EveryDayTaskWindowController) }, null, root =>
        {
            Child<Button>(root, "CloseButton").onClick.AddListener(root.GetComponent<EveryDayTaskWindowController>().OnClose);
        });
        Scene("EquipWindow", new[] { typeof(EquipWindowController) }, null, BuildEquipWindow);
        Scene("MasterLevelWindow", new[] { typeof(MasterLevelDetailWindow) }, new[] { typeof(MasterLevel) }, root =>
        {
            // The owned items and the next level's rewards, each a grid of cards.
            var levels = Child<Transform>(root, "ScrowViewPanel/Content");
            root.GetComponent<MasterLevelDetailWindow>().ScrowViewPanel = levels.parent.gameObject;
            var current = Child<CurrentLevelInfoController>(levels.gameObject, "CurrentLevelInfo");
            current.Group = Child<MyGridLayoutGroup>(current.gameObject, "Content");
            current.Content = current.Group.transform;
            var next = Child<NextLevelInfoController>(levels.gameObject, "NextLevelInfo");
            next.MyGroup = Child<MyGridLayoutGroup>(next.gameObject, "Content");
            next.Content = next.MyGroup.transform;
        });
        Scene("PurchaseGemWindow", new[] { typeof(PurchaseGemController) }, null, root =>
        {
            Child<Button>(root, "CloseButton").onClick.AddListener(root.GetComponent<PurchaseGemController>().Close);
        });
        Scene("PurchaseGoldWindow", new[] { typeof(PurchaseGoldController) }, null, root =>
        {
            Child<Button>(root, "CloseButton").onClick.AddListener(root.GetComponent<PurchaseGoldController>().Close);
        });

        Prefab("Prefabs/UI/TaskElement", typeof(TaskElementController));
        Prefab("Prefabs/UI/BigInfoButton", typeof(BigInfoButtonController), typeof(Button), typeof(LayoutElement));
        Prefab("UI/PurchaseGem/GemProduct", typeof(ItemProductController));
        foreach (var icon in SlotIcons)
        {
            Prefab("UI/Icon/" + icon, typeof(Image));
        }
    }

    /// <summary>The free gift panel (on the login and the battle-end windows): its button pays a ready gift.</summary>
    private static void GiftPanel(GameObject root, string path)
    {
        var gift = Child<FreeGiftPanel>(root, path);
        gift.ReceiveGiftButton = Child<Button>(gift.gameObject, "ReceiveGiftButton");
        gift.ReceiveGiftButton.onClick.AddListener(gift.ReceiveReward);
    }

    /// <summary>
    /// The equip window: the slot panel with its three chosen and three random slot views and its
    /// refresh button, and the item panel with its owned, locked and switch grids.
    /// </summary>
    private static void BuildEquipWindow(GameObject root)
    {
        Child<Button>(root, "CloseButton").onClick.AddListener(root.GetComponent<EquipWindowController>().OnClose);
        var show = Child<EquipShowPanelController>(root, "ShowPanel");
        show.OwnedGroup = Child<MyGridLayoutGroup>(show.gameObject, "CheckPanel/Owned");
        show.LockedGroup = Child<MyGridLayoutGroup>(show.gameObject, "CheckPanel/Locked");
        show.SwitchGroup = Child<MyGridLayoutGroup>(show.gameObject, "SwitchPanel/Switch");
        (show.OwnedTransform, show.LockedTransform, show.SwitchTransform) = (show.OwnedGroup.transform, show.LockedGroup.transform, show.SwitchGroup.transform);
        (show.CheckPanel, show.SwitchPanel) = (show.OwnedTransform.parent.gameObject, show.SwitchTransform.parent.gameObject);

        var slots = Child<EquipSlotPanelController>(root, "SlotPanel");
        for (int i = 0; i < 3; i++)
        {
            slots.ChosenControllerList.Add(Child<EquipSlotSelfChosenController>(slots.gameObject, "ChosenSlot" + i));
            slots.RandomControllerList.Add(Child<EquipSlotController>(slots.gameObject, "RandomSlot" + i));
        }
        Child<Button>(slots.gameObject, "RefreshButton").onClick.AddListener(slots.OnRefresh);
    }
}
