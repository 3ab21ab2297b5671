// The host's part of Unity for the main screens: hero, detail, decoration, lottery, guide and splash: their scenes and prefabs.
using System;
using Assets.Code.Core.Window;
using Assets.Code.Views.Common;
using Assets.Code.Views.Guide;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>The scene the game starts at: it loads the first scene, then unloads itself.</summary>
    public const string SplashScene = "Splash";

    /// <summary>The pages of each guide (basic and advanced) in the help window.</summary>
    private const int GuidePages = 3;

    static partial void RegisterScreens()
    {
        Scene(SplashScene, new[] { typeof(SplashController) }, null,
            root => root.GetComponent<SplashController>().FirstSceneNameToLoad = FirstScene);
        Scene("LoginWindow", new[] { typeof(LoginPageController), typeof(NavigatePanelController) },
            new[] { typeof(StartGameButton), typeof(UIAvatarController), typeof(UIAvatarDetailController) }, root =>
        {
            Page(root, PageType.HomePage);
            // The buttons whose handlers the saved scene binds.
            var login = root.GetComponent<LoginPageController>();
            Child<Button>(root, "Panel/RankButton").onClick.AddListener(login.OnRankButtonClicked);
            Child<Button>(root, "Panel/EquipButton").onClick.AddListener(login.OnEquipSkill);
            GiftPanel(root, "Panel/FreeGiftPanel");
        });
        Scene("HeroConfigWindow", new[] { typeof(HeroConfigWindowController), typeof(NavigatePanelController) }, new[] { typeof(UIAvatarDetailController) },
            root => Page(root, PageType.HeroPage));
        // A hero element shows its own hero, not the player's.
        Prefab("Prefabs/UI/HeroElement", new[] { typeof(HeroElementController) }, null,
            root => Child<UIAvatarController>(root, "Avatar").IsPlayer = false);
        Prefab("Prefabs/UI/HeroElementEmpty", Type.EmptyTypes, null, root => Child<Image>(root, "Image"));
        Scene("HeroDetailWindow", new[] { typeof(HeroDetailWindowController) }, new[] { typeof(WindowContextInitializer) },
            root => Avatar(root, "Avatar"));
        Prefab("Prefabs/UI/DetailElement", typeof(HeroDetailElementController));
        Scene("DecorationWindow", new[] { typeof(DecorationWindowController) }, new[] { typeof(WindowContextInitializer) }, root =>
        {
            // The list sits beside its owned label and holds the items' toggle group; the window's
            // arrows move the list's content.
            var list = Child<DecorationScrollViewController>(root, "ScrollView");
            list.OwnedText = Child<Text>(root, "OwnedText");
            list.Group = Child<ToggleGroup>(root, "ScrollView");
            var content = Child<RectTransform>(root, "ScrollView/Content");
            list.Content = content.gameObject;
            root.GetComponent<DecorationWindowController>().Content = content;
        });
        DecorationItem<HeroDecorateItemController>("Prefabs/UI/HeroDecorationItem", root => Avatar(root, "Icon"));
        DecorationItem<HeroChatItemController>("Prefabs/UI/HeroChatItem", null);
        for (var i = 1; i <= 3; i++)
        {
            Prefab("Prefabs/UI/EquipWindow/DecorationSlot" + i, typeof(Image));
        }
        Scene("LotteryWindow", new[] { typeof(LotteryWindowController), typeof(NavigatePanelController) }, null, root =>
        {
            Page(root, PageType.LotteryPage);
            // One page per quality; the hero gained shows over them until it is dismissed.
            var lottery = root.GetComponent<LotteryWindowController>();
            for (var i = 1; i <= LotteryWindowController.MaxLotteryCount; i++)
            {
                lottery.ElementList.Add(Child<Image>(root, "Content/Lottery" + i));
            }
            lottery.RectContent = (RectTransform)root.transform.Find("Content");
            Avatar(root, "GainedHero/Avatar");
            Child<GainPanelController>(root, "GainedHero/GainPanel");
            lottery.GainedHero = root.transform.Find("GainedHero").gameObject;
            lottery.GainedHero.SetActive(false);
        });
        Scene("GuideWindow", new[] { typeof(WindowContextInitializer), typeof(GuideWindowController) },
            new[] { typeof(StartGameButton), typeof(NoticePanelController), typeof(SlideViewController) }, root =>
        {
            // The basic guide shows first.
            var guide = root.GetComponent<GuideWindowController>();
            guide.BasicGuide = GuidePagesOf(root, "BasicGuide");
            guide.AdvanceGuide = GuidePagesOf(root, "AdvanceGuide");
            guide.Rect = (RectTransform)guide.BasicGuide.transform.Find("Viewport/Content");
        });
    }

    /// <summary>The page the scene's tab bar stands for.</summary>
    private static void Page(GameObject root, PageType page)
    {
        root.GetComponent<NavigatePanelController>().CurrentPageType = page;
    }

    /// <summary>An avatar icon: the part images IconAvatarController finds by name.</summary>
    private static void Avatar(GameObject parent, string path)
    {
        foreach (var part in new[] { "Shape", "Face", "Accessory1", "Accessory2" })
        {
            Child<Image>(parent, path + "/" + part);
        }
        Child<IconAvatarController>(parent, path);
    }

    /// <summary>A decoration list item: a toggle of the list's group, sized by its layout element.</summary>
    private static void DecorationItem<T>(string path, Action<GameObject> build) where T : HeroDecorationItemBase
    {
        Prefab(path, new[] { typeof(T), typeof(Toggle), typeof(LayoutElement) }, null, root =>
        {
            root.GetComponent<T>().ToggleButton = root.GetComponent<Toggle>();
            build?.Invoke(root);
        });
    }

    /// <summary>A guide: its pages under the Viewport/Content grid the window pages through.</summary>
    private static GameObject GuidePagesOf(GameObject root, string name)
    {
        var content = Child<GridLayoutGroup>(root, name + "/Viewport/Content");
        for (var i = 1; i <= GuidePages; i++)
        {
            Child<Image>(content.gameObject, "Page" + i);
        }
        return root.transform.Find(name).gameObject;
    }
}
