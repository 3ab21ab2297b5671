/*
 * Drives the menu screens through EngineHost frames. TestWorld resets the world, starts a server
 * and logs in; the tests then press tabs, toggles and buttons and wait for each window's
 * controller to appear. Window changes follow one path: Tab turns on a navigation toggle and calls
 * the page's MoveToNextWindow in place of its exit animation's end, and Opened waits for the next
 * controller. PlayerSettings.Instance and the ProductSetting items are shared by all tests, so
 * each test snapshots the fields it changes and puts them back in a finally block. Saved reads the
 * player file from disk, so assertions can check what was written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Utils;
using Assets.Code.Views.Guide;
using Assets.Core;
using Newtonsoft.Json;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// The main screens as the start holds them: the tab bar, the hero page with its
    /// detail and decoration windows, the lottery, the guide and the splash. The player's state is
    /// one per process: each test sets what it needs and puts it back.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>The program up to its login window, with the server stand-in running.</summary>
        private static void FromLogin(Action<LoginPageController> job)
        {
            // Reset comes before the server starts so each test begins from a fresh world; the
            // using disposes the server even when job throws.
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                job(TestWorld.Login());
            }
        }

        /// <summary>Runs the frames a window needs to close or open, then finds its T.</summary>
        private static T Opened<T>() where T : Object
        {
            // The result of RunUntil is not checked: if its limit of 5 runs out, the lookup below
            // returns null and the caller's next use of it fails.
            EngineHost.RunUntil(() => Object.FindObjectOfType<T>() != null, 5);
            // What its Start creates starts on the next frame.
            EngineHost.Frame();
            return Object.FindObjectOfType<T>();
        }

        /// <summary>A tab of the page's bar; the page's exit animation ends in its MoveToNextWindow.</summary>
        private static T Tab<T>(Component page, Func<NavigatePanelController, Toggle> tab, Action moveToNextWindow) where T : Object
        {
            // Setting isOn through the property fires the toggle's onValueChanged listeners, as a
            // click would.
            tab(page.GetComponent<NavigatePanelController>()).isOn = true;
            // Called directly so the next window opens without playing the page's exit animation
            // to its end.
            moveToNextWindow();
            return Opened<T>();
        }

        private static HeroConfigWindowController HeroPage(LoginPageController login)
        {
            return Tab<HeroConfigWindowController>(login, n => n.HeroButton, login.MoveToNextWindow);
        }

        private static PlayerSettings Saved()
        {
            // Reads the save file back with Json.NET, so assertions check what reached disk and
            // not only the in-memory settings.
            return JsonConvert.DeserializeObject<PlayerSettings>(FileHelper.ReadFile(GameSettings.DataSavePath + "/PlayerData.dat", true));
        }

        [Fact]
        public void TheTabsGoToTheHeroPageWithItsHeroesToTheLotteryAndBackHome()
        {
            FromLogin(login =>
            {
                var hero = HeroPage(login);
                Assert.False(TestWorld.IsOpen("LoginWindow"));
                // The heroes between an empty element on each side.
                Assert.Equal(6, hero.ViewPanel.childCount);
                Assert.Equal(new[] { 1, 2, 3, 4 }, hero.ViewPanel.GetComponentsInChildren<HeroElementController>().Select(e => e.ShapeId));
                // The detail starts on the player's current hero: product type 1 with the current
                // ShapeId, whose item template gives the name.
                Assert.Equal(TemplateDataManager.ItemTemplateManager.Get(ProductSetting.Instance.GetProduct(1, PlayerSettings.Instance.ShapeId).ShapeInfo.ItemId).Name, hero.DetailController.Name.text);

                // login is reassigned because going home opens a new login page, whose controller
                // is a different object.
                login = Tab<LoginPageController>(hero, n => n.HomeButton, hero.MoveToNextWindow);
                Assert.False(TestWorld.IsOpen("HeroConfigWindow"));
                var lottery = Tab<LotteryWindowController>(login, n => n.LotteryButton, login.MoveToNextWindow);
                Assert.False(TestWorld.IsOpen("LoginWindow"));
                Assert.NotNull(Tab<LoginPageController>(lottery, n => n.HomeButton, lottery.MoveToNextWindow));
                Assert.False(TestWorld.IsOpen("LotteryWindow"));
            });
        }

        /// <summary>
        /// The heroes as shipped (the first owned at level 1, the others not owned), whatever
        /// earlier tests drew; put back afterwards, with the player's shape.
        /// </summary>
        private static void WithShippedHeroes(Action<ProductItem[]> job)
        {
            var settings = PlayerSettings.Instance;
            // Type 1 is the hero table; these are the live items, so changes here show in every
            // screen that reads them.
            var heroes = ProductSetting.Instance.ProductTypeDictionary[1].Values.ToArray();
            // A snapshot of the three fields that the loop below rewrites, restored index by index
            // in finally.
            var before = heroes.Select(h => (h.IsOwned, h.Level, h.Count)).ToArray();
            try
            {
                for (var i = 0; i < heroes.Length; i++)
                {
                    (heroes[i].IsOwned, heroes[i].Level, heroes[i].Count) = i == 0 ? (true, 1, 1) : (false, 0, 0);
                }
                job(heroes);
            }
            finally
            {
                for (var i = 0; i < heroes.Length; i++)
                {
                    (heroes[i].IsOwned, heroes[i].Level, heroes[i].Count) = before[i];
                }
                // The tests select other heroes, so both shape ids go back to 1, the only hero
                // owned as shipped, and are written to disk.
                settings.ShapeId = settings.PreviewShapeId = 1;
                settings.SaveSettings();
            }
        }

        [Fact]
        public void SelectingAnOwnedHeroSavesItsShapeForTheLoginAvatarAndAHeroNotOwnedIsNotSelected()
        {
            // FromLogin runs inside WithShippedHeroes so the heroes are set before the login and
            // hero pages read them.
            WithShippedHeroes(heroes => FromLogin(login =>
            {
                var settings = PlayerSettings.Instance;
                // Makes the third hero, shape 3, owned as well.
                heroes[2].IsOwned = true;
                var hero = HeroPage(login);
                // Screen 1 is the second hero, which is not owned, so OnSelect keeps ShapeId at 1
                // and the page stays open.
                hero.ScrollSnap.GoToScreen(1);
                hero.OnSelect();
                EngineHost.Frame();
                Assert.True(TestWorld.IsOpen("HeroConfigWindow"));
                Assert.Equal(1, settings.ShapeId);

                // Screen 2 is the hero made owned above, so OnSelect sets ShapeId to 3 both in
                // memory and in the saved file.
                hero.ScrollSnap.GoToScreen(2);
                hero.OnSelect();
                Assert.Equal(3, settings.ShapeId);
                Assert.Equal(3, Saved().ShapeId);
                hero.MoveToNextWindow();
                // Opened waits for the login page built after the hero page leaves; its avatar
                // must show shape 3.
                Assert.Equal(3, Opened<LoginPageController>().AvatarController.ShapeId);
                Assert.False(TestWorld.IsOpen("HeroConfigWindow"));
            }));
        }

        [Fact]
        public void TheHeroDetailShowsAnOwnedHerosNameLevelAndExpAndNotOwnedForAnother()
        {
            WithShippedHeroes(heroes => FromLogin(login =>
            {
                var hero = HeroPage(login);
                // The first two heroes cover both cases: index 0 is owned at level 1 and index 1
                // is not owned.
                foreach (var product in heroes.Take(2))
                {
                    // Ids run from 1 to 4 in screen order, so Id - 1 is the screen index.
                    hero.ScrollSnap.GoToScreen(product.Id - 1);
                    hero.OnShowDetail();
                    var detail = Opened<HeroDetailWindowController>();
                    // This is the exp needed at level 1 for the hero's quality: an owned hero with
                    // Count 1 shows 1/need, and a hero not owned shows the fixed not-owned label.
                    var need = TemplateDataManager.ShapeUpgradeTemplateManager.Get(product.ShapeInfo.Quality, 1).UpgradeNeedNum;
                    Assert.Equal(TemplateDataManager.ItemTemplateManager.Get(product.ShapeInfo.ItemId).Name, detail.Name.text);
                    Assert.Equal((product.Level.ToString(), product.IsOwned ? "1/" + need : "未拥有"), (detail.Level.text, detail.ExpDetail.text));
                    // A row per attribute and special skill.
                    Assert.NotEmpty(detail.Content.GetComponentsInChildren<HeroDetailElementController>());
                    // Closing and waiting a frame lets the next pass open a fresh detail window.
                    detail.OnClose();
                    EngineHost.Frame();
                    Assert.False(TestWorld.IsOpen("HeroDetailWindow"));
                }
            }));
        }

        [Fact]
        public void TheDecorationWindowListsFacesEquipsAnOwnedOneAndRefusesToSellWithoutGold()
        {
            var settings = PlayerSettings.Instance;
            // Product type 2 holds the faces; face 2 will be owned and face 3 not owned.
            var (owned, sold) = (ProductSetting.Instance.GetProduct(2, 2), ProductSetting.Instance.GetProduct(2, 3));
            // The snapshot comes first; then gold is set one below face 3's price so that its
            // purchase must be refused.
            var before = (owned.IsOwned, sold.IsOwned, settings.Gold, settings.FaceId);
            (owned.IsOwned, sold.IsOwned, settings.Gold) = (true, false, sold.Price - 1);
            try
            {
                FromLogin(login =>
                {
                    HeroPage(login).OnShowDecoration();
                    var list = Opened<DecorationScrollViewController>();
                    var faces = list.Content.GetComponentsInChildren<HeroDecorateItemController>();
                    Assert.Equal(new[] { 1, 2, 3 }, faces.Select(f => f.PartId));
                    // The owned label is formatted with 2 owned out of the 3 faces listed.
                    Assert.Equal(string.Format(LanguageManager.Instance.GetTextValue("CS_OwnedLabel"), 2, 3), list.OwnedText.text);

                    // Turning on an owned face equips it at once and saves it.
                    faces[1].ToggleButton.isOn = true;
                    Assert.Equal(2, settings.FaceId);
                    Assert.Equal(2, Saved().FaceId);

                    // Selecting a face that is not owned shows its buy button instead of equipping
                    // it.
                    faces[2].ToggleButton.isOn = true;
                    Assert.True(faces[2].BuyButton.gameObject.activeSelf);
                    faces[2].BuyButton.onClick.Invoke();
                    // Confirming with too little gold leaves ownership, gold and the equipped face
                    // unchanged.
                    Opened<PurchaseController>().PurchaseButton.onClick.Invoke();
                    EngineHost.Frame();
                    Assert.False(sold.IsOwned);
                    Assert.Equal(sold.Price - 1, settings.Gold);
                    Assert.Equal(2, settings.FaceId);
                    // The purchase window closes and the gold purchase window opens over several
                    // frames, so RunUntil waits for both.
                    Assert.True(EngineHost.RunUntil(() => !TestWorld.IsOpen("PurchaseWindow") && TestWorld.IsOpen("PurchaseGoldWindow"), 5));
                });
            }
            finally
            {
                (owned.IsOwned, sold.IsOwned, settings.Gold, settings.FaceId) = before;
                // The preview face is also reset to the old face, and then everything is saved.
                settings.PreviewFaceId = before.FaceId;
                settings.SavePlayerSettings();
            }
        }

        [Fact]
        public void ADrawWithGoldShowsTheHeroGainedAndWithoutGoldIsRefused()
        {
            var settings = PlayerSettings.Instance;
            // Gold is kept outside WithShippedHeroes, which puts back the heroes but not the gold.
            var gold = settings.Gold;
            try
            {
                WithShippedHeroes(heroes => FromLogin(login =>
                {
                    var lottery = Tab<LotteryWindowController>(login, n => n.LotteryButton, login.MoveToNextWindow);
                    var before = heroes.Select(h => (h.Level, h.Count)).ToList();
                    // The price of one quality-1 draw, taken as the amount of its first cost
                    // entry.
                    var cost = TemplateDataManager.LotteryInfoTemplateManager.GetByQuality(1).Cost[0].Num;
                    // Gold equals the cost exactly, so the draw is affordable.
                    settings.Gold = cost;
                    // What earlier tests left queued: the window takes the first event played for the hero's.
                    AnimationEventManager.Instance.CheckAndExecuteAnimateEvent();
                    lottery.QualityButton.onClick.Invoke();
                    EngineHost.Frame();
                    // Single requires exactly one hero whose level or count changed; zero or
                    // several would throw.
                    var gained = heroes.Where((h, i) => (h.Level, h.Count) != before[i]).Single();
                    Assert.True(lottery.GainedHero.activeSelf);
                    Assert.Equal(TemplateDataManager.ItemTemplateManager.Get(gained.ShapeInfo.ItemId).Name, lottery.GainHeroController.Name.text);
                    // Hidden here so that the refused draw below can check the panel stays hidden.
                    lottery.HideHeroGainedPanel();

                    before = heroes.Select(h => (h.Level, h.Count)).ToList();
                    // One below the cost: the draw must change no hero, keep the gold and open the
                    // gold purchase window.
                    settings.Gold = cost - 1;
                    lottery.QualityButton.onClick.Invoke();
                    EngineHost.Frame();
                    Assert.Equal(before, heroes.Select(h => (h.Level, h.Count)));
                    Assert.Equal(cost - 1, settings.Gold);
                    Assert.False(lottery.GainedHero.activeSelf);
                    Assert.True(EngineHost.RunUntil(() => TestWorld.IsOpen("PurchaseGoldWindow"), 5));
                }));
            }
            finally
            {
                // Only gold is restored here; the heroes were put back by WithShippedHeroes.
                settings.Gold = gold;
                settings.SaveSettings();
            }
        }

        [Fact]
        public void TheHelpButtonOpensTheGuideWhosePagesGoNextPrevAndClose()
        {
            var settings = PlayerSettings.Instance;
            // GuideFinish is cleared for the test and restored in finally, in memory only.
            var finished = settings.GuideFinish;
            settings.GuideFinish = false;
            try
            {
                FromLogin(login =>
                {
                    login.HelpButton.onClick.Invoke();
                    var guide = Opened<GuideWindowController>();
                    var dots = guide.GuideNoticeController.transform;
                    // Checks page n: its number, which of prev, next and close are visible, and
                    // that dot n - 1 shows the taken sprite.
                    Action<int, bool, bool, bool> page = (n, prev, next, close) =>
                    {
                        Assert.Equal(n, guide.CurrentPageCount);
                        Assert.Equal((prev, next, close), (guide.PrevButton.gameObject.activeSelf, guide.NextButton.gameObject.activeSelf, guide.CloseButton.gameObject.activeSelf));
                        Assert.Same(guide.GuideNoticeController.takenPrefab, dots.GetChild(n - 1).GetComponent<Image>().sprite);
                    };
                    // One dot per page.
                    Assert.Equal(guide.MaxPageCount, dots.childCount);
                    // More than two pages means page MaxPageCount - 1 is a middle page with both
                    // prev and next visible; with 3 pages that is page 2.
                    Assert.True(guide.MaxPageCount > 2);
                    page(1, false, true, false);
                    // Presses Next MaxPageCount - 1 times, going from page 1 to the last page.
                    for (var n = 2; n <= guide.MaxPageCount; n++)
                    {
                        guide.NextButton.onClick.Invoke();
                    }
                    page(guide.MaxPageCount, true, false, true);
                    guide.PrevButton.onClick.Invoke();
                    page(guide.MaxPageCount - 1, true, true, false);
                    guide.CloseButton.onClick.Invoke();
                    // One frame lets the close take effect before the check.
                    EngineHost.Frame();
                    Assert.False(TestWorld.IsOpen("GuideWindow"));
                });
            }
            finally
            {
                settings.GuideFinish = finished;
            }
        }

        [Fact]
        public void TheGameStartsAtTheSplashWhichLoadsTheFirstSceneAndGoesToTheLoginWindow()
        {
            // No FromLogin here: the boot must start from the splash, so only the reset and the
            // server come before it.
            TestWorld.Reset();
            var loaded = new List<string>();
            UnityAction<Scene, LoadSceneMode> onLoaded = (scene, mode) => loaded.Add(scene.name);
            // Subscribed before Host.Boot so the very first scene load is recorded.
            SceneManager.sceneLoaded += onLoaded;
            try
            {
                using (TestWorld.StartServer())
                {
                    Host.Boot();
                    Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<LoginPageController>() != null, 20));
                    // The first two scenes loaded must be the splash and then the first scene, in
                    // that order.
                    Assert.Equal(new[] { Host.SplashScene, Host.FirstScene }, loaded.Take(2));
                    Assert.False(TestWorld.IsOpen(Host.SplashScene));
                }
            }
            finally
            {
                // Unsubscribed so later tests do not keep adding to this list.
                SceneManager.sceneLoaded -= onLoaded;
            }
        }
    }
}
