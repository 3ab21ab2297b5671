using System.Collections.Generic;

namespace Assets.Code.Settings.TemplateData
{
    /// <summary>
    /// One row of MasterLevel.csv: the experience needed to leave the level and the prize paid
    /// when it is left. An UpgradeExp of 0 marks the top level.
    /// </summary>
    public struct MasterLevelTemplate
    {
        public int Level;
        public int UpgradeExp;
        public List<SimpleItemNum> Prize;
    }
}
