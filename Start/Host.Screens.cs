// The host's part of Unity for the main screens: hero, detail, decoration, lottery, guide and splash: their scenes and prefabs.
using Assets.Code.Core.Window;
using Assets.Code.Views.Common;
using Assets.Code.Views.Guide;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    static partial void RegisterScreens()
    {
        Scene("LoginWindow", new[] { typeof(LoginPageController), typeof(NavigatePanelController) },
            new[] { typeof(StartGameButton), typeof(UIAvatarController), typeof(UIAvatarDetailController), typeof(FreeGiftPanel) },
            login => Child<Button>(login, "Panel/RankButton").onClick.AddListener(login.GetComponent<LoginPageController>().OnRankButtonClicked));
        Scene("HeroConfigWindow", new[] { typeof(HeroConfigWindowController) }, new[] { typeof(UIAvatarDetailController) });
        Scene("HeroDetailWindow", new[] { typeof(HeroDetailWindowController) }, new[] { typeof(WindowContextInitializer), typeof(IconAvatarController) });
        Scene("DecorationWindow", new[] { typeof(DecorationWindowController) }, new[] { typeof(WindowContextInitializer), typeof(DecorationScrollViewController) });
        Scene("LotteryWindow", new[] { typeof(LotteryWindowController) }, new[] { typeof(IconAvatarController), typeof(GainPanelController) });
        Scene("GuideWindow", new[] { typeof(WindowContextInitializer), typeof(GuideWindowController) },
            new[] { typeof(StartGameButton), typeof(NoticePanelController), typeof(SlideViewController) });
    }
}
