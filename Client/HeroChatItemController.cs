/*
 * List item for a chat phrase. It shows either the player's saved text for the part's chat event
 * or the configured default text, and lets owned items edit it. Editing is enabled only while the
 * item is selected and owned, and any scroll movement disables it again. Each edit is cut to 20
 * characters, saved through PlayerChatSetting and sent to the scroll view controller as the chat
 * message.
 */
using Assets.Code.Core;
using Assets.Code.Settings;
using Assets.Code.Views.FloatingWindow;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HeroChatItemController : HeroDecorationItemBase
{
    public Text ChatPrompt;
    public InputField ChatInput;
    public PartType PartType;
    public int PartId;
    public Color NormalColor;
    public Color DisabledColor;

    public override void Start()
    {
        base.Start();
        // ControllerRef must already be assigned when Start runs, because the lambda reads it on
        // each click.
        BuyButton.onClick.AddListener(() => ControllerRef.OnBuyCheck(this,PartType,PartId));

        var chatConf = RawDataManager.Instance.GetChatConfig(PartId);
        var content = PlayerChatSetting.Instance.GetChatContentFrom(chatConf.EventId);
        // Only owned items listen for edits. Unowned items show the default text and never save
        // anything.
        if (IsOwned)
        {
            //default text
            ChatInput.text = content;
            ChatInput.onValueChanged.AddListener((arg0) => { OnChatInput(arg0); });
            ChatInput.onEndEdit.AddListener((arg0) => { OnChatInput(arg0); });
        }
        else
        {
            ChatInput.text = chatConf.DefaultChat;
        }

        // The field starts read-only; OnClicked enables it.
        SetChatInputEnable(false);
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    /// <summary>
    /// Switches the field on or off and tints its Image, when it has one, with NormalColor or
    /// DisabledColor.
    /// </summary>
    private void SetChatInputEnable(bool enable)
    {
        ChatInput.enabled = enable;
        ChatInput.interactable = enable;
        if (enable)
        {
            var img = ChatInput.GetComponent<Image>();
            if (img != null)
            {
                img.color = NormalColor;
            }
        }
        else
        {
            var img = ChatInput.GetComponent<Image>();
            if (img != null)
            {
                img.color = DisabledColor;
            }
        }
    }
    public override void OnRegisterScrollView()
    {
        // Called from the base class's ControllerRef setter when a controller is assigned.
        ControllerRef.OnScrollViewChanged += OnScrollViewChanged;
    }

    public override void OnUnregisterScrollView()
    {
        ControllerRef.OnScrollViewChanged -= OnScrollViewChanged;
    }

    /// <summary>
    /// A deselect, or a select on an unowned item, locks the field again.
    /// </summary>
    public override void OnClicked(bool selected)
    {
        base.OnClicked(selected);
        if (selected && IsOwned)
        {
            SetChatInputEnable(true);
            var chatConf = RawDataManager.Instance.GetChatConfig(PartId);
            if (chatConf != null)
            {
                var content = PlayerChatSetting.Instance.GetChatContentFrom(chatConf.EventId);
                ControllerRef.UpdateChatMessage(content);
            }
        }
        else
        {
            SetChatInputEnable(false);
        }
    }

    void OnScrollViewChanged(Vector2 arg0)
    {
        SetChatInputEnable(false);
    }

    /// <summary>
    /// Runs on every change and again at end of edit. Text over 20 characters shows a floating
    /// notice, is cut to its first 20 characters and is written back to the field before being
    /// saved and sent.
    /// </summary>
    void OnChatInput(string arg0)
    {
        if (arg0.Length > 20)
        {
            var ctx = new FloatingWindowContext();
            ctx.BackgroundType = FloatingWindowType.Green;
            ctx.Content = "Cannot input more than 20 charactors";
            ctx.FloatingSpeed = 10f;
            ctx.WaitTimeOut = 2f;
            WindowManager.Instance.OpenWindow("FloatingWindow", null, null, ctx, LoadSceneMode.Additive);

            arg0 = arg0.Substring(0, 20);
        }
        var chatConf = RawDataManager.Instance.GetChatConfig(PartId);
        PlayerChatSetting.Instance.SetChatContentFrom(chatConf.EventId,arg0);
        ChatInput.text = arg0;
        ControllerRef.UpdateChatMessage(ChatInput.text);
    }

    /// <summary>
    /// The description is reset to white first, so it turns yellow only while an owned item is
    /// selected.
    /// </summary>
    public override void UpdateBackground(bool selected)
    {
        base.UpdateBackground(selected);
        Description.color = Color.white;
        if (IsOwned)
        {
            if (selected)
            {
                Description.color = Color.yellow;
                Description.text = "编辑中";
            }
            else {
                Description.text = "已拥有";
            }
        }

    }
}
