// The host's part of Unity for the reward and shop screens: daily tasks, free gift, equip, master level and the gem and gold shops: their scenes and prefabs.
using Assets.Code.Views.Common;
using Assets.Code.Views.PurchaseGemWindow;
using Assets.Code.Views.PurchaseGoldWindow;
using UnityEngine;

public static partial class Host
{
    static partial void RegisterShops()
    {
        Scene("TopBarWindow", new[] { typeof(TopBarWindowController), typeof(CoinController), typeof(GemController) }, new[] { typeof(MasterLevel) });
        Scene("EveryDayTaskWindow", new[] { typeof(EveryDayTaskWindowController) });
        Scene("EquipWindow", new[] { typeof(EquipWindowController) });
        Scene("MasterLevelWindow", new[] { typeof(MasterLevelDetailWindow) }, new[] { typeof(MasterLevel) });
        Scene("PurchaseGemWindow", new[] { typeof(PurchaseGemController) });
        Scene("PurchaseGoldWindow", new[] { typeof(PurchaseGoldController) });
    }
}
