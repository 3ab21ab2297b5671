/*
 * Drives a panel showing the player's name and location, a price and buy button for the selected
 * part, a share button and a chat-text editor. Awake finds children by fixed hierarchy paths and
 * wires their listeners, so those paths must exist. Buying opens PurchaseWindow with a
 * PurchaseContext. Its callback raises OnPurchaseEnd and switches to the owned state on result 0.
 * For owned chat parts, the input field edits the player's stored chat text, capped at 20
 * characters.
 */
using System;
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Models;
using Assets.Code.Settings;
using Assets.Code.Views.FloatingWindow;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RightPanelController : MonoBehaviour {
	public Text          Name;
	public Text          Location;
	public Button        BuyButton;
	public Button        ShareButton;
	public Text          ButtonText;
	public GameObject    PriceLabel;
	public Text          Price;
	public GameObject    Avatar;
	public GameObject    ChatPanelObject;
	public ChatPanelController ChatPanelController;
	public InputField    ChatInputField;
	public Image		 BuyImage;

	public event Action<Window, object, PurchaseContext> OnPurchaseEnd;

	public PartType CurrentPartType;
	public int      CurrentPartId;

	private void Awake() {
		// These fields are overwritten from fixed child paths, whatever the inspector holds.
		Name        = transform.Find("NameBg/NameText").gameObject.GetComponent<Text>();
		Location    = transform.Find("NameBg/LocalText").gameObject.GetComponent<Text>();
		BuyButton   = transform.Find("Button").gameObject.GetComponent<Button>();
		BuyButton.onClick.AddListener(() => { OnBuyCheck(); });
		ButtonText  = BuyButton.transform.Find("Text").gameObject.GetComponent<Text>();
		PriceLabel  = transform.Find("PlaneBg/Plane/PriceLabel").gameObject;
		Price       = PriceLabel.transform.Find("Price").gameObject.GetComponent<Text>();
		Avatar      = transform.Find("PlaneBg/Plane/Avatar").gameObject;

		ChatPanelObject = transform.Find("Canvas/ChatInputPanel").gameObject;
		ChatPanelController = transform.Find("Canvas/ChatInputPanel/ChatBg/Text").gameObject.GetComponent<ChatPanelController>();
		ChatInputField = transform.Find("Canvas/ChatInputPanel/InputField").gameObject.GetComponent<InputField>();
		ChatInputField.onValueChanged.AddListener(arg0 => { OnChatInput(arg0); });
		// A ShareButton set in the inspector is kept; the "Share" child is looked up only when it
		// is null.
		if (ShareButton == null) {
			ShareButton = transform.Find("Share").gameObject.GetComponent<Button>();
		}

		ShareButton.onClick.AddListener(() => {
			ShareContentEvent analysisEvent = new ShareContentEvent();
			string url = SmartLocalization.LanguageManager.Instance.GetTextValue("SkinUIShareText");
			string title = SmartLocalization.LanguageManager.Instance.GetTextValue("SkinUIShareTitle");
			Analytics.CustomEvent(analysisEvent.EventName, analysisEvent.GetContent());
			FloatingWindowContext context = new FloatingWindowContext() {
				BackgroundType =FloatingWindowType.Gray,
				Content = SmartLocalization.LanguageManager.Instance.GetTextValue("ShareFloatingTip"),
				Content2 = url,
				Content3 = title,
				FloatingSpeed = 10f,
				WaitTimeOut = 2f
			};
			// The screenshot share is started from the floating window's callback. It reads the
			// title and text back from that window's RawContext.
			WindowManager.Instance.OpenWindow("QuitFloatingWindow", null, (window, obj) => {
				FloatingWindowContext ct = window.RawContext as FloatingWindowContext;
				StartCoroutine(NativeShare.Instance.ShareScreenshotWithImage(ct.Content3, ct.Content2, GameSettings.ServerUrlConfig.ShareURL));
			}, context);
		});

		// The panel starts in the owned state, with the price hidden and the button disabled,
		// until CheckIsOwned is called with false and a price.
		CheckIsOwned(true);
	}

	private void Start() {
		Name.text     = PlayerSettings.Instance.Name;
		Location.text = PlayerSettings.Instance.Location;
	}

	private void Update() { }

	private void OnBuyCheck() {
		// open buy window.
		PurchaseContext postContext = new PurchaseContext {
			BuyId =  CurrentPartId,
			BuyType = (int) CurrentPartType,
			Cost = Price.text,
		};

		// Chat parts take their name from the chat config; every other part type takes it from the
		// attach config.
		if (CurrentPartType == PartType.ChatType) {
			ChatConfig config = RawDataManager.Instance.GetChatConfig(CurrentPartId);
			postContext.Name = config.Name;
		}
		else {
			AttachConfig config = IconAvatarController.GetAttachConfig(CurrentPartType, CurrentPartId);
			postContext.Name    = config.Name;
		}

		WindowManager.Instance.OpenWindow("PurchaseWindow", null, (win, obj) => { PurchaseResult(win, obj, postContext); }, postContext);
	}

	private void PurchaseResult(Window win, object obj, PurchaseContext ct) {
		// Raised for every result, including null, before the result is checked.
		OnPurchaseEnd?.Invoke(win, obj, ct);
		if (obj != null) {
			int result = (int) obj;
			// Only a result of 0 marks the part owned. It also opens the chat editor if the part
			// is a chat type.
			if (result == 0) {
				CheckIsOwned(true, string.Empty, ct.BuyType == (int) PartType.ChatType);
			}
		}
	}

	public void CheckIsOwned(bool isOwned, string price="", bool isChat=false) {
		// Hidden first, so only the owned chat branch below shows it.
		ChatPanelObject.SetActive(false);
		if (isOwned) {
			PriceLabel.SetActive(false);

			ButtonText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("CS_OwnedButtonText");
			BuyButton.gameObject.SetActive(true);
			// An owned part's button becomes transparent and non-interactive. For chat parts it is
			// hidden entirely in favour of the editor.
			BuyImage.color = Color.clear;
			BuyButton.interactable = false;

			if (isChat) {
				ChatPanelObject.SetActive(true);
				ChatConfig chatConfig = RawDataManager.Instance.GetChatConfig(CurrentPartId);
				// Fills both the field and the bubble with the stored text for this config's
				// EventId, then fits the bubble to it.
				string currentContent = PlayerChatSetting.Instance.GetChatContentFrom(chatConfig.EventId);
				ChatInputField.text = currentContent;
				ChatPanelController.Content.text = currentContent;
				ChatPanelController.RecalculateParent();
				BuyButton.gameObject.SetActive(false);
			}
		}
		else {
			PriceLabel.SetActive(true);

			ButtonText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("CS_PurchaseButtonText");
			Price.text      = price;

			BuyButton.gameObject.SetActive(true);
			BuyImage.color = Color.white;
			BuyButton.interactable = true;
		}
	}

	private void OnChatInput(string arg0) {

		// Longer input shows a warning and is cut to its first 20 characters before display and
		// storage.
		if (arg0.Length > 20) {
			FloatingWindowContext ct = new FloatingWindowContext {
				BackgroundType = FloatingWindowType.Green,
				Content = "Cannot input more than 20 charactors",
				FloatingSpeed =  10f,
				WaitTimeOut = 2f,
			};
			WindowManager.Instance.OpenWindow("FloatingWindow", null, null, ct);
			arg0 = arg0.Substring(0, 20);
		}
		
		ChatPanelController.Content.text = arg0;
		ChatPanelController.RecalculateParent();
		ChatConfig chatConfig = RawDataManager.Instance.GetChatConfig(CurrentPartId);
		// Stored under the chat config's EventId on every value change.
		PlayerChatSetting.Instance.SetChatContentFrom(chatConfig.EventId, arg0);
	}
}
