/*
 * Fills a hero-gain panel from a GainHeroInfo: it sets the name, level and shape-count text, sizes
 * a progress bar from CurShapeCount/MaxShapeCount, and picks a looping background animation and a
 * name colour from the quality.
 */
using Assets.Code.Utils;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class GainPanelController : MonoBehaviour {

    public Text Name;
    public Text LevelCount;
    public Text ShapeCount;
    public Image ShapeExpFg;
    public SkeletonGraphic Background;

    /// <summary>
    /// Full width of the progress bar; the width is reset to this value on every call before it is
    /// scaled.
    /// </summary>
    private float _originWidth = 180.0f;
    // Use this for initialization
    void Start()
    {

    }

    public void UpdateInfo(GainHeroInfo info)
    {
        Name.text = info.HeroName;
        LevelCount.text = info.Level;

        // A MaxShapeCount of zero or less means there is nothing left to collect, so the text
        // reads "Max" and the bar stays at full width.
        if (info.MaxShapeCount > 0)
        {
            ShapeCount.text = string.Format("{0}/{1}", info.CurShapeCount, info.MaxShapeCount);
        }
        else
        {
            ShapeCount.text = "Max";
        }

        var src = ShapeExpFg.rectTransform.sizeDelta;
        src.x = _originWidth;

        if (info.MaxShapeCount > 0)
        {
            // Clamp01 caps the ratio, e.g. 3/10 gives 180 * 0.3 = 54, while 12/10 stays at 180.
            src.x *= Mathf.Clamp01((float)info.CurShapeCount / (float)info.MaxShapeCount);
        }

        ShapeExpFg.rectTransform.sizeDelta = src;

        //设置背景
        string bgAnim = "green";

        // Quality 1 maps to green and 2 to blue; every other value, including 0, falls through to
        // purple.
        if (info.Quality == 1)
        {
            bgAnim = "green";
        }
        else if (info.Quality == 2)
        {
            bgAnim = "blue";
        }
        else
        {
            bgAnim = "purple";
        }

        Name.color = Utils.GetQualityColor(info.Quality);

        // Track 0 is replaced and looped, so calling UpdateInfo again switches the background
        // cleanly.
        Background.AnimationState.SetAnimation(0, bgAnim, true);
    }
}
