/*
 * Keeps a JSON-persisted table of pending payments keyed by trade id and passes payment calls to
 * the current Android activity. Load fetches the activity and restores PaymentList from the
 * persistent file. Purchase makes a trade id, asks the activity to start the payment and saves.
 * CheckPurchase asks the activity to re-check each stored trade by its method. PurchaseFinish
 * reports a known trade to analytics, drops it and saves. Load must run first, since it sets the
 * activity and the file name that every save writes to.
 */
using System.Collections.Generic;
using Assets.Code.Models;
using Assets.Code.Settings;
using Assets.Code.Utils;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.Analytics;

namespace Assets.Code.Core
{
    /// <summary>
    /// One pending trade as written to the payment file; with opt-in serialization only fields
    /// marked JsonProperty are written.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class PaymentItem
    {
        [JsonProperty]
        public PurchaseMethod PurchaseMethodType;
        [JsonProperty]
        public string PurchaseTradeId;
        [JsonProperty] 
        public int PurchaseGainNumber;
        [JsonProperty]
        public StoreProductType ProductType;
        [JsonProperty] 
        public int ProductId;
    }
    
    /// <summary>
    /// Opt-in serialization means only PaymentList reaches the file; the file name and activity
    /// handle are set again on each Load.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class StoreManager
    {
        private string _fileName;
        private AndroidJavaObject _androidActivity;
        
        [JsonProperty]
        public Dictionary<string, PaymentItem> PaymentList = new Dictionary<string, PaymentItem>();

        public void Load(string fileName)
        {
            AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _androidActivity = cls.GetStatic<AndroidJavaObject>("currentActivity");
            if (_androidActivity == null)
            {
                Logger.Log("Android activity is null");
            }

            // The file name is kept before reading, so later saves still go to this file when it
            // does not exist yet and the early return leaves PaymentList empty.
            _fileName = fileName;
            var content = GameSettings.ReadFileInPersistentOrDefault(fileName);
            if (content == null)
            {
                return;
            }
            
            StoreManager storeManager = JsonConvert.DeserializeObject<StoreManager>(content);
            PaymentList = storeManager.PaymentList;
        }

        public void Save(string fileName)
        {
            string content = JsonConvert.SerializeObject(this);
            GameSettings.WriteFileInPersistent(fileName, content);
        }

        public string Purchase(StoreProductType productType, int number, int totalFee,  string description, string productId)
        {
            string tradeId = Utils.Utils.GenerateUID();
            
            if (_androidActivity != null)
            {
                _androidActivity.Call("StartPayment", tradeId, totalFee.ToString(), description, number.ToString(),
                    productType.ToString(), productId.ToString());
            }
            else
            {
                // Without an activity no payment starts, yet the trade id is still returned; the
                // activity is looked up again so the next call can use it.
                Logger.Log("Android activity not found");
                AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _androidActivity = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            Save(_fileName);
            return tradeId;
        }

        public void CheckPurchase()
        {
            if (_androidActivity != null)
            {
                foreach (var paymentItem in PaymentList.Values)
                {
                    Logger.Log("Check purchase " + paymentItem.PurchaseTradeId);
                    // Only Wechat and Alipay trades are sent for checking; other methods are
                    // skipped.
                    switch (paymentItem.PurchaseMethodType)
                    {
                        case PurchaseMethod.Wechat:
                            _androidActivity.Call("WechatCheckPayment", paymentItem.PurchaseTradeId);
                            break;
                        case PurchaseMethod.Alipay:
                            _androidActivity.Call("AliCheckPayment", paymentItem.PurchaseTradeId);
                            break;
                    }
                }
            }
        }

        public void PurchaseFinish(string tradeId = "")
        {
            // With the default empty id no entry is reported or removed, but the list is still
            // saved.
            if (tradeId != string.Empty)
            {
                if (PaymentList.TryGetValue(tradeId, out var item))
                {
                    PaymentEvent paymentEvent = new PaymentEvent 
                    {
                        PayType = (int)item.PurchaseMethodType, Id = item.ProductId, Price = item.PurchaseGainNumber
                    };
                    
                    Analytics.CustomEvent(paymentEvent.EventName, paymentEvent.GetContent());
                }
                
                // Removal runs even when no entry was found; for a missing key it changes nothing.
                PaymentList.Remove(tradeId);
            }
            
            Save(_fileName);
        }
    }
}
