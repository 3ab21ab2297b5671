/*
 * Fills the hero detail window from the context handed over when the window opens. It looks up the
 * product, item template, level configuration and upgrade table for the shape. It writes the name,
 * level and experience progress into the header, then spawns one row per attribute or special
 * skill into Content. Awake subscribes OnWindowOpened to the initializer so _context can be set
 * before Start reads it; Start does all the work once, and OnDestroy unsubscribes. Each row pairs
 * the current-level value with the next-level value, and rows for attributes or skills that appear
 * only at the next level are appended after the others.
 */
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Models;
using Assets.Code.Models.PlayerSpecialSkill;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Utils;
using Code.Views.Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroDetailWindowController : MonoBehaviour, IWindowAnimationHandler
{
    public WindowContextInitializer WindowIniter;

    /// <summary>
    /// 英雄图片
    /// </summary>
    public IconAvatarController AvatarController;

    /// <summary>
    /// Panel showing the experience earned by upgrading; Start hides it when the upgrade table has
    /// no entry for the next level.
    /// </summary>
    public GameObject UpgradeInfoPanel;

    /// <summary>
    /// 升级将会获得经验
    /// </summary>
    public Text UpgradeEarnedExp;

    /// <summary>
    /// 二级属性标题
    /// </summary>
    public Text LevelTitle;

    /// <summary>
    /// 容器
    /// </summary>
    public Transform Content;

    /// <summary>
    /// 名字
    /// </summary>
    public Text Name;

    /// <summary>
    /// 等级
    /// </summary>
    public Text Level;

    /// <summary>
    /// 经验Text
    /// </summary>
    public Text ExpDetail;

    /// <summary>
    /// 经验
    /// </summary>
    public Image ExpFg;

    /// <summary>
    /// Row prefab shared by every instance of this window; Start loads it from Resources only while
    /// it is null, so after the first successful load it is reused.
    /// </summary>
    public static GameObject DetailPrefab;

    /// <summary>
    /// Set by OnWindowOpened; Start dereferences it without a null check, so OnWindowInit must
    /// deliver a HeroDetailContext before this component's Start runs.
    /// </summary>
    private HeroDetailContext _context;

    /// <summary>
    /// Display text and icon name for each attribute type. Start indexes it directly, so any
    /// attribute type found in a level's properties needs an entry here, or the lookup throws
    /// KeyNotFoundException and the remaining rows are not built.
    /// </summary>
    public static readonly Dictionary<ShapeAttributeType, HeroDetailPropertyItem> PropertyDict = new Dictionary<ShapeAttributeType, HeroDetailPropertyItem>
    {
        {ShapeAttributeType.HP, new HeroDetailPropertyItem{Description= "血量", Icon = "HeartIcon"}},
        {ShapeAttributeType.STR, new HeroDetailPropertyItem{Description= "力量", Icon = "HandIcon"}},
        {ShapeAttributeType.SPD, new HeroDetailPropertyItem{Description= "移动速度", Icon = "SpeedIcon"}},
        {ShapeAttributeType.SKL1, new HeroDetailPropertyItem{Description= "冲刺技能CD减少", Icon = "DashIcon"}},
        {ShapeAttributeType.SKL2, new HeroDetailPropertyItem{Description= "投掷技能CD减少", Icon = "ThrowIcon"}},
        {ShapeAttributeType.DIST, new HeroDetailPropertyItem{Description= "投掷距离加成", Icon = "DistIcon"}},
        {ShapeAttributeType.OBJSPD, new HeroDetailPropertyItem{Description= "投掷物速度加成", Icon = "ObjSpdIcon"}},
        {ShapeAttributeType.HP_RECOVER, new HeroDetailPropertyItem{Description= "额外回血量", Icon = "ExtraHpIcon"}},
        {ShapeAttributeType.MISSILE_EXTRA_DAMAGE, new HeroDetailPropertyItem{Description= "导弹额外伤害增加", Icon = "MissileIcon"}},
        {ShapeAttributeType.COIN_EXTRA_PERCENT, new HeroDetailPropertyItem{Description= "额外金币获取数量提高", Icon = "CoinIcon"}},
        {ShapeAttributeType.BOMB_EXTRA_DAMAGE, new HeroDetailPropertyItem{Description= "炸弹额外伤害增加", Icon = "BombDmgIcon"}},
        {ShapeAttributeType.SHIELD_EXTRA_TIME_PERCENT, new HeroDetailPropertyItem{Description= "护盾持续时间提高", Icon = "ShieldIcon"}},
        {ShapeAttributeType.VIEW_SIZE_SCALE, new HeroDetailPropertyItem{Description= "视野放大", Icon = "ViewChangeIcon"}},
        {ShapeAttributeType.BLACKHOLE_EXTRA_FORCE_PERCENT, new HeroDetailPropertyItem{Description= "黑洞的额外吸力加强", Icon = "BlackHolePowerupIcon"}},
        {ShapeAttributeType.FIREBALL_EXTRA_TIME_PERCENT, new HeroDetailPropertyItem{Description= "火弹持续时间提高", Icon = "FireballExtendIcon"}},
        {ShapeAttributeType.ICEBLOCK_EXTRA_TIME_PERCENT, new HeroDetailPropertyItem{Description= "冰冻持续时间提高", Icon = "IcePowerupIcon"}},
        {ShapeAttributeType.IMMUNE_TO_ICEBLOCK, new HeroDetailPropertyItem{Description= "免疫冰冻效果", Icon = "ImmuteIceIcon"}},
        {ShapeAttributeType.IMMUNE_TO_FIREBALL, new HeroDetailPropertyItem{Description= "免疫火焰效果", Icon = "ImmuteFireballIcon"}},
        {ShapeAttributeType.IMMUNE_TO_LOCKSKILL, new HeroDetailPropertyItem{Description= "免疫沉默效果", Icon = "ImmuteSilentIcon"}},
        {ShapeAttributeType.IMMUNE_TO_BLACKHOLE, new HeroDetailPropertyItem{Description= "免疫黑洞效果", Icon = "ImmuteBlackHoleIcon"}},
    };

    /// <summary>
    /// Same role for special skills, with the same lookup rule. The description is passed to the
    /// skill's GetDescription as its argument, and two entries contain a {0} placeholder.
    /// </summary>
    public static readonly Dictionary<PlayerSpecialSkillType, HeroDetailPropertyItem> SpecialSkillPropertyDict = new Dictionary<PlayerSpecialSkillType, HeroDetailPropertyItem>
    {
        {PlayerSpecialSkillType.AddItemAttack, new HeroDetailPropertyItem{ Description = "举起{0}时伤害增加", Icon = "CarrotPowerupIcon"}},
        {PlayerSpecialSkillType.HealUpWhenAttack, new HeroDetailPropertyItem{ Description = "攻击恢复{0}点血概率提高", Icon = "ExtraHpIcon"}},
        {PlayerSpecialSkillType.SpeedUpWhenLiftItem, new HeroDetailPropertyItem{ Description = "每举一个道具速度增加", Icon = "SpeedUpIcon"}}
    };

    public void OnWindowAnimationEnd()
    {

    }

    public void OnWindowBeginAnimationEnd()
    {

    }

    private void Awake()
    {
        // Subscribing in Awake, before Start, lets the window system deliver the context between
        // the two.
        WindowIniter.OnWindowInit += OnWindowOpened;
    }

    // Use this for initialization
    void Start()
    {
        if (DetailPrefab == null)
        {
            DetailPrefab = Resources.Load<GameObject>("Prefabs/UI/DetailElement");
        }

        //ShowData
        var id = (int)_context.ShapeType;
        var shapeId = _context.ShapeId;
        var product = ProductSetting.Instance.GetProduct(id, shapeId);
        var itemTemplate = TemplateDataManager.ItemTemplateManager.Get(product.ShapeInfo.ItemId);

        var shapeInfoConfig = TemplateDataManager.ShapeInfoTemplateManager.GetShapeInfoConfigBy(shapeId, id);
        // Attributes and special skills the shape has at its current level; these drive the first
        // two row loops.
        var sumLevelInfo = shapeInfoConfig.GetSumLevelInfo(product.Level);
        var levelProperties = sumLevelInfo.LevelProperties;
        var levelSpecialSkills = sumLevelInfo.SpecialSkillList; 
        // These stay null when there is no next level, and the last two loops test for that to
        // skip next-level-only rows.
        Dictionary<ShapeAttributeType, int> upgradeLevelProperties = null;
        List<PlayerSpecialSkillBase> upgradeLevelSpecialkills = null;

        // Upgrade table entry for this quality and level; its UpgradeNeedNum selects both the
        // experience text and the bar width below.
        var levelUpgradeInfo = TemplateDataManager.ShapeUpgradeTemplateManager.Get(product.ShapeInfo.Quality, product.Level);

        // The avatar uses the player's preview face, hat and glasses settings, not values from the
        // context.
        IconAvatarController.LoadAvatar(AvatarController, shapeId, PlayerSettings.Instance.PreviewFaceId, PlayerSettings.Instance.PreviewHatId, PlayerSettings.Instance.PreviewGlassId);

        Name.text = itemTemplate.Name;
        Name.color = Utils.GetQualityColor(product.ShapeInfo.Quality);
        Level.text = product.Level.ToString();

        // A positive need shows progress such as 3/10, zero shows the not-owned text, and a
        // negative value shows Max.
        if (levelUpgradeInfo.UpgradeNeedNum > 0)
        {
            ExpDetail.text = string.Format("{0}/{1}", product.Count, levelUpgradeInfo.UpgradeNeedNum);
        }
        else if (levelUpgradeInfo.UpgradeNeedNum == 0)
        {
            ExpDetail.text = "未拥有";
        }
        else
        {
            ExpDetail.text = "Max";
        }

        // The bar is scaled from its current width. With Count 3 and need 10 the width is
        // multiplied by 0.3, while Count 15 is clamped to full width. When the need is zero or
        // negative the width is left unchanged.
        var rect = ExpFg.rectTransform.sizeDelta;
        if (levelUpgradeInfo.UpgradeNeedNum > 0)
        {
            rect.x *= Mathf.Clamp01((float)product.Count / (float)levelUpgradeInfo.UpgradeNeedNum);
        }
        ExpFg.rectTransform.sizeDelta = rect;

        // A missing entry for level + 1 means there is no next level. The upgrade panel is hidden,
        // the title switches to the current-level text, and every NextValue below is 0.
        var nextLevelUpgradeInfo = TemplateDataManager.ShapeUpgradeTemplateManager.Get(product.ShapeInfo.Quality, product.Level + 1);
        if (nextLevelUpgradeInfo == null)
        {
            UpgradeInfoPanel.gameObject.SetActive(false);
            LevelTitle.text = "当前等级";
        }
        else
        {
            // The earned experience is read from the current level's entry. The next-level values
            // come from GetCurrentLevelInfo, not from GetSumLevelInfo as used for the current
            // level.
            UpgradeEarnedExp.text = levelUpgradeInfo.MasterLevelExp.ToString();
            var nextTotalLevelInfo = shapeInfoConfig.GetCurrentLevelInfo(product.Level + 1);
            upgradeLevelProperties = nextTotalLevelInfo.LevelProperties;
            upgradeLevelSpecialkills = nextTotalLevelInfo.SpecialSkillList;
        }

        // One row per attribute held now. The next value is looked up by type and stays 0 when the
        // next level lacks it, because TryGetValue writes the default on a miss.
        foreach (var item in levelProperties)
        {
            var data = new HeroDetailElementInfo();
            data.CurrentValue = item.Value;
            if (nextLevelUpgradeInfo == null)
            {
                data.NextValue = 0;
            }
            else
            {
                var nextValue = 0;
                upgradeLevelProperties.TryGetValue(item.Key, out nextValue);
                data.NextValue = nextValue;
            }
            var info = PropertyDict[item.Key];
            data.Description = info.Description;
            data.IconName = info.Icon;
            data.Type = item.Key;

            AddElement(data);
        }

        // One row per current special skill. The next value comes from a linear search on Type
        // that takes the first match, and stays 0 if no next-level skill has that type.
        foreach (var item in levelSpecialSkills)
        {
            var data = new HeroDetailElementInfo2();
            data.CurrentValue = item.GetValue();
            if (nextLevelUpgradeInfo == null)
            {
                data.NextValue = 0;
            }
            else
            {
                var nextValue = 0;
                foreach (var skill in upgradeLevelSpecialkills)
                {
                    if (skill.Type == item.Type)
                    {
                        nextValue = skill.GetValue();
                        break;
                    }
                }
                data.NextValue = nextValue;
            }
            var info = SpecialSkillPropertyDict[item.Type];
            data.Description = item.GetDescription(info.Description);
            data.IconName = info.Icon;
            data.Type = item.Type;

            AddElement(data);
        }

        // Attributes that exist only at the next level get a row with current value 0, placed
        // after all rows for existing attributes.
        if (upgradeLevelProperties != null)
        {
            foreach (var item in upgradeLevelProperties)
            {
                var value = 0;
                var result = levelProperties.TryGetValue(item.Key, out value);
                if (!result)
                {
                    var data = new HeroDetailElementInfo();
                    data.CurrentValue = 0;
                    data.NextValue = item.Value;

                    var info = PropertyDict[item.Key];
                    data.Description = info.Description;
                    data.IconName = info.Icon;
                    data.Type = item.Key;

                    AddElement(data);
                }
            }
        }

        // Likewise for special skills new at the next level, matched against current skills by
        // Type only.
        if (upgradeLevelSpecialkills != null)
        {
            foreach (var item in upgradeLevelSpecialkills)
            {
                var exists = false;
                foreach (var curItem in levelSpecialSkills)
                {
                    if (item.Type == curItem.Type)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    var data = new HeroDetailElementInfo2();
                    data.CurrentValue = 0;
                    data.NextValue = item.GetValue();

                    var info = SpecialSkillPropertyDict[item.Type];
                    data.Description = item.GetDescription(info.Description);
                    data.IconName = info.Icon;
                    data.Type = item.Type;

                    AddElement(data);
                }
            }
        }
    }

    private void OnDestroy()
    {
        WindowIniter.OnWindowInit -= OnWindowOpened;
    }

    /// <summary>
    /// Parents a new row under Content. Scale and local position are reset because SetParent keeps
    /// the world transform by default, which would otherwise carry the parent's scaling into the
    /// row.
    /// </summary>
    private void AddElement(HeroDetailElementInfo info)
    {
        var go = GameObject.Instantiate(DetailPrefab);
        go.transform.SetParent(Content);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        var controller = go.GetComponent<HeroDetailElementController>();
        controller.UpdateDetail(info);
    }

    /// <summary>
    /// Overload for special-skill rows; identical apart from the info type handed to UpdateDetail.
    /// </summary>
    private void AddElement(HeroDetailElementInfo2 info)
    {
        var go = GameObject.Instantiate(DetailPrefab);
        go.transform.SetParent(Content);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        var controller = go.GetComponent<HeroDetailElementController>();
        controller.UpdateDetail(info);
    }

    private void OnWindowOpened(object obj)
    {
        // The as cast leaves _context null for any other argument type, and Start would then fail
        // on it.
        _context = obj as HeroDetailContext;
    }

    /// <summary>
    /// button事件，关闭窗口
    /// </summary>
    public void OnClose()
    {
        // Closes by window name, so this string must match the name the window is opened under.
        WindowManager.Instance.CloseWindow("HeroDetailWindow", null);
    }
}
