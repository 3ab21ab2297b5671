using UnityEngine;
using Assets.Code.Settings.TemplateData;
using LumenWorks.Framework.IO.Csv;

namespace Assets.Code.Settings
{
    /// <summary>
    /// 商品信息模板
    /// </summary>
    public class ItemInfoTemplate
    {
        /// <summary>
        /// 商品唯一ID
        /// </summary>
        public int ItemId;

        /// <summary>
        /// 商品类型
        /// </summary>
        public ItemType Type;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 描述
        /// </summary>
        public string Description;

        /// <summary>
        /// 图标路径
        /// </summary>
        public string Icon;
    }
}
