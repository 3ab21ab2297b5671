/*
 * Builds a scrolling toggle list of decoration or chat items for one part type from
 * ProductSetting. It previews or equips selections through PlayerSettings and runs purchases
 * through a PurchaseWindow. After a confirmed buy, the list is rebuilt with the bought item
 * highlighted. The selector prefabs are static and shared by all instances. OnDestroy clears them,
 * so Awake and ReloadDecorateButton reload them if they are null. Selection, chat and scroll
 * changes are passed to listeners through the three events.
 */
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Models;
using Assets.Code.Settings;
using SmartLocalization;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DecorationScrollViewController : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and nulled in OnDestroy. Code that instantiates from it must call
    /// LoadPrefabs first.
    /// </summary>
    public static GameObject SelectorPrefab;
    public static GameObject ChatSelectorPrefab;

    public ScrollRect View;
    public GameObject Content;

    public ToggleGroup Group;
    public Text OwnedText;

    /// <summary>
    /// Receives the part type and the id to show as current. That is the picked id only if the item
    /// is owned, otherwise the saved id, or -1 for chat items.
    /// </summary>
    public event Action<PartType, int> OnSelectedEvent;
    public event Action<string> OnChatEvent;
    public event Action<Vector2> OnScrollViewChanged;

    /// <summary>
    /// Buttons created by the last reload. They are destroyed on the next reload.
    /// </summary>
    private List<HeroDecorationItemBase> _buttons = new List<HeroDecorationItemBase>();

    private PartType _currentSelectedPartType = PartType.FaceType;

    private void Awake()
    {
        LoadPrefabs();

        // Expects an "OwnedText" child under this object's parent. Find returns null otherwise,
        // and the call chain throws.
        OwnedText = transform.parent.Find("OwnedText").gameObject.GetComponent<Text>();
        Group = GetComponent<ToggleGroup>();
    }

    /// <summary>
    /// Loads the shared prefabs that another instance's OnDestroy may have cleared.
    /// </summary>
    private void LoadPrefabs()
    {
        if (SelectorPrefab == null)
        {
            SelectorPrefab = Resources.Load("Prefabs/UI/HeroDecorationItem") as GameObject;
        }

        if (ChatSelectorPrefab == null)
        {
            ChatSelectorPrefab = Resources.Load("Prefabs/UI/HeroChatItem") as GameObject;
        }
    }

    private void Start()
    {
        // Forwards the scroll position to OnScrollViewChanged subscribers, if there are any.
        View.onValueChanged.AddListener(delegate(Vector2 arg0)
        {
            if (OnScrollViewChanged != null)
            {
                OnScrollViewChanged(arg0);
            }
        });
    }

    private void OnDestroy()
    {
        SelectorPrefab = null;
        ChatSelectorPrefab = null;
    }

    public void OnSelected(PartType partType, int partId)
    {
        // Find product item
        Dictionary<int, Dictionary<int, ProductItem>> dict = ProductSetting.Instance.ProductTypeDictionary;
        // Both lookups throw KeyNotFoundException if the part type or id is not in the product
        // table.
        Dictionary<int, ProductItem> subDict = dict[(int)partType];
        ProductItem p = subDict[partId];

        // For part types outside the switch, such as ChatType, this stays -1 and needChange stays
        // false.
        int currentPartId = -1;
        bool needChange = false;

        switch (partType)
        {
            case PartType.ShapeType:
                // A change is needed only when the picked id differs from the current preview id.
                // The reported id defaults to the saved, equipped one.
                if (PlayerSettings.Instance.PreviewShapeId != partId)
                {
                    needChange = true;
                }

                currentPartId = PlayerSettings.Instance.ShapeId;

                break;
            case PartType.FaceType:
                if (PlayerSettings.Instance.PreviewFaceId != partId)
                {
                    needChange = true;
                }

                currentPartId = PlayerSettings.Instance.FaceId;
                break;
            case PartType.HatType:
                if (PlayerSettings.Instance.PreviewHatId != partId)
                {
                    needChange = true;
                }

                currentPartId = PlayerSettings.Instance.HatId;
                break;
            case PartType.GlassType:
                if (PlayerSettings.Instance.PreviewGlassId != partId)
                {
                    needChange = true;
                }

                currentPartId = PlayerSettings.Instance.GlassId;
                break;
        }

        if (needChange)
        {
            LoadPart(partType, partId);

            // Unowned items are only previewed. Owned ones become the reported current id and the
            // settings are saved.
            if (p.IsOwned)
            {
                currentPartId = partId;

                // Save Settings
                PlayerSettings.Instance.SavePlayerSettings();
            }
        }

        if (OnSelectedEvent != null)
        {
            OnSelectedEvent(partType, currentPartId);
        }
    }

    private void LoadPart(PartType partType, int partId)
    {
        // ShapeType goes to the default branch, so its preview id is not updated here.
        switch (partType)
        {
            case PartType.FaceType:
                HandleFaceType(partId);
                break;
            case PartType.HatType:
                HandleHatType(partId);
                break;
            case PartType.GlassType:
                HandleGlassType(partId);
                break;
            default:
                break;
        }
    }

    private void HandleFaceType(int partId)
    {
        PlayerSettings.Instance.PreviewFaceId = partId;
    }

    private void HandleHatType(int partId)
    {
        PlayerSettings.Instance.PreviewHatId = partId;
    }

    private void HandleGlassType(int partId)
    {
        PlayerSettings.Instance.PreviewGlassId = partId;
    }

    /// <summary>
    /// Returns the 1-based position of the last highlighted button, or 0 when none matches.
    /// Example: a match on the third entry returns 3.
    /// </summary>
    public int ReloadDecorateButton(PartType partType, int targetPartId = 1)
    {
        _currentSelectedPartType = partType;

        // reset the button group
        foreach (HeroDecorationItemBase button in _buttons)
        {
            GameObject.DestroyImmediate(button.gameObject);
        }

        _buttons.Clear();

        LoadPrefabs();

        // Load From Cache
        PlayerSettings.Instance.LoadAvatarSettings();

        Dictionary<int, Dictionary<int, ProductItem>> dict = ProductSetting.Instance.ProductTypeDictionary;
        Dictionary<int, ProductItem> subDict = dict[(int)partType];

        int targetButtonController = 0;

        int localOwnedCount = 0;
        int localTotalCount = subDict.Count;

        int localIndex = 0;

        foreach (KeyValuePair<int, ProductItem> pair in subDict)
        {
            localIndex++;

            ProductItem item = pair.Value;

            GameObject localSelector = null;

            if (partType == PartType.ChatType)
            {
                localSelector = GameObject.Instantiate(ChatSelectorPrefab);
            }
            else
            {
                localSelector = GameObject.Instantiate(SelectorPrefab);
            }

            var controller = localSelector.GetComponent<HeroDecorationItemBase>();
            controller.IsOwned = item.IsOwned;
            controller.ControllerRef = this;

            Toggle toggle = localSelector.GetComponent<Toggle>();
            toggle.group = Group;

            // Owned items hide the price and show the owned label. Unowned items hide the label
            // and show the price, which OnBuyCheck later reads back as the cost.
            if (item.IsOwned)
            {
                // Free item or owned
                controller.CoinText.gameObject.SetActive(false);
                controller.Coin.gameObject.SetActive(false);

                controller.Description.text = "已拥有";
                localOwnedCount++;
            }
            else
            {
                controller.Description.gameObject.SetActive(false);
                controller.CoinText.text = string.Format("{0}", item.Price);
            }

            if (partType == PartType.ChatType)
            {
                // HeroChatItem
                ChatConfig chatConfig = RawDataManager.Instance.GetChatConfig(item.Id);

                // The localization key is built from the enum name and id. When no translation is
                // returned, the config name is used.
                string desc = string.Format("PD_DESC_{0}_{1}", partType, item.Id);
                string i18n = LanguageManager.Instance.GetTextValue(desc);
                string name = i18n == null ? chatConfig.Name : i18n;

                // The as-casts assume chat items carry a HeroChatItemController and the others a
                // HeroDecorateItemController.
                var cc = controller as HeroChatItemController;
                cc.ChatPrompt.text = string.Format(LanguageManager.Instance.GetTextValue("CS_ChatMessageNotOwnedPrompt"), name);
                cc.PartType = partType;
                cc.PartId = item.Id;
            }
            else
            {
                // HeroDecorateItem
                var dc = controller as HeroDecorateItemController;
                AttachConfig attachConfig = IconAvatarController.GetAttachConfig(partType, item.Id);
                dc.ImageResource = attachConfig.AttachImage;
                dc.PartType = partType;
                dc.PartId = item.Id;

                dc.IconController.OnlyShowType(partType);
            }

            localSelector.transform.SetParent(Content.transform);

            localSelector.transform.localScale = Vector3.one;
            Vector3 pos = localSelector.transform.localPosition;
            // Only z is zeroed after reparenting, so x and y are left for the layout.
            pos.z = 0;
            localSelector.transform.localPosition = pos;

            _buttons.Add(controller);

            bool needHighlight = false;
            switch (partType)
            {
                case PartType.FaceType:
                    if (item.Id == PlayerSettings.Instance.FaceId)
                    {
                        needHighlight = true;
                    }

                    break;
                case PartType.HatType:
                    if (item.Id == PlayerSettings.Instance.HatId)
                    {
                        needHighlight = true;
                    }

                    // Id 1 of hats and glasses gets the localized unequipped label in place of the
                    // owned text.
                    if (item.Id == 1)
                    {
                        controller.Description.text = LanguageManager.Instance.GetTextValue("CSButtonUnequipped");
                    }

                    break;
                case PartType.GlassType:
                    if (item.Id == PlayerSettings.Instance.GlassId)
                    {
                        needHighlight = true;
                    }

                    if (item.Id == 1)
                    {
                        controller.Description.text = LanguageManager.Instance.GetTextValue("CSButtonUnequipped");
                    }

                    break;
                case PartType.ChatType:
                    // Only chat items use targetPartId. The other types highlight the saved
                    // equipped id.
                    if (item.Id == targetPartId)
                    {
                        needHighlight = true;
                    }

                    break;
                default:
                    break;
            }

            controller.NeedHighlight = needHighlight;
            if (needHighlight)
            {
                targetButtonController = localIndex;
            }

            controller.UpdateBackground(needHighlight);
        }

        OwnedText.text = string.Format(LanguageManager.Instance.GetTextValue("CS_OwnedLabel"), localOwnedCount, localTotalCount);

        return targetButtonController;
    }

    /// <summary>
    /// Shows the equipped label while the toggle is on and the owned label while it is off.
    /// </summary>
    private void OnButtonValueChanged(CSImageButton button, bool v)
    {
        if (v)
        {
            button.EquipedLabel.gameObject.SetActive(true);
            button.OwnedLabel.gameObject.SetActive(false);
        }
        else
        {
            button.EquipedLabel.gameObject.SetActive(false);
            button.OwnedLabel.gameObject.SetActive(true);
        }
    }

    public void OnBuyCheck(HeroDecorationItemBase Item, PartType CurrentPartType, int CurrentPartId)
    {
        // show purchase window
        // user can choose buy or cancel
        PurchaseContext context = new PurchaseContext();
        context.BuyId = CurrentPartId;
        context.BuyType = (int)CurrentPartType;
        // The cost is taken from the button's displayed price text, not from the product record.
        context.Cost = Item.CoinText.text;

        if (CurrentPartType == PartType.ChatType)
        {
            ChatConfig chatConfig = RawDataManager.Instance.GetChatConfig(CurrentPartId);
            context.Name = chatConfig.Name;
        }
        else
        {
            AttachConfig attachConfig = IconAvatarController.GetAttachConfig(CurrentPartType, CurrentPartId);
            context.Name = attachConfig.Name;
        }

        WindowManager.Instance.OpenWindow("PurchaseWindow",
                                          null,
                                          delegate (Window win, object obj)
                                          {
                                              // The context is captured so PurchaseResult knows
                                              // what was bought when the window closes.
                                              PurchaseResult(win, obj, context);
                                          },
                                          context,
                                          LoadSceneMode.Additive);
    }

    private void PurchaseResult(Window win, object obj, PurchaseContext ct)
    {
        // A null result or Cancel leaves everything unchanged.
        if (obj == null)
        {
            return;
        }

        WindowCloseResult result = (WindowCloseResult)obj;

        if (result == WindowCloseResult.Cancel)
        {
            return;
        }

        // For buy type 500, the chat content is set from the config's event id and default chat
        // before the list is rebuilt.
        if (ct.BuyType == 500)
        {
            ChatConfig chatConfig = RawDataManager.Instance.GetChatConfig(ct.BuyId);
            PlayerChatSetting.Instance.SetChatContentFrom(chatConfig.EventId, chatConfig.DefaultChat);
        }

        // Rebuilding with the bought id refreshes the ownership state and, for chat items,
        // highlights the new purchase.
        ReloadDecorateButton((PartType)ct.BuyType, ct.BuyId);
    }

    public void UpdateChatMessage(string content)
    {
        if (OnChatEvent != null)
        {
            OnChatEvent(content);
        }
    }
}
