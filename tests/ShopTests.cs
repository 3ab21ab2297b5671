/*
 * Drives the reward and shop screens through the login scene with a started server, pressing the
 * windows' own buttons and checking what they show against PlayerSettings and the template tables.
 * Open presses a button, waits for the named window's scene to open, then steps a frame. Close
 * presses the window's CloseButton and checks that the window is gone a frame later. In collects
 * components of a type from a named scene, inactive ones included. Each fact resets the world,
 * starts the server in a using block that ends it, and logs in before opening windows.
 */
using System.Linq;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Views.Common;
using Assets.Code.Views.PurchaseGemWindow;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    using FreeGiftManager = Assets.Code.Models.Task.FreeGiftManager;
    using TaskState = Assets.Code.Models.Task.TaskState;

    /// <summary>
    /// The reward and shop screens as a player opens them: the start's scenes and prefabs, the
    /// windows' own buttons. The player's state is one per process.
    /// </summary>
    public class ShopTests
    {
        /// <summary>Presses the button and waits for the window it opens to start.</summary>
        private static void Open(Button button, string id)
        {
            button.onClick.Invoke();
            // Waits up to the step limit of 3 for the window's scene to open; the extra frame lets
            // the window's start code fill its contents.
            Assert.True(EngineHost.RunUntil(() => TestWorld.IsOpen(id), 3));
            EngineHost.Frame();
        }

        /// <summary>Presses the window's close button; the window is gone after the next frame.</summary>
        private static void Close(string id)
        {
            // The close button is found by its GameObject name, and exactly one must match.
            In<Button>(id).Single(b => b.name == "CloseButton").onClick.Invoke();
            EngineHost.Frame();
            Assert.False(TestWorld.IsOpen(id));
        }

        private static T[] In<T>(string id)
        {
            // Passing true to GetComponentsInChildren includes inactive objects, so hidden rows
            // are collected too.
            return SceneManager.GetSceneByName(id).GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<T>(true)).ToArray();
        }

        [Fact]
        public void TheLoginsTaskButtonListsTheDaysTasksWithTheirProgress()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                var login = TestWorld.Login();
                Open(login.DailyTaskButton, "EveryDayTaskWindow");
                var expected = PlayerSettings.Instance.TaskManager.TaskDictionary.Values.Select(t =>
                {
                    // Condition type 5 keeps its values in thousandths and shows them divided by
                    // 1000 with integer division. For example, counter 2500 of 10000 shows as
                    // 2/10.
                    int scale = t.TemplateData.ConditionType == 5 ? 1000 : 1;
                    return string.Format("{0}\n{1}/{2}", t.TemplateData.Description, t.Condition.Counter / scale, t.Condition.MaxValue / scale);
                });
                Assert.NotEmpty(expected);
                // Rows are compared sorted, since their order in the window is not fixed.
                Assert.Equal(expected.OrderBy(s => s), In<TaskElementController>("EveryDayTaskWindow").Select(r => r.Content.text).OrderBy(s => s));
                Close("EveryDayTaskWindow");
            }
        }

        [Fact]
        public void TheFreeGiftPaysWhenItsCountdownEndsAndStartsTheNextOne()
        {
            TestWorld.Reset();
            var ps = PlayerSettings.Instance;
            // A player past the guide, with a new player's gift chain.
            ps.GuideFinish = true;
            // A new manager starts the gift chain at its first gift. GuideFinish is reset in
            // finally for later facts.
            ps.FreeGiftManager = new FreeGiftManager();
            ps.FreeGiftManager.CheckRefresh();
            var first = ps.FreeGiftManager.TaskDictionary.Values.Single();
            try
            {
                using (TestWorld.StartServer())
                {
                    var gift = TestWorld.Login().FreeGiftPanelController;
                    int gold = ps.Gold;
                    // Pressed early, the gift button pays nothing.
                    gift.ReceiveGiftButton.onClick.Invoke();
                    EngineHost.Frame();
                    Assert.Equal((gold, TaskState.TaskRunning), (ps.Gold, first.State));

                    // Waits out the countdown, with 3 steps more than its length.
                    Assert.True(EngineHost.RunUntil(() => first.State == TaskState.TaskGetPrize, first.Condition.MaxValue + 3));
                    EngineHost.Frame();
                    // Once the gift can be claimed, the prompt shows the claim text instead of a
                    // countdown.
                    Assert.Equal("领取", gift.PromptText.text);
                    gift.ReceiveGiftButton.onClick.Invoke();
                    Assert.Equal(gold + first.TemplateData.Prize.Single().Num, ps.Gold);
                    // The next gift shows once the opening animation is over.
                    EngineHost.Frame();
                    var next = ps.FreeGiftManager.TaskDictionary.Values.Single();
                    Assert.Equal((first.TemplateData.NextTaskId, TaskState.TaskRunning), (next.TemplateData.TaskId, next.State));
                    Assert.Equal(next.TemplateData.Title, gift.Title.text);
                    // The new countdown shows as three two-digit fields with a leading 00 and a
                    // middle 00 or 01.
                    Assert.Matches(@"^00:0[01]:\d\d$", gift.PromptText.text);
                }
            }
            finally
            {
                ps.GuideFinish = false;
            }
        }

        [Fact]
        public void TheEquipWindowsRefreshCostsTheTablesPriceAndWithoutGoldOffersTheGoldShop()
        {
            TestWorld.Reset();
            SettingsTests.LoadMaster(1);
            var ps = PlayerSettings.Instance;
            var slots = SkillItemManager.Instance.SkillItemSlots;
            // The price of the next refresh is looked up from the current count, and gold is set
            // to that price plus 5, so one refresh leaves exactly 5.
            int cost = TemplateDataManager.SkillRandomCostTempateManager.GetCost(ps.SkillRandomCount).Cost.Num;
            int count = ps.SkillRandomCount;
            ps.Gold = cost + 5;
            using (TestWorld.StartServer())
            {
                TestWorld.Login().transform.Find("Panel/EquipButton").GetComponent<Button>().onClick.Invoke();
                Assert.True(EngineHost.RunUntil(() => TestWorld.IsOpen("EquipWindow"), 3));
                EngineHost.Frame();
                var panel = In<EquipSlotPanelController>("EquipWindow").Single();
                Assert.Equal(cost.ToString(), panel.TextCoinCostNumber.text);
                var refresh = In<Button>("EquipWindow").Single(b => b.name == "RefreshButton");
                var owned = slots.Values.Where(s => s.SlotType == SkillSlotType.OwnedType).ToList();
                var before = slots.Values.ToList();

                refresh.onClick.Invoke();
                Assert.Equal((5, count + 1), (ps.Gold, ps.SkillRandomCount));
                // Owned slots are the same objects after the refresh. Random slots are new
                // objects, and each shows its skill name at index SlotId − 3, since random slots
                // begin at id 3.
                Assert.Equal(owned, slots.Values.Where(s => s.SlotType == SkillSlotType.OwnedType));
                var random = slots.Values.Where(s => s.SlotType == SkillSlotType.RandomType).ToList();
                Assert.NotEmpty(random);
                Assert.All(random, s =>
                {
                    Assert.DoesNotContain(s, before);
                    Assert.Equal(s.ItemInfo.Name, panel.RandomControllerList[s.SlotId - 3].Descript.text);
                });

                // The next step of the table costs more than the 5 gold left.
                before = slots.Values.ToList();
                // The refused refresh changes neither gold, count nor slots, and opens the gold
                // shop.
                refresh.onClick.Invoke();
                Assert.Equal((5, count + 1), (ps.Gold, ps.SkillRandomCount));
                Assert.Equal(before, slots.Values);
                Assert.True(EngineHost.RunUntil(() => TestWorld.IsOpen("PurchaseGoldWindow"), 3));
            }
        }

        [Fact]
        public void TheTopBarsLevelOpensTheCurrentAndNextLevelsRewards()
        {
            TestWorld.Reset();
            var master = SettingsTests.LoadMaster(1);
            using (TestWorld.StartServer())
            {
                TestWorld.Login();
                // The level shown in the top bar is the button that opens the level window.
                Open(Object.FindObjectOfType<TopBarWindowController>().MasterLevelContent.GetComponent<Button>(), "MasterLevelWindow");
                var current = In<CurrentLevelInfoController>("MasterLevelWindow").Single().GetComponentsInChildren<BigInfoButtonController>();
                // The current level's cards list the skills the player owns.
                Assert.Equal(SkillItemManager.Instance.SkillItemDictionary.Values.Select(s => s.Name), current.Select(c => c.Name.text));
                // Level 1 pays gold and the slippery bomb: the bomb has a card.
                var next = In<NextLevelInfoController>("MasterLevelWindow").Single().GetComponentsInChildren<BigInfoButtonController>();
                Assert.Equal(new[] { TemplateDataManager.SkillItemInfoTemplateManager.GetByItemId(1011101).Name }, next.Select(c => c.Name.text));
                Assert.Equal(master.Level.ToString(), In<MasterLevel>("MasterLevelWindow").Single().LevelStr.text);
                In<MasterLevelDetailWindow>("MasterLevelWindow").Single().CloseButton.onClick.Invoke();
                EngineHost.Frame();
                Assert.False(TestWorld.IsOpen("MasterLevelWindow"));
            }
        }

        [Fact]
        public void TheTopBarsShopsListTheirProductsCloseAndLeaveARealMoneyPurchaseUnpaid()
        {
            TestWorld.Reset();
            var ps = PlayerSettings.Instance;
            var stores = TemplateDataManager.StoreTemplateManager;
            using (TestWorld.StartServer())
            {
                TestWorld.Login();
                int gold = ps.Gold, gem = ps.Gem;
                Open(Object.FindObjectOfType<GemController>().NeedGemButton, "PurchaseGemWindow");
                var gems = In<ItemProductController>("PurchaseGemWindow");
                // The gem shop lists every gem product from the table, in table order.
                Assert.Equal(stores.GemStoreItemDict.Values.Select(p => p.UIDescription), gems.Select(c => c.UIDescription.text));
                // A paid product with no payment callback leaves the gems unchanged.
                gems.First(c => c.Product.Fee > 0).PurchaseButton.onClick.Invoke();
                EngineHost.RunFor(0.3f);
                Assert.Equal(gem, ps.Gem);
                Close("PurchaseGemWindow");

                // Without ads removed, the daily gold is held back.
                Open(Object.FindObjectOfType<CoinController>().NeedCoinButton, "PurchaseGoldWindow");
                var golds = In<ItemProductController>("PurchaseGoldWindow");
                Assert.Equal(stores.GoldStoreItemDict.Values.Where(p => p.Type != StoreProductType.Daily).Select(p => p.UIDescription), golds.Select(c => c.UIDescription.text));
                // The Forever product is pressed but, unpaid, neither adds gold nor removes ads.
                golds.Single(c => c.Product.Type == StoreProductType.Forever).PurchaseButton.onClick.Invoke();
                EngineHost.RunFor(0.3f);
                Assert.Equal((gold, false), (ps.Gold, ps.IsAdsRemoved));
                Close("PurchaseGoldWindow");
            }
        }
    }
}
