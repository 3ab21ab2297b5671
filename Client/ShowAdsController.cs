/*
 * Window that lets the player watch a rewarded ad for coins a limited number of times. Start hooks
 * OnRefresh to the ShowAdsDateType refresh entry, shows the reward and wires the buttons. OK
 * requests an ad. The reward callback grants RewardGold coins, decrements ShowAdsLeftCount, saves,
 * refreshes the text and closes the window.
 */
using UnityEngine;
using Assets.Code.Control;
using UnityEngine.UI;
using Assets.Core;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using System;
using GoogleMobileAds.Api;

public class ShowAdsController : MonoBehaviour
{
    public Text RewardLeftCountText;
    public Text RewardGoldText;

    public Button OkButton;
    public Button CancelButton;

    public int MaxLeftCounter = 5;

    /// <summary>
    /// Not serialized, so an Inspector value is not kept; it stays 400 unless code sets it.
    /// </summary>
    [NonSerialized]
    public int RewardGold = 400;


    void Start()
    {
        // The handler is assigned before CheckRefreshDate runs and is cleared in OnDestroy.
        PlayerSettings.Instance.AccessDateDict[RefreshDateType.ShowAdsDateType].RefreshAction = OnRefresh;
        PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.ShowAdsDateType);

        RewardGoldText.text = "x" + RewardGold.ToString();

        OkButton.onClick.AddListener(() =>
        {
            Ok();
        });
        CancelButton.onClick.AddListener(() =>
        {
            Cancel();
        });


        UpdateUI();

    }

    void OnDestroy()
    {
        PlayerSettings.Instance.AccessDateDict[RefreshDateType.ShowAdsDateType].RefreshAction = null;
    }

    /// <summary>
    /// Refills the remaining count to MaxLeftCounter.
    /// </summary>
    private void OnRefresh()
    {
        PlayerSettings.Instance.ShowAdsLeftCount = MaxLeftCounter;
    }

    public void RequestAds()
    {
        // The callback ignores its sender and reward arguments.
        AdsManager.Instance.RequestReward(delegate (object obj, Reward reward) { HandleReward(); }, true, true);
    }

    public void HandleReward()
    {
        PlayerSettings.Instance.AddItem((int)ItemType.Coin, RewardGold);
        AnimationEventManager.Instance.CheckAndExecuteAnimateEvent();
        // Clamped to 0..MaxLeftCounter, so a count of 0 stays 0 instead of going to -1.
        PlayerSettings.Instance.ShowAdsLeftCount = Mathf.Clamp(PlayerSettings.Instance.ShowAdsLeftCount - 1, 0, MaxLeftCounter);
        PlayerSettings.Instance.SaveSettings();
        UpdateUI();
        Cancel();
    }

    private void UpdateUI()
    {
        RewardLeftCountText.text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("SAW_tip2"),PlayerSettings.Instance.ShowAdsLeftCount);
        // At zero the OK button stops reacting, and it and its label turn gray.
        if (PlayerSettings.Instance.ShowAdsLeftCount == 0)
        {
            OkButton.enabled = false;
            OkButton.image.color = Color.gray;
            OkButton.transform.GetComponentInChildren<Text>().color = Color.gray;
        }
    }

    public void Cancel()
    {
        WindowManager.Instance.CloseWindow("ShowAdsWindow");
    }

    void Ok()
    {
        RequestAds();
    }

    void OnWindowAnimationEnd()
    {
    }

    void OnWindowBeginAnimationEnd()
    {
    }

}
