// The host's part of Unity for the battle: the battle scenes and the prefabs they load.
using Assets.Code.Core.Window;
using Assets.Code.Control;
using Code.Control;
using UnityEngine;

public static partial class Host
{
    static partial void RegisterBattle()
    {
        Scene("RankWindow", new[] { typeof(RankWindowController) }, new[] { typeof(DailyRankItemController) });
        Scene("BattleNet", new[] { typeof(BattleCanvasController), typeof(HeroManager) }, new[] { typeof(ComboController) });
        Scene("BattleNetEndWindow", new[] { typeof(WindowContextInitializer), typeof(GameFinishManager) },
            new[] { typeof(StartGameButton), typeof(DailyTaskPanelController), typeof(FreeGiftPanel) });
    }
}
