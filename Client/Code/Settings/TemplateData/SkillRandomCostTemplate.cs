/*
 * Pairs an Id with a single item-and-count cost.
 */
using Assets.Code.Settings;

namespace Code.Settings.TemplateData
{
    public class SkillRandomCostTemplate
    {
        public int Id;

        public SimpleItemNum Cost;
    }

}
