/*
 * Shows the combo counter. OnComboChange shows the hit count and fires the "Show" animator trigger
 * for combos above 1, and hides every element otherwise. Update drains PlayerObject.LeftComboTime
 * each frame and shows the remaining fraction in ComboCD.
 */
#region

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class ComboController : MonoBehaviour
{
    private void Start()
    {
        Show(false);
    }

    private void Update()
    {
        if (PlayerObject != null)
        {
            if (PlayerObject.LeftComboTime > 0)
            {
                // This controller is what drains the hero's combo timer; it stops once the time is
                // at or below zero and may end slightly negative.
                PlayerObject.LeftComboTime -= Time.deltaTime;
            }

            // For example, 1.5 s left of a 3 s maximum gives a fill of 0.5.
            ComboCD.fillAmount = PlayerObject.LeftComboTime / PlayerObject.ComboMaxTime;
        }
    }

    #region Public Methods and Operators

    public void OnComboChange(int combo)
    {
        if (combo > 1)
        {
            Show(true);

            HitCount.text = combo.ToString();
            Animator.SetTrigger("Show");
        }
        else
        {
            Show(false);
        }
        ComboCounter = combo;
    }

    #endregion

    #region Methods

    private void Show(bool enable)
    {
        foreach (Image image in BackgroundImageList)
        {
            image.enabled = enable;
        }

        HitImage.enabled = enable;
        HitCount.enabled = enable;

        ComboCD.enabled = enable;
    }

    #endregion


    #region Public Fields

    public int ComboCounter;
    public Image HitImage;
    public Text HitCount;
    public Animator Animator;
    public Image ComboCD;
    public HeroObject PlayerObject;
    
    public List<Image> BackgroundImageList = new List<Image>();

    #endregion
}
