/*
 * Keeps one static instance of each CSV template manager and loads them all from the csv folder
 * under GameSettings.ResourceConfigPath. The instances are created when the class is first used,
 * but their data is read only when LoadTemplateData runs, so callers must run it before querying
 * any manager through these fields.
 */
using Code.Settings.TemplateData;

namespace Assets.Code.Settings.TemplateData
{
    public class TemplateDataManager
    {
        public static MasterLevelTemplateManager MasterLevelTemplateManager = new MasterLevelTemplateManager();
        public static ItemTemplateManager ItemTemplateManager = new ItemTemplateManager();
        public static SkillItemInfoTemplateManager SkillItemInfoTemplateManager = new SkillItemInfoTemplateManager();
        public static ShapeInfoTemplateManager ShapeInfoTemplateManager = new ShapeInfoTemplateManager();
        public static ShapeUpgradeTemplateManager ShapeUpgradeTemplateManager = new ShapeUpgradeTemplateManager();
        public static LotteryInfoTemplateManager LotteryInfoTemplateManager = new LotteryInfoTemplateManager();
        public static TaskInfoTemplateManager TaskInfoTemplateManager = new TaskInfoTemplateManager();
        public static StoreTemplateManager StoreTemplateManager = new StoreTemplateManager();

        public static SkillRandomCostTempateManager SkillRandomCostTempateManager =
            new SkillRandomCostTempateManager();

        /// <summary>
        /// Built once when the class is first used; e.g. a ResourceConfigPath of Config/ makes the
        /// store table Config/csv/StoreList.csv.
        /// </summary>
        public static string CsvPath = GameSettings.ResourceConfigPath + "csv/";

        /// <summary>
        /// Tables load one after another with no exception handling, so a failure in one ReadCsv
        /// call leaves every table after it unloaded.
        /// </summary>
        public static void LoadTemplateData()
        {
            //MasterLevelTemplateManager
            MasterLevelTemplateManager.ReadCsv(CsvPath + "MasterLevel.csv", true);
            //读物品配置表
            ItemTemplateManager.ReadCsv(CsvPath + "Item.csv", true);
            //读技能配置表
            SkillItemInfoTemplateManager.ReadCsv(CsvPath + "Skill.csv", true);
            //读形状信息配置
            ShapeInfoTemplateManager.ReadCsv(CsvPath + "ShapeInfo.csv", true);
            //读形状升级配置
            ShapeUpgradeTemplateManager.ReadCsv(CsvPath + "ShapeUpgradeInfo.csv", true);
            //读抽奖配置
            LotteryInfoTemplateManager.ReadCsv(CsvPath + "Lottery.csv", true);
            //等级任务配置
            TaskInfoTemplateManager.ReadCsv(CsvPath + "Task.csv", true);
            //商店配置
            StoreTemplateManager.ReadCsv(CsvPath + "StoreList.csv", true);
            //技能随机权重配置
            SkillRandomCostTempateManager.ReadCsv(CsvPath + "SkillRandomCost.csv", true);
        }
    }
}
