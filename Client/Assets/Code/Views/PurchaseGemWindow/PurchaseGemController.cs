/*
 * Builds the gem store window. Start loads the shared row prefab once and hooks the ad-count
 * refresh callback before running the date check. It then creates one ItemProductController row
 * per gem template and asks the store manager to check purchases. A click on a row reaches
 * OnPurchase, which remembers the fee and gem amount. Free rows then go through a rewarded ad,
 * whose reward callback grants the gems in HandleReward. Paid rows go to the store manager's
 * Purchase. OnDestroy clears the refresh callback so the date system stops calling into a
 * destroyed window.
 */
using System;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Core;
using Code.Utils;
using Code.Views.Common;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Control;
using Assets.Code.Core.Window;

namespace Assets.Code.Views.PurchaseGemWindow
{
    public class PurchaseGemController : MonoBehaviour, IWindowClosingHandler, IWindowAnimationHandler
    {
        public GameObject Content;
        /// <summary>
        /// Static, so the prefab is loaded once and shared by every instance of this window.
        /// </summary>
        private static GameObject _gemPrefab;
        private string _tradeId;
        /// <summary>
        /// Fee and gem amount of the last clicked product; HandleReward grants _gem, so the amount
        /// follows whichever row was clicked most recently.
        /// </summary>
        private int _fee;
        private int _gem;
        /// <summary>
        /// Value the ad count is reset to on refresh, and the upper bound of the clamp in
        /// HandleReward.
        /// </summary>
        public int MaxLeftCounter = 5;
        // Use this for initialization
        void Start()
        {
            if (_gemPrefab == null)
            {
                _gemPrefab = Resources.Load<GameObject>("UI/PurchaseGem/GemProduct");
            }
            // Assigned before CheckRefreshDate is called, so whatever that check triggers can
            // already reach OnRefresh.
            PlayerSettings.Instance.AccessDateDict[RefreshDateType.ShowAdsDateType].RefreshAction = OnRefresh;
            PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.ShowAdsDateType);

            LoadGemProducts();
            PlayerSettings.Instance.StoreManage.CheckPurchase();
        }

        void OnDestroy()
        {
            PlayerSettings.Instance.AccessDateDict[RefreshDateType.ShowAdsDateType].RefreshAction = null;
        }

        private void OnRefresh()
        {
            PlayerSettings.Instance.ShowAdsLeftCount = MaxLeftCounter;
        }

        private void LoadGemProducts()
        {
            var dict = TemplateDataManager.StoreTemplateManager.GemStoreItemDict;
            foreach (var product in dict.Values)
            {
                var go = Instantiate(_gemPrefab);

                // SetParent keeps world placement by default, so local scale and position are
                // reset afterwards to fit the row into the layout.
                go.transform.SetParent(Content.transform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                var itemController = go.GetComponent<ItemProductController>();
                var itemProduct = new ItemProduct()
                {
                    Type = product.Type,
                    Description = product.Description,
                    UIDescription = product.UIDescription,
                    GemNum = product.Number,
                    Fee = product.Cost,
                    OnPurchaseAction = OnPurchase,
                    Icon = product.Icon,
                    ProductId = product.ProductId,
                };

                itemController.UpdateItem(itemProduct);
            }
        }

        void OnPurchase(ItemProduct product)
        {
            _fee = product.Fee;
            _gem = product.GemNum;
            var str = product.Description;
            if (_fee == 0)
            {
                // Free products create no store trade, so the trade id is emptied.
                _tradeId = string.Empty;
                RequestAds();
            }
            else
            {
                _tradeId = PlayerSettings.Instance.StoreManage.Purchase(product.Type, _gem, _fee, str, product.ProductId.ToString());
            }
        }

        public void RequestAds()
        {
            // Gems are granted only from the reward callback; no close callback is passed, so an
            // ad closed without reward grants nothing.
            AdsManager.Instance.RequestReward((obj, reward) => {
                HandleReward();
            }, true, true, null);
        }

        public void HandleReward()
        {
            PlayerSettings.Instance.AddItem((int)ItemType.Gem, _gem);
            AnimationEventManager.Instance.CheckAndExecuteAnimateEvent();
            // Lowers the remaining count but keeps it within 0..MaxLeftCounter: 5 becomes 4, and 0
            // stays 0 instead of going to -1.
            PlayerSettings.Instance.ShowAdsLeftCount = Mathf.Clamp(PlayerSettings.Instance.ShowAdsLeftCount - 1, 0, MaxLeftCounter);
            PlayerSettings.Instance.SaveSettings();
        }

        public void Close()
        {
            WindowManager.Instance.CloseWindow("PurchaseGemWindow");
        }

        public void OnWindowClosed(Action handler)
        {
            // Lets the window close at once by calling the handler directly.
            handler();
        }

        public void OnWindowBeginAnimationEnd()
        {
        }

        public void OnWindowAnimationEnd()
        {
        }
    }
}
