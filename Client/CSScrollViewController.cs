/*
 * Builds and drives the list of part selector cells for one category. ReloadCSImageButtons
 * destroys the current cells, creates one cell per product from the shared static prefabs, fills
 * its labels and icon, and reports which position should start selected. A picked cell calls
 * OnSelected, which plays an effect when the part changes and raises OnSelectedEvent. Purchase
 * results from the right panel arrive in OnPurchaseResult, which rebuilds the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Models;
using Assets.Code.Settings;

public class CSScrollViewController : MonoBehaviour {
	public static GameObject SelectorPrefab;
	public static GameObject ChatSelectorPrefab;

	public GameObject Content;
	public RightPanelController PanelController;
	public ToggleGroup Group;
	public Text OwnedText;

	public event Action<PartType, int> OnSelectedEvent;
	/// <summary>
	/// Holds the cells created by the last reload, so the next reload can destroy them.
	/// </summary>
	private List<CSImageButton> _buttons = new List<CSImageButton>();

	private void Awake () {
		LoadPrefabs ();
		// OwnedText is a sibling of this object, so it is found through the parent.
		OwnedText = transform.parent.Find ("OwnedText").gameObject.GetComponent<Text> ();
		Group = GetComponent<ToggleGroup> ();
	}

	/// <summary>
	/// Loads the shared prefabs that another instance's OnDestroy may have cleared.
	/// </summary>
	private void LoadPrefabs () {
		if (SelectorPrefab == null) {
			SelectorPrefab = Resources.Load ("Prefabs/CSButton") as GameObject;
		}
		if (ChatSelectorPrefab == null) {
			ChatSelectorPrefab = Resources.Load ("Prefabs/CSChatButton") as GameObject;
		}
	}

	// Use this for initialization
	private void Start () {
		// Subscribed in Start and removed in OnDestroy, so PanelController must be assigned before
		// either runs.
		PanelController.OnPurchaseEnd += OnPurchaseResult;
	}

	private void OnDestroy () {
		PanelController.OnPurchaseEnd -= OnPurchaseResult;
		SelectorPrefab = null;
		ChatSelectorPrefab = null;
	}

	public void OnSelected (PartType partType, int partId) {
		Dictionary<int, Dictionary<int, ProductItem>> ProductTypeDictionary = ProductSetting.Instance.ProductTypeDictionary;
		// Both lookups use the Dictionary indexer, so a category or part id missing from
		// ProductSetting throws KeyNotFoundException.
		Dictionary<int, ProductItem> KeyValue = ProductTypeDictionary [(int)partType];
		ProductItem productItem = KeyValue [partId];
		// The effect plays only when the chosen part differs from the one stored in
		// PlayerSettings. ChatType and any other category never set the flag, so selecting them
		// only raises OnSelectedEvent.
		bool needEffect = false;
		switch (partType) {
		case PartType.ShapeType:
			if (PlayerSettings.Instance.ShapeId != partId) {
				needEffect = true;
			}
			break;
		case PartType.FaceType:
			if (PlayerSettings.Instance.FaceId != partId) {
				needEffect = true;
			}
			break;
		case PartType.HatType:
			if (PlayerSettings.Instance.HatId != partId) {
				needEffect = true;
			}
			break;
		case PartType.GlassType:
			if (PlayerSettings.Instance.GlassId != partId) {
				needEffect = true;
			}
			break;
		}
		if (needEffect) {
			LoadPart (partType, partId);
			if (productItem.IsOwned) {
				PlayerSettings.Instance.SaveSettings ();
			}
			SpecialEffectManager.Instance.PlayEffectOn ("CollideEffect", PanelController.Avatar, "fall", 2f, true, 1f);
		}
		if (OnSelectedEvent != null) {
			OnSelectedEvent (partType, partId);
		}
	}

	public void OnPurchaseResult (Window win, object obj, PurchaseContext ct) {
		if (obj != null) {
			// The result arrives boxed. A null result is ignored, and unboxing anything other than
			// an int throws InvalidCastException.
			int code = (int)obj;
			if (code == 0) {
				// BuyType 500 takes the chat path, which applies the chat config's default text
				// instead of loading a body part.
				if (ct.BuyType == 500) {
					ChatConfig chatConfig = RawDataManager.Instance.GetChatConfig (ct.BuyId);
					PlayerChatSetting.Instance.SetChatContentFrom (chatConfig.EventId, chatConfig.DefaultChat);
				} else {
					LoadPart ((PartType)ct.BuyType, ct.BuyId);
					PlayerSettings.Instance.SaveSettings ();
				}
				// Rebuilding refreshes the owned and price labels. BuyId is passed as the target,
				// which affects highlighting only for the chat category.
				ReloadCSImageButtons ((PartType)ct.BuyType, ct.BuyId);
				SpecialEffectManager.Instance.PlayEffectOn ("CollideEffect", PanelController.Avatar, "gift", 2f, true, 1f);
			} else {
				Logger.LogFormat ("Buy failed with {0}", code);
			}
		}
	}

	private void LoadPart (PartType partType, int partId) {
		switch (partType) {
		case PartType.ShapeType:
			HandleShapeType (partId);
			break;
		case PartType.FaceType:
			HandleFaceType (partId);
			break;
		case PartType.HatType:
			HandleHatType (partId);
			break;
		case PartType.GlassType:
			HandleGlassType (partId);
			break;
		}
	}

	private void HandleFaceType (int partId) {

	}

	private void HandleShapeType (int partId) {

	}

	private void HandleHatType (int partId) {

	}

	private void HandleGlassType (int partId) {

	}

	/// <summary>
	/// Returns the 1-based position of the last cell that should start selected, or 0 when none
	/// matches. For example, with four hats where the equipped HatId is the third entry enumerated,
	/// it returns 3. Cells follow the dictionary's enumeration order.
	/// </summary>
	public int ReloadCSImageButtons (PartType partType, int targetPartId = 1) {
		foreach (CSImageButton button in _buttons) {
			// DestroyImmediate removes the old cells at once, so Content's child count is already
			// correct when the caller recomputes the scroll bounds.
			GameObject.DestroyImmediate (button.gameObject);
		}
		_buttons.Clear ();
		LoadPrefabs ();
		this.LoadPart (PartType.ShapeType, Assets.Code.Settings.PlayerSettings.Instance.ShapeId);
		this.LoadPart (PartType.FaceType, Assets.Code.Settings.PlayerSettings.Instance.FaceId);
		this.LoadPart (PartType.HatType, Assets.Code.Settings.PlayerSettings.Instance.HatId);
		this.LoadPart (PartType.GlassType, Assets.Code.Settings.PlayerSettings.Instance.GlassId);
		Dictionary<int, Dictionary<int, ProductItem>> ProductTypeDictionary = ProductSetting.Instance.ProductTypeDictionary;
		Dictionary<int, ProductItem> KeyValue = ProductTypeDictionary [(int)partType];
		int ownedCount = 0;
		int totaleCount = KeyValue.Count;
		int count = 0;
		int clickIndex = 0;
		foreach (var item in KeyValue) {
			count++;
			ProductItem productItem = item.Value;
			GameObject obj = null;
			if (partType == PartType.ChatType) {
				obj = GameObject.Instantiate (ChatSelectorPrefab);
			} else {
				obj = GameObject.Instantiate (SelectorPrefab);
			}
			// Awake has already run during Instantiate, so child references such as Number and
			// MaskPanel are set and can be filled here.
			CSImageButton imageButton = obj.GetComponent<CSImageButton> ();
			imageButton.IsOwned = productItem.IsOwned;
			imageButton.RightPanelControllerRef = PanelController;
			imageButton.Number.text = count.ToString ();
			Toggle tt = obj.GetComponent<Toggle> ();
			tt.group = Group;
			if (productItem.IsOwned) {
				imageButton.MaskPanel.SetActive (false);
				imageButton.OwnedLabel.gameObject.SetActive (true);
				ownedCount++;
			} else {
				imageButton.OwnedLabel.gameObject.SetActive (false);
				imageButton.CoinLabel.text = string.Format ("{0}", productItem.Price);
			}
			imageButton.EquipedLabel.gameObject.SetActive (false);
			if (partType == PartType.ChatType) {
				ChatConfig chatConfig = RawDataManager.Instance.GetChatConfig (productItem.Id);
				string resKey = string.Format ("PD_DESC_{0}_{1}", partType, productItem.Id);
				string chatContent = SmartLocalization.LanguageManager.Instance.GetTextValue (resKey);
				string message = (chatContent != null) ? chatContent : chatConfig.Name;
				imageButton.Name.text = string.Format (
					SmartLocalization.LanguageManager.Instance.GetTextValue (
						"CS_ChatMessageNotOwnedPrompt"), message);
				imageButton.PartType = partType;
				imageButton.PartId = productItem.Id;
			} else {
				// Before the listed part, the icon is given the player's current shape and then
				// face, skipping the category being listed. The last assignments, for the listed
				// item, are what the public properties report afterwards.
				if (partType != PartType.ShapeType) {
					imageButton.ImageResource = Assets.Code.Core.RawDataManager.Instance.GetShapeConfig (Assets.Code.Settings.PlayerSettings.Instance.ShapeId).AttachImage;
					imageButton.PartType = PartType.ShapeType;
					imageButton.PartId = Assets.Code.Settings.PlayerSettings.Instance.ShapeId;
				}
				if (partType != PartType.FaceType) {
					imageButton.ImageResource = Assets.Code.Core.RawDataManager.Instance.GetFaceConfig (Assets.Code.Settings.PlayerSettings.Instance.FaceId).AttachImage;
					imageButton.PartType = PartType.FaceType;
					imageButton.PartId = Assets.Code.Settings.PlayerSettings.Instance.FaceId;
				}
				AttachConfig attachConfig = IconAvatarController.GetAttachConfig (partType, productItem.Id);
				imageButton.ImageResource = attachConfig.AttachImage;
				imageButton.PartType = partType;
				imageButton.PartId = productItem.Id;
				if (partType == PartType.ShapeType) {
					imageButton.IconController.ShapeImage.rectTransform.sizeDelta = new Vector2 (124, 124);
				}
				string resKey = string.Format ("PD_DESC_{0}_{1}", partType, productItem.Id);
				string resValue = SmartLocalization.LanguageManager.Instance.GetTextValue (resKey);
				imageButton.Name.text = (resValue != null) ? resValue : attachConfig.Name;
				imageButton.IconController.OnlyShowType (partType);
				// Only owned non-chat cells swap their Owned and Equipped labels when toggled.
				if (imageButton.IsOwned) {
					imageButton.OnToggleEvent += OnButtonValueChanged;
				}
			}
			obj.transform.SetParent (this.Content.transform);
			obj.transform.localScale = Vector3.one;
			Vector3 localPosition = obj.transform.localPosition;
			localPosition.z = 0;
			obj.transform.localPosition = localPosition;
			_buttons.Add (imageButton);
			// A cell starts highlighted when its id matches the equipped id in PlayerSettings, or,
			// for chat, when it matches targetPartId. An equipped cell shows the Equipped label in
			// place of Owned.
			bool needHighlight = false;
			switch (partType) {
			case PartType.FaceType:
				if (productItem.Id == PlayerSettings.Instance.FaceId) {
					needHighlight = true;
					imageButton.EquipedLabel.gameObject.SetActive (true);
					imageButton.OwnedLabel.gameObject.SetActive (false);
				}
				break;
			case PartType.ShapeType:
				if (productItem.Id == PlayerSettings.Instance.ShapeId) {
					needHighlight = true;
					imageButton.EquipedLabel.gameObject.SetActive (true);
					imageButton.OwnedLabel.gameObject.SetActive (false);
				}
				break;
			case PartType.HatType:
				if (productItem.Id == PlayerSettings.Instance.HatId) {
					needHighlight = true;
					imageButton.EquipedLabel.gameObject.SetActive (true);
					imageButton.OwnedLabel.gameObject.SetActive (false);
				}
				// For hats and glasses, the item with id 1 gets unequip texts on both labels and a
				// hidden name.
				if (productItem.Id == 1) {
					imageButton.EquipedLabel.text = LanguageManager.Instance.GetTextValue ("CSButtonUnequipped");
					imageButton.OwnedLabel.text = LanguageManager.Instance.GetTextValue ("CSButtonUnequip");
					imageButton.Name.gameObject.SetActive (false);
				}
				break;
			case PartType.GlassType:
				if (productItem.Id == PlayerSettings.Instance.GlassId) {
					needHighlight = true;
					imageButton.EquipedLabel.gameObject.SetActive (true);
					imageButton.OwnedLabel.gameObject.SetActive (false);
				}
				if (productItem.Id == 1) {
					imageButton.EquipedLabel.text = LanguageManager.Instance.GetTextValue ("CSButtonUnequipped");
					imageButton.OwnedLabel.text = LanguageManager.Instance.GetTextValue ("CSButtonUnequip");
					imageButton.Name.gameObject.SetActive (false);
				}
				break;
			case PartType.ChatType:
				if (productItem.Id == targetPartId) {
					needHighlight = true;
				}
				break;
			}
			// The cell's Start reads this flag after this method returns, so the flag is in place
			// before the cell selects itself.
			imageButton.NeedHighlight = needHighlight;
			if (needHighlight) {
				clickIndex = count;
			}
		}
		// For example, 3 owned out of 8 products passes 3 and 8 to the localized CS_OwnedLabel
		// format.
		OwnedText.text = string.Format (LanguageManager.Instance.GetTextValue ("CS_OwnedLabel"), ownedCount, totaleCount);
		return clickIndex;
	}

	private void OnButtonValueChanged (CSImageButton button, bool v) {
		if (v) {
			button.EquipedLabel.gameObject.SetActive (true);
			button.OwnedLabel.gameObject.SetActive (false);
		} else {
			button.EquipedLabel.gameObject.SetActive (false);
			button.OwnedLabel.gameObject.SetActive (true);
		}
	}
}
