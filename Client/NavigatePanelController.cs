/*
 * Bottom navigation bar that switches between the home, hero and lottery windows through three
 * toggles. Each toggle's change handler returns at once when its page is the one this panel
 * belongs to. Otherwise it closes the other two windows and sets WindowManager.NextWindowId to its
 * own window. Start wires the handlers, then switches on the toggle for CurrentPageType.
 */
using UnityEngine;
using Assets.Core;
using Assets.Code.Settings;
using UnityEngine.UI;

public class NavigatePanelController : MonoBehaviour
{
    #region Variables
    public PageType CurrentPageType;
    public Toggle HomeButton;
    public Toggle HeroButton;
    public Toggle LotteryButton;
    #endregion
    #region Unity Methods

    private void Start () 
	{
        // The listeners ignore the new value, so a handler runs when its toggle turns either on or
        // off.
        HomeButton.onValueChanged.AddListener((arg0) =>
        {
            OnHomeSelected();
        });
        HeroButton.onValueChanged.AddListener((arg0) =>
        {
            OnHeroSelected();
        });
        LotteryButton.onValueChanged.AddListener((arg0) =>
        {
            OnLotterySelected();
        });

        // The listeners are added first, so setting isOn here fires onValueChanged for this page's
        // own toggle when the value changes. That handler then returns early because its page
        // matches CurrentPageType.
        switch(CurrentPageType)
        {
            case PageType.HomePage:
                HomeButton.isOn = true;
                break;
            case PageType.HeroPage:
                HeroButton.isOn = true;
                break;
            case PageType.LotteryPage:
                LotteryButton.isOn = true;
                break;
        }
        
    }
	
	private void Update () 
	{
	
	}
    #endregion

    #region Event Funs
    private void OnHomeSelected()
    {
        if (CurrentPageType == PageType.HomePage)
            return;
        
        WindowManager.Instance.CloseWindow("LotteryWindow");
        WindowManager.Instance.CloseWindow("HeroConfigWindow");
        // The home page maps to the login window id.
        WindowManager.Instance.NextWindowId = "LoginWindow";
    }

    private void OnHeroSelected()
    {
        if (CurrentPageType == PageType.HeroPage)
            return;

        
        WindowManager.Instance.CloseWindow("LoginWindow");
        WindowManager.Instance.CloseWindow("LotteryWindow");

                WindowManager.Instance.NextWindowId = "HeroConfigWindow";
    }

    private void OnLotterySelected()
    {
        if (CurrentPageType == PageType.LotteryPage)
            return;
        
        WindowManager.Instance.CloseWindow("HeroConfigWindow");
        WindowManager.Instance.CloseWindow("LoginWindow");

        WindowManager.Instance.NextWindowId = "LotteryWindow";
    }
    #endregion
}
