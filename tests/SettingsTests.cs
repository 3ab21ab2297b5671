/*
 * Checks the game's settings, template tables and the player's models against the shipped data
 * files, one xUnit fact per behaviour. Each fact calls TestWorld.Reset and then drives the shared
 * singletons directly: PlayerSettings.Instance, MasterLevelInfo.Instance,
 * SkillItemManager.Instance, ProductSetting.Instance and GlobalEvent. It then compares values
 * taken before and after an action. The helpers at the end load the master level from a save at a
 * chosen level, send task events through the global event bus and create Unity components on new
 * GameObjects. Facts that swap shared state, such as the drop manager, a refresh action or the ads
 * flag, put it back in a finally block so later facts in the same process see the shipped values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Inside the namespace, so that the model Task/TaskState win over the global ones.
    using Assets.Code.Core;
    using Assets.Code.Models.Task;
    using Assets.Code.Settings;
    using Assets.Code.Settings.TemplateData;
    using Assets.Code.Utils;
    using Assets.Core;
    using Code.Settings.TemplateData;
    using MeltaLinServer.GameLogic.Settings.DropBag;

    /// <summary>
    /// Settings, template data and the player's models. The player's state is one per
    /// process: each test sets up what it needs and compares before with after.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Indexed by a task template's ConditionType in Progress, so only types 1 to 4 have an
        /// event name; index 0 holds null. This is why the facts pick tasks with ConditionType
        /// below 5 before counting.
        /// </summary>
        private static readonly string[] ConditionEvents = { null, "CollectRune", "MakeDamage", GlobalEventId.PlayerKilling, "ThrowItem" };

        [Fact]
        public void TheShippedSettingsLoadAndGiveARandomName()
        {
            TestWorld.Reset();
            Assert.False(string.IsNullOrEmpty(GameSettings.ServerUrlConfig.VersionURL));
            // More than three daily tasks exist, so the three-task roll checked below can draw
            // distinct ones.
            Assert.True(TemplateDataManager.TaskInfoTemplateManager.GetByTaskType(TaskType.DailyTask).Count > 3);
            Assert.NotEmpty(TemplateDataManager.LotteryInfoTemplateManager.GetByQuality(1).Cost);
            Assert.NotNull(GameSettings.DropManager.RandomDrop(1001));
            Assert.Equal("Round", RawDataManager.Instance.GetShapeConfig(1).Name);
            Assert.True(ProductSetting.Instance.GetProduct(1, 1).IsOwned);
            Assert.NotEmpty(SkillItemManager.Instance.Level1SkillItemDict);
            Assert.Equal(3, PlayerSettings.Instance.TaskManager.TaskDictionary.Count);
            Assert.True(MasterLevelInfo.Instance.Level >= 1);
            var name = NameSetting.Instance.GetRandomName();
            Assert.Contains(name, NameSetting.Instance.ChineseNameList);
            Assert.NotEmpty(NameSetting.Instance.FirstNameList);
        }

        [Fact]
        public void ThePlayersDataIsSavedEncryptedAndLoadsBack()
        {
            TestWorld.Reset();
            var saved = PlayerSettings.Instance;
            // A unique name, so finding it in the decrypted file proves it came from this save,
            // and its absence from the raw text shows the file is not plain text.
            saved.Name = "Saver" + Guid.NewGuid().ToString("N");
            saved.Gold += 7;
            saved.BestScore = 42;
            var tasks = saved.TaskManager;
            // CheckRefresh fills the day's tasks. Events only count once the player's controller
            // is set, so the single Progress call leaves that task at 1, as checked after the
            // reload.
            tasks.CheckRefresh();
            tasks.PlayerController = Hero();
            var task = tasks.TaskDictionary.Values.First(t => t.TemplateData.ConditionType < 5);
            Progress(task, tasks.PlayerController);
            // Counters keyed by task id, to compare with the same view of the reloaded tasks.
            var progress = tasks.TaskDictionary.ToDictionary(kv => kv.Key, kv => kv.Value.Condition.Counter);
            // An owned face in preview, as after buying the face being tried on, is saved as equipped.
            var face = ProductSetting.Instance.GetProduct(2, 2);
            // The original ownership and face are kept so the end of the fact can restore and save
            // them.
            var before = (face.IsOwned, saved.FaceId);
            (face.IsOwned, saved.PreviewFaceId) = (true, 2);
            saved.SaveSettings();
            // Exp is changed after the save, so getting back the old value proves the reload reads
            // the file and not the in-memory object.
            int exp = MasterLevelInfo.Instance.Exp;
            MasterLevelInfo.Instance.Exp = exp + 1;

            var file = GameSettings.DataSavePath + "PlayerData.dat";
            Assert.DoesNotContain(saved.Name, File.ReadAllText(file));
            // Passing true makes FileHelper.ReadFile return the decrypted contents, where the name
            // is present.
            Assert.Contains(saved.Name, FileHelper.ReadFile(file, true));
            // The game loads once per run; the level 1 skill list is what a second load trips on.
            SkillItemManager.Instance.Level1SkillItemDict.Clear();
            // LoadSettings replaces PlayerSettings.Instance with a new object, which is why saved
            // and loaded are compared with NotSame.
            PlayerSettings.LoadSettings();

            var loaded = PlayerSettings.Instance;
            Assert.NotSame(saved, loaded);
            Assert.Equal((saved.Name, saved.Gold, 42), (loaded.Name, loaded.Gold, loaded.BestScore));
            Assert.Equal(progress, loaded.TaskManager.TaskDictionary.ToDictionary(kv => kv.Key, kv => kv.Value.Condition.Counter));
            Assert.Equal(1, progress[task.TemplateData.TaskId]);
            Assert.Equal(exp, MasterLevelInfo.Instance.Exp);
            Assert.Equal(2, loaded.FaceId);
            (face.IsOwned, loaded.FaceId, loaded.PreviewFaceId) = (before.IsOwned, before.FaceId, before.FaceId);
            loaded.SaveSettings();
        }

        [Fact]
        public void DailyTasksRefreshOnANewDayCountBattleEventsAndPayTheirPrize()
        {
            TestWorld.Reset();
            var ps = PlayerSettings.Instance;
            var manager = ps.TaskManager;
            var old = manager.TaskDictionary.Values.ToList();
            // Moving the refresh date back one day makes CheckRefreshDate reroll the daily tasks:
            // three new Task objects, all running at zero.
            ps.AccessDateDict[RefreshDateType.DailyTaskDateType].RefreshDateTime = DateTime.Now.AddDays(-1);
            ps.CheckRefreshDate(RefreshDateType.DailyTaskDateType);
            var tasks = manager.TaskDictionary.Values.ToList();
            Assert.Equal(3, tasks.Count);
            Assert.All(tasks, t =>
            {
                Assert.DoesNotContain(t, old);
                Assert.Equal((TaskType.DailyTask, TaskState.TaskRunning, 0), ((TaskType)t.TemplateData.Type, t.State, t.Condition.Counter));
            });

            manager.PlayerController = Hero();
            var countable = tasks.Where(t => t.TemplateData.ConditionType < 5).ToList();
            // Only the player's own hero counts.
            countable.ForEach(t => Progress(t, new object()));
            Assert.All(countable, t => Assert.Equal(0, t.Condition.Counter));
            foreach (var t in countable)
            {
                // MaxValue events from the player's controller bring each task exactly to
                // TaskGetPrize.
                for (int i = 0; i < t.Condition.MaxValue; i++)
                {
                    Progress(t, manager.PlayerController);
                }
                Assert.Equal(TaskState.TaskGetPrize, t.State);
            }

            var panel = Ui<DailyTaskPanelController>();
            (panel.TaskPanel, panel.Content, panel.Coin, panel.Icon) = (new GameObject(), Ui<Text>(), Ui<Text>(), Ui<Image>());
            int gold = ps.Gold;
            foreach (var t in countable)
            {
                // Each GainReward pays one ready task. Once all are paid, CheckFinishTask reports
                // false.
                Assert.True(panel.CheckFinishTask());
                panel.GainReward();
            }
            Assert.False(panel.CheckFinishTask());
            // Only prize entries with ItemId 1 add gold. For example, two tasks paying 1:50 and
            // 1:100 add 150.
            Assert.Equal(gold + countable.Sum(t => t.TemplateData.Prize.Where(p => p.ItemId == 1).Sum(p => p.Num)), ps.Gold);
            Assert.All(countable, t => Assert.Equal(TaskState.TaskFinish, t.State));
        }

        [Fact]
        public void AFreeGiftOpensAfterItsCountdownAndItsClaimStartsTheNextOne()
        {
            TestWorld.Reset();
            var ps = PlayerSettings.Instance;
            // A fresh manager starts the gift chain at its first gift, and the player's settings
            // then point to it.
            var gifts = new FreeGiftManager();
            gifts.CheckRefresh();
            ps.FreeGiftManager = gifts;
            var first = Assert.Single(gifts.TaskDictionary.Values);
            // Half a second in, the countdown is still running.
            gifts.Update(0.5f);
            Assert.Equal(TaskState.TaskRunning, first.State);
            // Each engine step also advances the manager by 0.5 s, with a step limit of the
            // countdown's MaxValue plus 3.
            Assert.True(EngineHost.RunUntil(() =>
            {
                gifts.Update(0.5f);
                return first.State == TaskState.TaskGetPrize;
            }, first.Condition.MaxValue + 3));
            Assert.True(DateTime.Now >= first.Condition.DueTime);

            int gold = ps.Gold;
            // Claiming pays the gift's gold prize. The next Update replaces it with the gift named
            // by NextTaskId.
            first.SendPrize();
            Assert.Equal(gold + first.TemplateData.Prize.Single(p => p.ItemId == 1).Num, ps.Gold);
            gifts.Update(0.5f);
            var next = Assert.Single(gifts.TaskDictionary.Values);
            Assert.Equal(first.TemplateData.NextTaskId, next.TemplateData.TaskId);
            Assert.Equal(TaskState.TaskRunning, next.State);
            // The new countdown starts at the claim: its due time is about MaxValue seconds ahead,
            // with 5 s of slack.
            Assert.True(next.Condition.DueTime > DateTime.Now.AddSeconds(next.Condition.MaxValue - 5));
        }

        [Fact]
        public void MasterLevelUpsPayTheLevelsPrizeAndUnlockSkillSlots()
        {
            TestWorld.Reset();
            var ps = PlayerSettings.Instance;
            // Starts from level 1 with zero exp and no drawn slots.
            var master = LoadMaster(1);
            var skills = SkillItemManager.Instance;
            Assert.Equal(1, skills.OwnedSlotCounter);
            int gold = ps.Gold, gem = ps.Gem;

            // 50 exp stays at level 1, so level 1 needs more than 50.
            master.AddExp(50);
            Assert.Equal((1, 50), (master.Level, master.Exp));
            // 1 -> 2 pays level 1's 200 gold and the slippery bomb.
            master.AddExp(60);
            Assert.Equal((2, 10, gold + 200, gem), (master.Level, master.Exp, ps.Gold, ps.Gem));
            Assert.True(skills.SkillItemDictionary.ContainsKey(111));
            Assert.Equal(1, skills.OwnedSlotCounter);
            // 2 -> 3 pays level 2's 10 gems and opens the second slot.
            master.AddExp(200);
            Assert.Equal((3, 10, gold + 200, gem + 10), (master.Level, master.Exp, ps.Gold, ps.Gem));
            Assert.Equal(2, skills.OwnedSlotCounter);
            // Fills every owned slot, and there are two at level 3.
            master.OnRandomSkill();
            Assert.Equal(2, skills.SkillItemSlots.Values.Count(s => s.SlotType == SkillSlotType.OwnedType && s.ItemInfo != null));

            // Up to the top level (7): the rest is dropped there.
            master.AddExp(1800 + 1000);
            // Exp added past the top level is dropped, leaving 0. Further exp changes nothing, as
            // the last AddExp shows.
            Assert.Equal((7, 0), (master.Level, master.Exp));
            Assert.Null(master.NextTemplate);
            Assert.Equal((gold + 1000, gem + 30), (ps.Gold, ps.Gem));
            Assert.Equal(3, skills.OwnedSlotCounter);
            master.AddExp(100);
            Assert.Equal((7, 0), (master.Level, master.Exp));
        }

        [Fact]
        public void SkillSlotsRerollDailyIntoOwnedLockedAndRandomSlots()
        {
            TestWorld.Reset();
            var ps = PlayerSettings.Instance;
            // A used random count and yesterday's refresh date make loading at level 3 run the
            // daily skill refresh, which resets the count to 0.
            ps.SkillRandomCount = 2;
            ps.AccessDateDict[RefreshDateType.RandomSkillDateType].RefreshDateTime = DateTime.Now.AddDays(-1);
            LoadMaster(3);
            Assert.Equal(0, ps.SkillRandomCount);
            // Level 3: slots 0 and 1 hold owned skills, 2 is locked, 3 to 5 are drawn at random.
            var slots = SkillItemManager.Instance.SkillItemSlots;
            Assert.Equal(new[] { SkillSlotType.OwnedType, SkillSlotType.OwnedType, SkillSlotType.LockType },
                slots.Values.Where(s => s.SlotId < 3).OrderBy(s => s.SlotId).Select(s => s.SlotType));
            Assert.Contains(slots.Values, s => s.SlotId >= 3);
            Assert.All(slots.Values.Where(s => s.SlotId >= 3), s => Assert.Equal(SkillSlotType.RandomType, s.SlotType));
            // The paid reroll is the equip window's (ShopTests).
        }

        [Fact]
        public void ALotterySpendsItsCostForAHeroFragmentAndEnoughFragmentsUpgradeTheHero()
        {
            TestWorld.Reset();
            var ps = PlayerSettings.Instance;
            // With the first-draw bonus already given, the draw comes from the quality 1 bag and
            // not the first-draw bag.
            ps.AlreadyGiveFirstLotteryBonus = true;
            ps.Gold = 1000;
            AnimationEventManager.Instance.CheckAndExecuteAnimateEvent();

            Assert.True(ps.Lottery(1, out var won));
            // A quality 1 draw costs 100 gold: 1000 becomes 900.
            Assert.Equal(900, ps.Gold);
            int itemId = Assert.Single(won).ItemId;
            Assert.Contains(itemId, new[] { 2001, 2002, 2003 });
            var shape = TemplateDataManager.ShapeInfoTemplateManager.GetByItemId(itemId);
            var hero = ProductSetting.Instance.GetProduct(shape.Type, shape.ShapeId);
            Assert.True(hero.IsOwned && hero.Level >= 1);
            AnimateEvent shown = null;
            // The queued animation is delivered to the handler after one engine frame as a
            // HeroCountAnimateEvent for the drawn hero.
            AnimationEventManager.Instance.CheckAndExecuteAnimateEvent(e => shown = e);
            EngineHost.Frame();
            Assert.Equal(shape.ShapeId, Assert.IsType<HeroCountAnimateEvent>(shown).ItemId);

            int level = hero.Level;
            var upgrades = new List<int>();
            ProductSetting.Instance.OnProductUpgradeEvent += p => upgrades.Add(p.Level);
            // Adds one fragment fewer than the upgrade needs. For example, with 10 needed and 1
            // held, 8 are added, giving 9, and the level stays the same.
            ps.AddItem(itemId, TemplateDataManager.ShapeUpgradeTemplateManager.Get(shape.Quality, level).UpgradeNeedNum - hero.Count - 1);
            Assert.Equal(level, hero.Level);
            // The last fragment upgrades the hero, resets its count to 0 and raises
            // OnProductUpgradeEvent once with the new level.
            ps.AddItem(itemId, 1);
            Assert.Equal((level + 1, 0), (hero.Level, hero.Count));
            Assert.Equal(new[] { level + 1 }, upgrades);
        }

        [Fact]
        public void AnOutfitIsBoughtWithGoldOnce()
        {
            TestWorld.Reset();
            // A WindowManager must exist for a failed purchase to open the gold shop.
            new GameObject("windows").AddComponent<WindowManager>();
            var ps = PlayerSettings.Instance;
            // The first unowned, priced product that is not of type 1, the type the lottery facts
            // treat as heroes.
            var outfit = ProductSetting.Instance.ProductTypeDictionary.Values.SelectMany(d => d.Values).First(p => !p.IsOwned && p.Price > 0 && p.Type != 1);

            // One gold short: NotEnoughMoney, nothing is owned or spent, and the gold shop scene
            // loads within the step limit.
            ps.Gold = outfit.Price - 1;
            Assert.Equal(BuyItemError.NotEnoughMoney, ps.BuyItem(outfit.Type, outfit.Id));
            Assert.False(outfit.IsOwned);
            Assert.Equal(outfit.Price - 1, ps.Gold);
            Assert.True(EngineHost.RunUntil(() => SceneManager.GetSceneByName("PurchaseGoldWindow").isLoaded, 3));

            ps.Gold = outfit.Price + 10;
            Assert.Equal(BuyItemError.OK, ps.BuyItem(outfit.Type, outfit.Id));
            Assert.True(ps.CheckItemOwned(outfit.Type, outfit.Id));
            // Price + 10 minus the price leaves 10. A second purchase is refused as AlreadyOwned
            // and costs nothing.
            Assert.Equal(10, ps.Gold);
            Assert.Equal(BuyItemError.AlreadyOwned, ps.BuyItem(outfit.Type, outfit.Id));
            Assert.Equal(10, ps.Gold);
            Assert.Equal(BuyItemError.ItemNotFound, ps.BuyItem(outfit.Type, 999));
            // Ownership is saved: a fresh catalogue read from the files has it.
            var reread = new ProductSetting();
            reread.Load();
            Assert.True(reread.GetProduct(outfit.Type, outfit.Id).IsOwned);
        }

        [Fact]
        public void ARealMoneyPurchaseGrantsOnlyWhenThePaymentCallbacksSaySo()
        {
            TestWorld.Reset();
            new GameObject("windows").AddComponent<WindowManager>();
            var ps = PlayerSettings.Instance;
            var store = ps.StoreManage;
            var product = TemplateDataManager.StoreTemplateManager.GoldStoreItemDict.Values.First(p => p.Cost > 0);
            bool adsRemoved = ps.IsAdsRemoved;
            int gold = ps.Gold;
            try
            {
                // Purchase returns a trade id. Without a payment callback, nothing is paid and no
                // pending payment remains after 0.3 s.
                var tradeId = store.Purchase(product.Type, product.Number, product.Cost, product.Description, product.ProductId.ToString());
                EngineHost.RunFor(0.3f);
                Assert.Equal(gold, ps.Gold);
                Assert.False(store.PaymentList.ContainsKey(tradeId));

                var callbacks = new GameObject("PaymentCallbackManager").AddComponent<PaymentCallbackManager>();
                // The payment string is colon-separated: a method code first, then trade id,
                // amount, product type and product id.
                callbacks.AddPayment(string.Format("w:{0}:{1}:{2}:{3}", tradeId, product.Number, product.Type, product.ProductId));
                Assert.Equal(gold, ps.Gold);
                // Result code 0 grants the amount in gold, removes the pending payment and, for a
                // Forever product, sets IsAdsRemoved.
                callbacks.PaymentResultCallback("0:" + tradeId);
                Assert.Equal(gold + product.Number, ps.Gold);
                Assert.False(store.PaymentList.ContainsKey(tradeId));
                Assert.Equal(product.Type == StoreProductType.Forever, ps.IsAdsRemoved);
            }
            finally
            {
                // Restores the ads flag for later facts, whatever the purchase set.
                ps.IsAdsRemoved = adsRemoved;
            }
        }

        [Fact]
        public void PaymentResultsKeepPendingPaymentsSavedAndDropFailedOnes()
        {
            TestWorld.Reset();
            new GameObject("windows").AddComponent<WindowManager>();
            var ps = PlayerSettings.Instance;
            var callbacks = new GameObject("PaymentCallbackManager").AddComponent<PaymentCallbackManager>();
            string tradeId = Guid.NewGuid().ToString("N");
            int gold = ps.Gold;
            // Parsed into method Alipay, type Gem, amount 60 and product id 2, as the next
            // assertion checks.
            callbacks.AddPayment("a:" + tradeId + ":60:Gem:2");
            var payment = ps.StoreManage.PaymentList[tradeId];
            Assert.Equal((PurchaseMethod.Alipay, StoreProductType.Gem, 60, 2), (payment.PurchaseMethodType, payment.ProductType, payment.PurchaseGainNumber, payment.ProductId));

            // "1" is still waiting: kept, and saved so it is checked again on the next start.
            callbacks.PaymentResultCallback("1:" + tradeId);
            // PurchaseFinish saves the pending list to Store.json, and a fresh StoreManager
            // loading it still has the trade.
            ps.StoreManage.PurchaseFinish();
            var reread = new StoreManager();
            reread.Load("Store.json");
            Assert.True(reread.PaymentList.ContainsKey(tradeId));
            // Any other code is a failure: dropped, nothing granted.
            callbacks.PaymentResultCallback("2:" + tradeId);
            Assert.False(ps.StoreManage.PaymentList.ContainsKey(tradeId));
            Assert.Equal(gold, ps.Gold);
        }

        [Fact]
        public void RefreshDatesRunOnAnotherCalendarDayOnly()
        {
            TestWorld.Reset();
            var date = PlayerSettings.Instance.AccessDateDict[RefreshDateType.ShowAdsDateType];
            var action = date.RefreshAction;
            int runs = 0;
            // The refresh action is replaced by a counter and restored in finally, since the date
            // entry is shared player state.
            date.RefreshAction = () => runs++;
            try
            {
                // On the same calendar day nothing runs, and CheckTimes keeps its 3.
                date.RefreshDateTime = DateTime.Now;
                date.CheckTimes = 3;
                PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.ShowAdsDateType);
                Assert.Equal((0, 3), (runs, date.CheckTimes));
                // Yesterday's date runs the action once, resets CheckTimes to 0 and moves the date
                // to today.
                date.RefreshDateTime = DateTime.Now.AddDays(-1);
                PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.ShowAdsDateType);
                Assert.Equal((1, 0), (runs, date.CheckTimes));
                Assert.Equal(DateTime.Today, date.RefreshDateTime.Date);
                // A second check on the same day does not run again; runs stays 1 until the
                // future-date case.
                PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.ShowAdsDateType);
                // A clock set back a day refreshes too.
                date.RefreshDateTime = DateTime.Now.AddDays(1);
                PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.ShowAdsDateType);
                Assert.Equal(2, runs);
            }
            finally
            {
                date.RefreshAction = action;
            }

            // A daily roll needs at least as many daily tasks as it picks.
            var count = TemplateDataManager.TaskInfoTemplateManager.GetByTaskType(TaskType.DailyTask).Count;
            // Picking exactly as many daily tasks as exist gives each one once. Asking for one
            // more gives an empty dictionary rather than repeats.
            var all = new TaskManager { DailyTaskNum = count };
            all.CheckRefresh();
            Assert.Equal(count, all.TaskDictionary.Values.Select(t => t.TemplateData.TaskId).Distinct().Count());
            var none = new TaskManager { DailyTaskNum = count + 1 };
            none.CheckRefresh();
            Assert.Empty(none.TaskDictionary);
        }

        [Fact]
        public void ItemListsAndTemplatesParse()
        {
            TestWorld.Reset();
            // "=" separates entries and ":" separates item id from count, so "1:200=1011101:1"
            // gives item 1 ×200 and item 1011101 ×1.
            var list = SimpleItemNum.ParseSimpleItemList("1:200=1011101:1");
            Assert.Equal(new[] { (1, 200), (1011101, 1) }, list.Select(i => (i.ItemId, i.Num)));
            Assert.Empty(SimpleItemNum.ParseSimpleItemList(""));
            // An entry with no colon contributes no item, so only one item comes back.
            Assert.Single(SimpleItemNum.ParseSimpleItemList("5=2:3"));
            // A non-numeric id throws FormatException rather than being skipped.
            Assert.Throws<FormatException>(() => SimpleItemNum.ParseSimpleItemNum("a:1"));

            var levels = TemplateDataManager.MasterLevelTemplateManager;
            // Level 1 pays two prizes, gold and a skill item. Level 7, the top, pays none, and
            // level 8 does not exist.
            Assert.Equal(2, levels.Get(1).Value.Prize.Count);
            Assert.Empty(levels.Get(7).Value.Prize);
            Assert.Null(levels.Get(8));
            var tasks = TemplateDataManager.TaskInfoTemplateManager;
            // Task 201 chains to 202, while 203 ends its chain with NextTaskId 0.
            Assert.Equal(202, tasks.GetByTaskId(201).NextTaskId);
            Assert.Equal(0, tasks.GetByTaskId(203).NextTaskId);
            Assert.Equal((2, 5), (tasks.GetByTaskId(203).Prize[0].ItemId, tasks.GetByTaskId(203).Prize[0].Num));
            var costs = TemplateDataManager.SkillRandomCostTempateManager;
            // The refresh cost stops rising: 99 refreshes cost the same as 2.
            Assert.Equal(costs.GetCost(2).Cost.Num, costs.GetCost(99).Cost.Num);
            // ToSkillId maps item 1011002 to skill 110, the same id the skill template holds for
            // that item.
            Assert.Equal(110, SkillItemManager.ToSkillId(1011002));
            Assert.Equal(110, TemplateDataManager.SkillItemInfoTemplateManager.GetByItemId(1011002).Id);
            Assert.Equal(ItemType.Skin, TemplateDataManager.ItemTemplateManager.Get(2001).Type);
            Assert.Equal(StoreProductType.Forever, TemplateDataManager.StoreTemplateManager.GoldStoreItemDict[5].Type);
        }

        [Fact]
        public void TaskConditionsCountTheirOwnEventsUpToTheGoalAndPayOnce()
        {
            TestWorld.Reset();
            // Task 103 counts only ThrowItem events whose Arg0 is 111. Other names or items are
            // ignored, and the counter stops at its goal of 5.
            var task = new Task(TemplateDataManager.TaskInfoTemplateManager.GetByTaskId(103));
            var other = new GlobalEventArgs { Arg0 = 110 };
            var bomb = new GlobalEventArgs { Arg0 = 111 };
            task.OnEventHappen("ThrowItem", null, other);
            task.OnEventHappen("MakeDamage", null, bomb);
            Assert.Equal(0, task.Condition.Counter);
            for (int i = 0; i < 6; i++)
            {
                task.OnEventHappen("ThrowItem", null, bomb);
            }
            Assert.Equal((5, TaskState.TaskGetPrize), (task.Condition.Counter, task.State));

            int gold = PlayerSettings.Instance.Gold;
            // The second SendPrize pays nothing, so the gold rises by the 120 only once.
            task.SendPrize();
            task.SendPrize();
            Assert.Equal(gold + 120, PlayerSettings.Instance.Gold);
            Assert.Equal(TaskState.TaskFinish, task.State);

            var rune = new Task(TemplateDataManager.TaskInfoTemplateManager.GetByTaskId(104));
            // Task 104 counts only one of the two items it is sent, so its counter ends at 1.
            rune.OnEventHappen("CollectRune", null, bomb);
            rune.OnEventHappen("CollectRune", null, other);
            Assert.Equal(1, rune.Condition.Counter);
        }

        [Fact]
        public void DropsFollowTheirWeights()
        {
            TestWorld.Reset();
            var drops = new DropManager();
            drops.Load();
            // 4000 draws from bag 1001: 80/20 box weights give about 800 of 2003 and 1600 each of
            // 2001 and 2002, inside the asserted ranges.
            var counts = Enumerable.Range(0, 4000).Select(_ => drops.RandomDrop(1001).GetDropItemId())
                .GroupBy(i => i).ToDictionary(g => g.Key, g => g.Count());
            // Bag 1001: box 3001 (2001 or 2002 at 50/50) 80, box 3002 (2003) 20.
            Assert.Equal(new[] { 2001, 2002, 2003 }, counts.Keys.OrderBy(i => i));
            Assert.InRange(counts[2003], 650, 950);
            Assert.InRange(counts[2001], 1400, 1800);
            // An unknown bag id gives null.
            Assert.Null(drops.RandomDrop(4242));

            // Returns the box holding the item. With its weight at 0, item 2001 no longer drops.
            Assert.Equal(3001, drops.UpdateDropBoxItemWeight(2001, 0));
            Assert.All(Enumerable.Range(0, 200), _ => Assert.NotEqual(2001, drops.RandomDrop(1001).GetDropItemId()));
            // With box 3002 at 0, only 2002 is left. With both boxes at 0, the bag drops nothing.
            drops.UpdateDropBagItemWeight(3002, 0);
            Assert.All(Enumerable.Range(0, 200), _ => Assert.Equal(2002, drops.RandomDrop(1001).GetDropItemId()));
            drops.UpdateDropBagItemWeight(3001, 0);
            Assert.Null(drops.RandomDrop(1001));

            // The lottery charges nothing when the bag has nothing left to drop.
            var ps = PlayerSettings.Instance;
            var shipped = GameSettings.DropManager;
            ps.Gold = 1000;
            try
            {
                // The shipped drop manager is swapped for the emptied one and restored in finally.
                GameSettings.DropManager = drops;
                Assert.False(ps.Lottery(1, out _));
                Assert.Equal(1000, ps.Gold);
            }
            finally
            {
                GameSettings.DropManager = shipped;
            }
        }

        [Fact]
        public void TheLotteryRefusesWithoutMoneyAndGivesABetterFirstDraw()
        {
            TestWorld.Reset();
            new GameObject("windows").AddComponent<WindowManager>();
            var ps = PlayerSettings.Instance;
            // Hero levels and counts are captured to show that refused draws change no hero.
            var heroes = ProductSetting.Instance.ProductTypeDictionary[1].Values.Select(p => (p.Level, p.Count)).ToList();
            // 99 gold and no gems cover none of qualities 1, 3 or 9. Each draw is refused with
            // nothing spent, won stays null, and the gold shop opens.
            ps.Gold = 99;
            ps.Gem = 0;
            Assert.False(ps.Lottery(1, out var won));
            Assert.False(ps.Lottery(3, out won));
            Assert.False(ps.Lottery(9, out won));
            Assert.Null(won);
            Assert.Equal((99, 0), (ps.Gold, ps.Gem));
            Assert.Equal(heroes, ProductSetting.Instance.ProductTypeDictionary[1].Values.Select(p => (p.Level, p.Count)));
            Assert.True(EngineHost.RunUntil(() => SceneManager.GetSceneByName("PurchaseGoldWindow").isLoaded, 3));

            // The first quality 1 draw comes from the quality 2 bag (1002: heroes 2003 and 2004).
            ps.Gold = 100;
            ps.AlreadyGiveFirstLotteryBonus = false;
            Assert.True(ps.Lottery(1, out won));
            Assert.Contains(won[0].ItemId, new[] { 2003, 2004 });
            Assert.True(ps.AlreadyGiveFirstLotteryBonus);
            // The bonus draw still costs the quality 1 price: 100 becomes 0.
            Assert.Equal(0, ps.Gold);
        }

        /// <summary>
        /// The master level as the game loads it at start-up, from a save at the given level with
        /// no skill slots drawn yet.
        /// </summary>
        internal static MasterLevelInfo LoadMaster(int level)
        {
            // Sets the level, clears the drawn slots and saves, then loads again as start-up does.
            // ShopTests also relies on this setup.
            var master = MasterLevelInfo.Instance;
            (master.Level, master.Exp) = (level, 0);
            master.SkillSlot.Clear();
            master.Save();
            // Filled once per run by the game.
            SkillItemManager.Instance.Level1SkillItemDict.Clear();
            master.Load();
            return master;
        }

        /// <summary>One event toward the task's condition, as the battle sends it.</summary>
        private static void Progress(Task task, object sender)
        {
            // Sends the condition type's event with Arg0 set to the id before "=" in
            // ConditionValue, which is the value the task condition compares against.
            GlobalEvent.Instance.SendEvent(ConditionEvents[task.TemplateData.ConditionType], sender,
                new GlobalEventArgs { Arg0 = int.Parse(task.TemplateData.ConditionValue.Split('=')[0]) });
        }

        private static HeroNetController Hero()
        {
            return Inactive<HeroNetController>();
        }

        private static T Ui<T>() where T : Component
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }

        private static T Inactive<T>() where T : Component
        {
            // The GameObject is deactivated before AddComponent, so the component's Awake and
            // OnEnable do not run.
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }
    }
}
