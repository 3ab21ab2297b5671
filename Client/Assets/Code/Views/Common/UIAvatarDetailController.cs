/*
 * Fills an avatar detail panel for the shape chosen in an assigned UIAvatarController and
 * refreshes it whenever that controller raises OnAvatarChanged. UpdateDetail reads the product,
 * shape config, upgrade template and item template for the shape. It builds a greyed or plain
 * rich-text skill description and packs the rest into an AvatarDetailInfo. UpdateDetailInfo then
 * rebuilds the heart and hand icon rows, tints the name and sizes the progress bar. Start must run
 * before the first refresh, because it loads the icon prefabs and records the bar's full width.
 */
namespace Assets.Code.Views.Common
{
    using System;
    using System.Collections.Generic;
    using Assets.Code.Models;
    using Assets.Code.Settings;
    using Assets.Code.Settings.TemplateData;
    using UnityEngine;
    using UnityEngine.UI;
    using ModelsAvatarDetail = global::Assets.Code.Models;
    using SettingsShape = global::Assets.Code.Settings;
    using SettingsTemplateData = global::Assets.Code.Settings.TemplateData;

    public class UIAvatarDetailController : MonoBehaviour
    {
        public GameObject HeartPanel;
        public GameObject HandPanel;
        public Text Name;
        public Text LevelNum;
        public Text LevelDes;
        public Image LevelExpFg;
        public Canvas UnlockCanvas;
        public Text Description;

        private UIAvatarController _avatarController;
        /// <summary>
        /// Highest level listed in the description for each quality, so quality 1 walks levels 0 to
        /// 5. Any other quality makes the dictionary indexer throw.
        /// </summary>
        private static Dictionary<int, int> _quality2MaxLevelMap = new Dictionary<int, int>()
        {
            { 1, 5 },
            { 2, 4 },
            { 3, 3 }
        };

        private GameObject _heartPrefab;
        private GameObject _handPrefab;

        /// <summary>
        /// Full bar width captured once in Start, so each refresh scales from the full width rather
        /// than from the last fill.
        /// </summary>
        private float _originWidth;

        public UIAvatarController AvatarController
        {
            get
            {
                return _avatarController;
            }

            set
            {
                // Setting the same controller again changes nothing, so no duplicate handler is
                // added.
                if (_avatarController != value)
                {
                    if (value != null)
                    {
                        // Removing the handler from the incoming controller first keeps the +=
                        // below from subscribing it twice if it was already attached.
                        value.OnAvatarChanged -= UpdateDetail;
                    }

                    if (_avatarController != null)
                    {
                        _avatarController.OnAvatarChanged -= UpdateDetail;
                    }

                    _avatarController = value;
                    if (_avatarController != null)
                    {
                        _avatarController.OnAvatarChanged += UpdateDetail;
                    }
                }
            }
        }

        private void Start()
        {
            _heartPrefab = Resources.Load<GameObject>("Prefabs/Heart");
            _handPrefab = Resources.Load<GameObject>("Prefabs/Bullet");

            _originWidth = LevelExpFg.rectTransform.sizeDelta.x;
        }

        public void UpdateDetail()
        {
            int shapeType = 1;
            int shapeId = AvatarController.ShapeId;
            ProductItem product = ProductSetting.Instance.GetProduct(shapeType, shapeId);
            ModelsAvatarDetail.ShapeInfoConfig infoConfig = TemplateDataManager.ShapeInfoTemplateManager.GetShapeInfoConfigBy(shapeId, shapeType);

            // A product at level 0 is shown and looked up as level 1. The description loop further
            // down still compares against the raw product.Level.
            int Level = product.Level == 0 ? 1 : product.Level;

            // Totals of each attribute up to this level. HP and STR must both be present, or the
            // indexers below throw.
            Dictionary<ModelsAvatarDetail.ShapeAttributeType, int> infoDict = infoConfig.GetSumLevelInfo(Level).LevelProperties;

            ShapeUpgradeInfoTemplate upgradeData = TemplateDataManager.ShapeUpgradeTemplateManager.Get(product.ShapeInfo.Quality, Level);

            int toHeart = infoDict[ModelsAvatarDetail.ShapeAttributeType.HP];
            int toHand = infoDict[ModelsAvatarDetail.ShapeAttributeType.STR];

            ItemInfoTemplate item = TemplateDataManager.ItemTemplateManager.Get(product.ShapeInfo.ItemId);

            AvatarDetailInfo detailInfo = new AvatarDetailInfo()
            {
                Name = item.Name,
                Level = Level,
                Quality = product.ShapeInfo.Quality,

                CurrentCount = product.Count,
                MaxCount = upgradeData.UpgradeNeedNum,

                Heart = toHeart,
                Hand = toHand
            };

            if (UnlockCanvas != null)
            {
                if (!product.IsOwned)
                {
                    UnlockCanvas.gameObject.SetActive(true);
                }
                else
                {
                    UnlockCanvas.gameObject.SetActive(false);
                }
            }

            if (Description != null)
            {
                // The description is reset and rebuilt from scratch on every refresh, so repeated
                // updates do not stack text.
                item.Description = string.Empty;

                var maxLevel = _quality2MaxLevelMap[product.ShapeInfo.Quality];
                var curLevel = product.Level;
                // The bound is inclusive. Levels whose info is null are skipped, so gaps in the
                // config are tolerated.
                for (int i = 0; i <= maxLevel; i++)
                {
                    var levelInfo = infoConfig.GetCurrentLevelInfo(i);
                    if (levelInfo == null)
                    {
                        continue;
                    }

                    var infos = levelInfo.SpecialSkillList;
                    foreach (var info in infos)
                    {
                        // A skill is greyed when the shape is not owned or its required level is
                        // above the current one. Example: current level 2 and a skill needing
                        // level 4 gives grey text, then " - 4" plus the level-unlock suffix.
                        if (!product.IsOwned || (info.RequireLevel > curLevel))
                        {
                            item.Description += "<color=grey>";
                        }

                        item.Description += info.GetDescription(HeroDetailWindowController.SpecialSkillPropertyDict[info.Type].Description);

                        // Level 0 skills of an unowned shape get the ownership suffix instead of a
                        // level number.
                        if (!product.IsOwned && i == 0)
                        {
                            item.Description += " - 拥有后解锁</color>";
                        }
                        else if (info.RequireLevel > curLevel)
                        {
                            item.Description += " - " + info.RequireLevel + "级解锁</color>";
                        }

                        item.Description += "\n";
                    }

                    var levelInfoDict = levelInfo.LevelProperties;
                    foreach (var pair in levelInfoDict)
                    {
                        // Only attributes in SpecialAttributeList are listed. Here the loop level
                        // i, not a per-entry requirement, decides greying and the unlock label.
                        if (ModelsAvatarDetail.ShapeInfoConfig.SpecialAttributeList.Contains(pair.Key))
                        {
                            if (!product.IsOwned || (i > curLevel))
                            {
                                item.Description += "<color=grey>";
                            }

                            item.Description += HeroDetailWindowController.PropertyDict[pair.Key].Description;

                            if (!product.IsOwned && i == 0)
                            {
                                item.Description += " - 拥有后解锁</color>";
                            }
                            else if (i > curLevel)
                            {
                                item.Description += " - " + i + "级解锁</color>";
                            }

                            item.Description += "\n";
                        }
                    }
                }

                Description.text = item.Description;
            }

            UpdateDetailInfo(detailInfo);
        }

        private void UpdateDetailInfo(AvatarDetailInfo info)
        {
            // The child count is read once, and index 0 is destroyed each pass. DestroyImmediate
            // detaches the child at once, so the remaining children shift down.
            int heartCount = HeartPanel.transform.childCount;
            for (int i = 0; i < heartCount; i++)
            {
                Transform child = HeartPanel.transform.GetChild(0);
                GameObject.DestroyImmediate(child.gameObject);
            }

            int handCount = HandPanel.transform.childCount;
            for (int i = 0; i < handCount; i++)
            {
                Transform child = HandPanel.transform.GetChild(0);
                GameObject.DestroyImmediate(child.gameObject);
            }

            // One icon is created per attribute point, e.g. Heart 3 gives three heart icons. A
            // count of zero or less leaves the row empty.
            for (int i = 0; i < info.Heart; ++i)
            {
                GameObject heart = GameObject.Instantiate<GameObject>(_heartPrefab);
                // SetParent keeps world position by default, so scale and local position are reset
                // to fit the layout.
                heart.transform.SetParent(HeartPanel.transform);
                heart.transform.localScale = Vector3.one;
                heart.transform.localPosition = Vector3.zero;
            }

            for (int i = 0; i < info.Hand; ++i)
            {
                GameObject hand = GameObject.Instantiate<GameObject>(_handPrefab);
                hand.transform.SetParent(HandPanel.transform);
                hand.transform.localScale = Vector3.one;
                hand.transform.localPosition = Vector3.zero;
            }

            if (Name != null)
            {
                Name.text = info.Name;

                // Quality 1 is green and 2 is blue. Every other value, including 3, is magenta.
                if (info.Quality == 1)
                {
                    Name.color = Color.green;
                }
                else if (info.Quality == 2)
                {
                    Name.color = Color.blue;
                }
                else
                {
                    Name.color = Color.magenta;
                }
            }

            // A MaxCount of -1 marks the final level. The label then reads "Max" and the bar stays
            // at full width.
            if (info.MaxCount == -1)
            {
                LevelDes.text = "Max";
            }
            else
            {
                LevelDes.text = string.Format("{0}/{1}", info.CurrentCount, info.MaxCount);
            }

            LevelNum.text = info.Level.ToString();

            var fillSize = LevelExpFg.rectTransform.sizeDelta;
            fillSize.x = _originWidth;
            if (info.MaxCount != -1)
            {
                // Fill is the share of the required count, clamped to 0..1. Example: width 200
                // with 3 of 10 gives 60, and 12 of 10 still gives 200.
                fillSize.x *= Mathf.Clamp01((float)info.CurrentCount / (float)info.MaxCount);
            }

            LevelExpFg.rectTransform.sizeDelta = fillSize;
        }
    }
}
