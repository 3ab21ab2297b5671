/*
 * Formats rows of a hero detail panel, one row per shape attribute or special skill. Two static
 * tables map each attribute type or skill type to a divisor and two format strings. The matching
 * UpdateDetail overload looks up the row's type, loads its icon and fills the description, the
 * current value and, when non-zero, the next value. A type with no table entry leaves the row
 * exactly as it was.
 */
using Assets.Code.Models;
using PlayerSpecialSkill = Assets.Code.Models.PlayerSpecialSkill;
using Assets.Code.Settings;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// How one attribute row is shown: the raw value is divided by Factor and inserted into Format1 for
/// the current value or into Format2 for the next value.
/// </summary>
public class HeroDetailPropertyItemFormula {
    /// <summary>
    /// Raw values are divided by this before formatting. A Factor below 1 enlarges the value: 0.01
    /// turns a fraction into a percentage. No entry in either table uses 0.
    /// </summary>
    public float Factor;
    /// <summary>
    /// Used for the current value; with "{0}%" a divided value of 12 shows as "12%".
    /// </summary>
    public string Format1;
    /// <summary>
    /// Used for the next value; the leading "+" makes it read as an increase, so 5 shows as "+5".
    /// </summary>
    public string Format2;
}
/// <summary>
/// One detail row. Its UI references are written only by the UpdateDetail overloads, and the empty
/// Start leaves them untouched.
/// </summary>
public class HeroDetailElementController : MonoBehaviour
{
    public Image Icon;
    public Text Descript;
    public Text CurrentValue;
    public Text NextValue;
    /// <summary>
    /// Applied to PanelBg when a row has no next value, so that row looks dimmed next to the
    /// others.
    /// </summary>
    public Color HideColor;
    public Image PanelBg;

    /// <summary>
    /// Display rules for each shape attribute. SPD has Factor 100, so a raw 250 shows as "2.5". The
    /// IMMUNE_TO_* entries have Factor 0.01, so a raw 0.3 shows as "30%". Attribute types with no
    /// entry here are left blank by UpdateDetail.
    /// </summary>
    static readonly Dictionary<ShapeAttributeType, HeroDetailPropertyItemFormula> _propertyDict = new Dictionary<ShapeAttributeType, HeroDetailPropertyItemFormula>
    {
        {ShapeAttributeType.HP, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}",
                    Format2 = "+{0}",
        }},
        {ShapeAttributeType.STR, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}",
                    Format2 = "+{0}",
        }},
        {ShapeAttributeType.SPD, new HeroDetailPropertyItemFormula{
             Factor = 100f,
             Format1 = "{0}",
             Format2 = "+{0}",
        }},
        {ShapeAttributeType.SKL1, new HeroDetailPropertyItemFormula{
            Factor = 1f,
            Format1 = "{0}%",
            Format2 = "+{0}%",
        }} ,
        {ShapeAttributeType.SKL2, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
        {ShapeAttributeType.DIST, new HeroDetailPropertyItemFormula{
             Factor = 1f,
             Format1 = "{0}%",
             Format2 = "+{0}%",
        }},
        {ShapeAttributeType.OBJSPD, new HeroDetailPropertyItemFormula{
            Factor = 1f,
            Format1 = "{0}%",
            Format2 = "+{0}%",
        }} ,
        {ShapeAttributeType.HP_RECOVER, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}",
                    Format2 = "+{0}",
        }},
        {ShapeAttributeType.MISSILE_EXTRA_DAMAGE, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}",
                    Format2 = "+{0}",
        }},
        {ShapeAttributeType.COIN_EXTRA_PERCENT, new HeroDetailPropertyItemFormula{
             Factor = 1f,
             Format1 = "{0}%",
             Format2 = "+{0}%",
        }},
        {ShapeAttributeType.BOMB_EXTRA_DAMAGE, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}",
                    Format2 = "+{0}",
        }},
        {ShapeAttributeType.SHIELD_EXTRA_TIME_PERCENT, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
        {ShapeAttributeType.VIEW_SIZE_SCALE, new HeroDetailPropertyItemFormula{
            Factor = 1f,
            Format1 = "{0}%",
            Format2 = "+{0}%",
        }} ,
        {ShapeAttributeType.BLACKHOLE_EXTRA_FORCE_PERCENT, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
        {ShapeAttributeType.FIREBALL_EXTRA_TIME_PERCENT, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
        {ShapeAttributeType.ICEBLOCK_EXTRA_TIME_PERCENT, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }} ,
        {ShapeAttributeType.IMMUNE_TO_ICEBLOCK, new HeroDetailPropertyItemFormula{
             Factor = 0.01f,
             Format1 = "{0}%",
             Format2 = "+{0}%",
        }},
        {ShapeAttributeType.IMMUNE_TO_FIREBALL, new HeroDetailPropertyItemFormula{
                    Factor = 0.01f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
        {ShapeAttributeType.IMMUNE_TO_LOCKSKILL, new HeroDetailPropertyItemFormula{
                    Factor = 0.01f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
        {ShapeAttributeType.IMMUNE_TO_BLACKHOLE, new HeroDetailPropertyItemFormula{
                    Factor = 0.01f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
    };

    /// <summary>
    /// Display rules for special skills, used by the HeroDetailElementInfo2 overload.
    /// </summary>
    static readonly Dictionary<PlayerSpecialSkill.PlayerSpecialSkillType, HeroDetailPropertyItemFormula> _spProportyDict = new Dictionary<PlayerSpecialSkill.PlayerSpecialSkillType, HeroDetailPropertyItemFormula>
    {
        { PlayerSpecialSkill.PlayerSpecialSkillType.AddItemAttack, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}",
                    Format2 = "+{0}",
        }},
        {PlayerSpecialSkill.PlayerSpecialSkillType.HealUpWhenAttack, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
        {PlayerSpecialSkill.PlayerSpecialSkillType.SpeedUpWhenLiftItem, new HeroDetailPropertyItemFormula{
                    Factor = 1f,
                    Format1 = "{0}%",
                    Format2 = "+{0}%",
        }},
    };


	// Use this for initialization
	void Start () {

    }

    /// <summary>
    /// The icon is loaded as an Image component from Resources by name, so the resource at that
    /// path must carry an Image. A missing resource fails when .sprite is read.
    /// </summary>
    public void UpdateDetail(HeroDetailElementInfo info) {
        HeroDetailPropertyItemFormula formula = null;
        // TryGetValue leaves formula null for a type missing from _propertyDict, and the whole
        // body is then skipped.
        _propertyDict.TryGetValue(info.Type, out formula);
        if (formula != null) {
            Icon.sprite = Resources.Load<Image>("UI/Icon/" + info.IconName).sprite;
            Descript.text = info.Description;
            // The divided value is formatted with Format1; for HP, with Factor 1, a raw 120 shows
            // as "120".
            CurrentValue.text = string.Format(formula.Format1, info.CurrentValue / formula.Factor);
            // A next value of exactly 0 hides the next column and dims the row with HideColor.
            // Nothing here turns them back on, so a reused row stays hidden.
            if (info.NextValue == 0) {
                // PanelBg is only ever recoloured here, so a row that is later given a non-zero
                // next value keeps HideColor.
                PanelBg.color = HideColor;
                NextValue.gameObject.SetActive(false);
            }
            else
            {
                // Only reached for a non-zero next value; for HP a raw 15 shows as "+15" beside
                // the current value.
                NextValue.text = string.Format(formula.Format2, info.NextValue / formula.Factor);
            }
        }
    }
    /// <summary>
    /// Follows the same steps as the attribute overload but reads _spProportyDict, keyed by special
    /// skill type. For HealUpWhenAttack a current value of 10 shows as "10%".
    /// </summary>
    public void UpdateDetail(HeroDetailElementInfo2 info)
    {
        HeroDetailPropertyItemFormula formula = null;
        // Only three skill types have entries, so rows for any other skill type are left
        // unchanged.
        _spProportyDict.TryGetValue(info.Type, out formula);
        if (formula != null)
        {
            // Has the same requirement as the attribute overload: the resource must carry an
            // Image, or reading .sprite fails.
            Icon.sprite = Resources.Load<Image>("UI/Icon/" + info.IconName).sprite;
            Descript.text = info.Description;
            CurrentValue.text = string.Format(formula.Format1, info.CurrentValue / formula.Factor);
            // Like the attribute overload, an exact 0 hides the next column, and nothing here
            // shows it again.
            if (info.NextValue == 0)
            {
                PanelBg.color = HideColor;
                NextValue.gameObject.SetActive(false);
            }
            else
            {
                // For SpeedUpWhenLiftItem a next value of 5 shows as "+5%".
                NextValue.text = string.Format(formula.Format2, info.NextValue / formula.Factor);
            }
        }
    }
}
