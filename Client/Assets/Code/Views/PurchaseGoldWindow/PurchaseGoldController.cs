/*
 * Builds the coin store window, which adjusts itself to whether ads have been removed. Start loads
 * the shared row prefab and lowers the free-reward limit when ads are already removed. It hooks
 * the refresh and ad-removal callbacks, then builds one row per coin template that passes the
 * filter. The free or daily row's controller and the remove-ads row's GameObject are kept.
 * OnPurchase grants free coins directly when ads are removed, goes through a rewarded ad
 * otherwise, and sends paid items to the store manager. When ads are removed while the window is
 * open, OnAdsRemoved turns the free row into the daily product and deletes the remove-ads row.
 */
using System;
using Assets.Code.Control;
using Assets.Code.Core.Window;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Views.PurchaseGemWindow;
using Assets.Core;
using Code.Utils;
using Code.Views.Common;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Views.PurchaseGoldWindow
{
    public class PurchaseGoldController : MonoBehaviour, IWindowAnimationHandler
    {
        /// <summary>
        /// Free-reward limit used once ads are removed; it replaces MaxLeftCounter in Start and in
        /// OnAdsRemoved.
        /// </summary>
        public static readonly int DailyNoAdsLeftCounter = 1;
        public static readonly int DailyNoAdsCoinFactor = 5;

        public Transform Content;
        private static GameObject _goldPrefab;
        private string _tradeId;
        private int _fee;
        private int _coin;
        /// <summary>
        /// The last Free or Daily row built; HandleReward and OnAdsRemoved both update this row.
        /// </summary>
        private ItemProductController _freeProductController;
        /// <summary>
        /// Set only when ads were not removed at build time; OnAdsRemoved reuses it to rebuild the
        /// free row.
        /// </summary>
        private StoreProductTemplate _dailyProduct;
        private GameObject _removeAdsProductGameObject;

        /// <summary>
        /// Five by default, or DailyNoAdsLeftCounter when ads are removed; used for refresh resets
        /// and as the clamp bound.
        /// </summary>
        protected int MaxLeftCounter = 5;
        // Use this for initialization
        void Start()
        {
            if (_goldPrefab == null)
            {
                _goldPrefab = Resources.Load<GameObject>("UI/PurchaseGem/GemProduct");
            }

            // Done before the refresh check, so a refresh triggered by that check resets the count
            // to the reduced limit.
            if (PlayerSettings.Instance.IsAdsRemoved)
            {
                MaxLeftCounter = DailyNoAdsLeftCounter;
            }

            PlayerSettings.Instance.AccessDateDict[RefreshDateType.ShowAdsDateType].RefreshAction = OnRefresh;
            PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.ShowAdsDateType);
            // Removed again in OnDestroy so the settings object no longer calls into this window.
            PlayerSettings.Instance.OnAdsRemoved += OnAdsRemoved;

            LoadGoldProducts();
        }

        void OnDestroy()
        {
            PlayerSettings.Instance.AccessDateDict[RefreshDateType.ShowAdsDateType].RefreshAction = null;
            PlayerSettings.Instance.OnAdsRemoved -= OnAdsRemoved;
        }

        private void OnRefresh()
        {
            PlayerSettings.Instance.ShowAdsLeftCount = MaxLeftCounter;
        }

        private void LoadGoldProducts()
        {
            var dict = TemplateDataManager.StoreTemplateManager.GoldStoreItemDict;
            foreach (var product in dict.Values)
            {
                // With ads removed, Forever and Free rows are skipped and Daily is built.
                // Otherwise the Daily template is put aside in _dailyProduct, and the Free,
                // Forever and other rows are built.
                if (PlayerSettings.Instance.IsAdsRemoved)
                {
                    if (product.Type == StoreProductType.Forever || product.Type == StoreProductType.Free)
                    {
                        continue;
                    }
                }else if (product.Type == StoreProductType.Daily)
                {
                    _dailyProduct = product;
                    continue;
                }

                var go = Instantiate(_goldPrefab);

                go.transform.SetParent(Content);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                var itemController = go.GetComponent<ItemProductController>();

                if (product.Type == StoreProductType.Forever)
                {
                    // Kept so OnAdsRemoved can delete the remove-ads row once it has been bought.
                    _removeAdsProductGameObject = go;
                }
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

                if (product.Type == StoreProductType.Free || product.Type == StoreProductType.Daily)
                {
                    // The row shows the stored ad count, so its mask appears at once when the
                    // count is already 0.
                    itemProduct.LeftCount = PlayerSettings.Instance.ShowAdsLeftCount;
                    _freeProductController = itemController;
                }

                itemController.UpdateItem(itemProduct);
            }
        }

        void OnPurchase(ItemProduct product)
        {
            _fee = product.Fee;
            _coin = product.GemNum;
            var str = product.Description;
            if (_fee == 0)
            {
                _tradeId = string.Empty;
                // With ads removed, free coins are granted without showing an ad.
                if (PlayerSettings.Instance.IsAdsRemoved)
                {
                    HandleReward();
                }
                else
                {
                    RequestAds();
                }
            }
            else
            {
                Debug.Log("product id" + product.ProductId);
                // The product id goes to the store as its decimal string.
                _tradeId = PlayerSettings.Instance.StoreManage.Purchase(product.Type, _coin, _fee, str,
                    string.Format("{0}" , product.ProductId));
            }
        }

        public void RequestAds()
        {
            // The reward and the close callback both end a watched ad; the coins are given once.
            var rewarded = false;
            AdsManager.Instance.RequestReward((obj, reward) =>
            {
                rewarded = true;
                HandleReward();
            }, true, true, (arg1, arg2) =>
            {
                // When the rewarded ad failed to load, an interstitial is shown instead. If no
                // reward arrived, the coins are still granted here.
                if (AdsManager.Instance.RewardAdStatus == AdsManager.LoadStatus.LoadFailed)
                {
                    AdsManager.Instance.RequestInterstitialAndShow();
                }
                if (!rewarded)
                {
                    HandleReward();
                }
            });
        }

        public void HandleReward()
        {
            PlayerSettings.Instance.AddItem((int)ItemType.Coin, _coin);
            AnimationEventManager.Instance.CheckAndExecuteAnimateEvent();
            // With ads removed the bound is 1, so a count of 1 goes to 0 and stays there until the
            // next refresh.
            PlayerSettings.Instance.ShowAdsLeftCount = Mathf.Clamp(PlayerSettings.Instance.ShowAdsLeftCount - 1, 0, MaxLeftCounter);
            PlayerSettings.Instance.SaveSettings();
            // Refreshes the free row's count; at 0 this also shows its mask.
            _freeProductController.UpdateLeftCount(PlayerSettings.Instance.ShowAdsLeftCount);
        }

        void OnAdsRemoved()
        {
            // The limit drops to DailyNoAdsLeftCounter and the count is reset and saved. The free
            // row is then redrawn as the daily product with that count. UpdateItem clears the old
            // button handler, so clicks do not trigger twice.
            MaxLeftCounter = DailyNoAdsLeftCounter;
            PlayerSettings.Instance.ShowAdsLeftCount = MaxLeftCounter;
            PlayerSettings.Instance.SaveSettings();

            var itemProduct = new ItemProduct()
            {
                Type = _dailyProduct.Type,
                Description = _dailyProduct.Description,
                UIDescription = _dailyProduct.UIDescription,
                GemNum = _dailyProduct.Number,
                Fee = _dailyProduct.Cost,
                OnPurchaseAction = OnPurchase,
                Icon = _dailyProduct.Icon,
                ProductId = _dailyProduct.ProductId,
                LeftCount = MaxLeftCounter
            };

            _freeProductController.UpdateItem(itemProduct);

            // The row is deleted at once so it leaves the layout in the same frame; the field
            // keeps the destroyed reference.
            if (_removeAdsProductGameObject != null)
            {
                DestroyImmediate(_removeAdsProductGameObject);
            }
        }

        public void Close()
        {
            WindowManager.Instance.CloseWindow("PurchaseGoldWindow");
        }

        public void OnWindowAnimationEnd()
        {
        }

        public void OnWindowBeginAnimationEnd()
        {
        }
    }
}
