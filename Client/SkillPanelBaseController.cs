/*
 * Base for skill panels that swaps the Foreground sprite to a shared forbid icon while a skill is
 * locked and restores the earlier sprite on unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Core;

public class SkillPanelBaseController : MonoBehaviour
{
    protected static Sprite _forbidIcon;
    Sprite _previousSprite;
    public Image Foreground;
    public virtual void Start()
    {
        // The field is static, so the icon is loaded once and shared by every instance.
        if (_forbidIcon == null)
        {
            _forbidIcon = Resources.Load<Image>("UI/Battle/skillicon4").sprite;
        }

        _previousSprite = Foreground.sprite;
    }

    public void OnLockSkill(bool isOn)
    {
        if (isOn)
        {
            _previousSprite = Foreground.sprite;
            Foreground.sprite = _forbidIcon;
        }
        else
        {
            Foreground.sprite = _previousSprite;
        }
    }
}
