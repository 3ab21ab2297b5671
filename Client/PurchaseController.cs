/*
 * Runs the purchase confirmation window. It shows the item preview and the price, and for buy type
 * 500 also a chat prompt. On confirm it asks PlayerSettings to buy the item and reacts to the
 * result. Awake subscribes to the window initializer so that OnWindowInit can replace the default
 * context with the one passed to the window, and Start reads BuyType, BuyId and Cost from whatever
 * context is held by then. Cancel and a failed buy only close the window. A successful buy also
 * opens a green floating notice, closes the window with the result and sends an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Assets.Code.Settings;
using SmartLocalization;
using Assets.Code.Models;
using Assets.Code.Views.FloatingWindow;
using UnityEngine.SceneManagement;

public class PurchaseController : MonoBehaviour
{
    public Button PurchaseButton;
    public Button CancelButton;
    public Text Notice;
    public Text ChatPrompt;
    public IconAvatarController AvatarController;

    /// <summary>
    /// Default empty context, used until OnWindowInit replaces it.
    /// </summary>
    PurchaseContext _context = new PurchaseContext();

    void Start()
    {
        // Buttons and the notice text not set in the inspector are looked up among the children by
        // name.
        if (PurchaseButton == null)
        {
            PurchaseButton = transform.Find("PurchaseButton").gameObject.GetComponent<Button>();
        }
        PurchaseButton.onClick.AddListener(() =>
        {
            OnPurchase();
        });
        if (CancelButton == null)
        {
            CancelButton = transform.Find("CancelButton").gameObject.GetComponent<Button>();
        }
        if (Notice == null)
        {
            Notice = transform.Find("Notice").gameObject.GetComponent<Text>();
        }
        CancelButton.onClick.AddListener(() =>
        {
            OnCancel();
        });
        // For buy type 500 the chat name comes from a key built from BuyId, for example BuyId 3
        // gives "PD_DESC_ChatType_3"; any other type hides the chat prompt.
        if (_context.BuyType == 500)
        {
            string chatNameKey = string.Format("PD_DESC_ChatType_{0}", _context.BuyId);
            string chatName = LanguageManager.Instance.GetTextValue(chatNameKey);
            ChatPrompt.text = string.Format(LanguageManager.Instance.GetTextValue("CS_ChatMessageNotOwnedPrompt"), chatName);
        }
        else
        {
            ChatPrompt.gameObject.SetActive(false);
        }
        // The cost fills the first slot of the localized prompt and an empty string fills the
        // second.
        Notice.text = string.Format(LanguageManager.Instance.GetTextValue("PW_PromptionText"), _context.Cost, string.Empty);
        // The avatar preview gets the part's image, type and id before OnlyShowType limits what it
        // displays.
        var typeConfigList = IconAvatarController.GetAttachConfig((PartType)_context.BuyType, _context.BuyId);
        AvatarController.ImageResource = typeConfigList.AttachImage;
        AvatarController.PartType = (PartType)_context.BuyType;
        AvatarController.PartId = _context.BuyId;
        AvatarController.OnlyShowType((PartType)_context.BuyType);
    }

    void Awake()
    {
        var context = GetComponent<Assets.Code.Core.Window.WindowContextInitializer>();
        context.OnWindowInit += OnWindowInit;
    }

    void Update()
    {

    }


    void OnPurchase()
    {
        Logger.LogFormat("Buy {0} id {1}", _context.BuyType, _context.BuyId);
        var rsp = PlayerSettings.Instance.BuyItem(_context.BuyType, _context.BuyId);
        Logger.LogFormat("Buy failed with {0}", rsp);
        // Any non-success result closes the window without showing a message.
        if (rsp != BuyItemError.Success)
        {
            WindowManager.Instance.CloseWindow("PurchaseWindow");
            return;
        }
        var context = new FloatingWindowContext();
        context.BackgroundType = FloatingWindowType.Green;
        context.Content = LanguageManager.Instance.GetTextValue("FW_PurchaseSucceedPrompt");
        context.FloatingSpeed = 10;
        context.WaitTimeOut = 3.5f;
        // The notice loads additively so it floats over the current scene for 3.5 seconds, then
        // the purchase window closes and hands the result back.
        WindowManager.Instance.OpenWindow("FloatingWindow", null, null, context, LoadSceneMode.Additive);
        WindowManager.Instance.CloseWindow("PurchaseWindow", rsp);
        var data = new PurchaseEvent();
        data.Type = _context.BuyType;
        data.Id = _context.BuyId;
        data.Price = _context.Cost;
        // The analytics event carries the bought type, id and price.
        Analytics.CustomEvent(data.EventName, data.GetContent());
    }

    public void OnCancel()
    {
        WindowManager.Instance.CloseWindow("PurchaseWindow");
    }

    void OnWindowInit(object context)
    {
        // The window system passes the context as an object, so it is cast back here.
        _context = context as PurchaseContext;
    }

    private void OnWindowAnimationEnd()
    {

    }

    private void OnWindowBeginAnimationEnd()
    {


    }
}
