/*
 * Receives payment callbacks as colon-separated strings and applies them to the player's store
 * state. AddPayment records a pending PaymentItem in StoreManage.PaymentList under its trade id.
 * PaymentResultCallback later looks that item up, grants its coins, removes ads for Forever
 * products and calls PurchaseFinish, so AddPayment must come first for a given trade id. Start and
 * PaymentCheckPayCallback both rerun CheckPurchase.
 */
using Assets.Code.Core;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Views.FloatingWindow;
using Assets.Core;
using UnityEngine;

public class PaymentCallbackManager : MonoBehaviour {

    public PaymentCallbackManager()
    {
    }

    void Start()
    {
        this.name = "PaymentCallbackManager";
        PlayerSettings.Instance.StoreManage.CheckPurchase();
    }

    public void PaymentCheckPayCallback(string code)
    {
        PlayerSettings.Instance.StoreManage.CheckPurchase();
    }

    /// <summary>
    /// Adds the payment.
    /// arg format:"a:tradeId:PurchaseGainNumber:productType:productId"
    /// </summary>
    public void AddPayment(string arg)
    {
        Debug.Log("add payment" + arg);
        PurchaseMethod purchaseType = PurchaseMethod.Wechat;
        // Needs at least five fields or the indexing below throws. For example,
        // "a:T1:100:Forever:3" records trade T1 as PurchaseMethod.Alipay with 100 coins, type
        // Forever and product 3; any first field other than "a" keeps PurchaseMethod.Wechat.
        string[] retArg = arg.Split(':');
        string type = retArg[0];
        string tradeId = retArg[1];
        string gainNumber = retArg[2];
        // Enum.Parse and int.Parse throw on text that is not a StoreProductType name or an
        // integer.
        StoreProductType productType = (StoreProductType)System.Enum.Parse(typeof(StoreProductType), retArg[3]);
        int productId = int.Parse(retArg[4]);
        if (type.CompareTo("a") == 0)
        {
            purchaseType = PurchaseMethod.Alipay;
        }
        PlayerSettings.Instance.StoreManage.PaymentList.Add(tradeId, new PaymentItem()
        {
            PurchaseTradeId = tradeId,
            PurchaseGainNumber = int.Parse(gainNumber),
            PurchaseMethodType = purchaseType,
            ProductType = productType,
            ProductId = productId
        });
    }

    public void PaymentResultCallback(string arg)
    {
        Logger.Log("MY pay check callback" + arg);
        // Expects "code:tradeId", for example "0:T1"; without a colon, retArg[1] throws.
        var retArg = arg.Split(':');
        var code = retArg[0];
        PayCallback(code, retArg[1]);
    }

    private void PayCallback(string code, string tradeId)
    {
        Logger.Log("WX pay callback " + code);
        // Code "0" means success, and the trade must already be in PaymentList from AddPayment or
        // the lookup throws. Code "1" does nothing and leaves the trade pending; any other code
        // shows the failure message and finishes the trade.
        if (code.CompareTo("0") == 0)
        {
            PaymentItem paymentItem = PlayerSettings.Instance.StoreManage.PaymentList[tradeId];
            if (paymentItem.ProductType == StoreProductType.Forever)
            {
                PlayerSettings.Instance.IsAdsRemoved = true;
            }
            // Coins are granted for every product type; Forever additionally sets IsAdsRemoved.
            PlayerSettings.Instance.AddItem((int)ItemType.Coin, paymentItem.PurchaseGainNumber);

            
			AnimationEventManager.Instance.CheckAndExecuteAnimateEvent();
			FloatingWindowContext context = new FloatingWindowContext ();
			context.BackgroundType = FloatingWindowType.Green;
			context.Content = string.Format ("交易成功，获取{0}个金币，谢谢惠顾", paymentItem.PurchaseGainNumber);
			context.FloatingSpeed = 10f;
			context.WaitTimeOut = 2f;
			WindowManager.Instance.OpenWindow ("FloatingWindow", null, null, context);
            PlayerSettings.Instance.StoreManage.PurchaseFinish(tradeId);
        }
        else if (code.CompareTo("1") != 0)
        {
			FloatingWindowContext context = new FloatingWindowContext ();
			context.BackgroundType = FloatingWindowType.Red;
			context.Content = string.Format ("哦哟，交易失败了");
			context.FloatingSpeed = 10f;
			context.WaitTimeOut = 2f;
			WindowManager.Instance.OpenWindow ("FloatingWindow", null, null, context);
            PlayerSettings.Instance.StoreManage.PurchaseFinish(tradeId);
        }
    }
}
