/*
 * Drives the decoration window. Each category handler (face, hat, glasses, chat) makes the scroll
 * view reload its buttons for that part type, then records one item's size and resets the paging
 * counter. When the window opens, its initializer hands over the hero config controller, and chat
 * edits raised by the scroll view are forwarded to it. Scroll-position changes show or hide the
 * left and right paging buttons, and the paging handlers move the content by whole item widths.
 * Closing hides chat, saves player settings and asks the window manager to close the window.
 */
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Code.Views.Common;
using UnityEngine;
using UnityEngine.UI;

public class DecorationWindowController : MonoBehaviour, IWindowAnimationHandler
{
    public WindowContextInitializer WindowIniter;
    public RectTransform Content;
    public HeroConfigWindowController ConfigWindowControllerRef;
    public DecorationScrollViewController ScrollViewController;
    public GameObject LeftButton;
    public GameObject RightButton;
    /// <summary>
    /// Width of the content's parent, which is the viewport. It is read once in Start and stays 0
    /// until then.
    /// </summary>
    private float _viewPortSizeX;
    private Vector2 _itemSize = Vector2.zero;
    /// <summary>
    /// Paging counter in item widths. OnLeft and OnRight step it, and UpdateItemSize resets it to 0
    /// on every category change.
    /// </summary>
    private int number = 0;
    // Use this for initialization
    void Awake()
    {
        WindowIniter.OnWindowInit += OnWindowOpened;
    }

    void OnDestroy()
    {
        WindowIniter.OnWindowInit -= OnWindowOpened;
        ScrollViewController.OnChatEvent -= UpdateChatContent;
        ScrollViewController.OnScrollViewChanged -= OnScrollViewChanged;
    }

    void Start()
    {
        // This runs before the scroll-view subscriptions and before _viewPortSizeX is read, so the
        // first OnScrollViewChanged call from UpdateItemSize compares against a viewport width of
        // 0.
        OnFaceSelected();
        ScrollViewController.OnChatEvent += UpdateChatContent;
        ScrollViewController.OnScrollViewChanged += OnScrollViewChanged;
        _viewPortSizeX = Content.transform.parent.GetComponent<RectTransform>().sizeDelta.x;
    }
    /// <summary>
    /// obj is the normalized scroll position. A button hides when the content fits the viewport or
    /// the position is within half an item of that edge. Example: content 1000 wide with items 200
    /// wide gives thresholds 100/1000 = 0.1 and 900/1000 = 0.9, so at x = 0.05 Left hides and Right
    /// shows.
    /// </summary>
    private void OnScrollViewChanged(Vector2 obj)
    {
        bool isSmall = false;
        float halfItemSize = _itemSize.x / 2;
        float totalSize = Content.sizeDelta.x;
        // The totalSize <= 0 test also keeps the divisions below from running on a zero width.
        if (Content.sizeDelta.x < _viewPortSizeX || totalSize <= 0)
        {
            isSmall = true;
        }
        if (isSmall || obj.x <= halfItemSize / totalSize)
        {
            LeftButton.SetActive(false);
        }
        else
        {
            LeftButton.SetActive(true);
        }
        if (isSmall || obj.x >= (totalSize - halfItemSize) / totalSize)
        {
            RightButton.SetActive(false);
        }
        else
        {
            RightButton.SetActive(true);
        }
    }
    /// <summary>
    /// Sets x to number times the item width instead of adding to the current position, so any
    /// dragged offset is replaced. After two presses with items 200 wide, x is 400.
    /// </summary>
    public void OnLeft()
    {
        Vector2 position = Content.anchoredPosition;
        number++;
        position.x = _itemSize.x * number;
        Content.anchoredPosition = position;
    }
    /// <summary>
    /// Mirror of OnLeft. The counter may go negative, which gives a negative x.
    /// </summary>
    public void OnRight()
    {
        Vector2 position = Content.anchoredPosition;
        number--;
        position.x = _itemSize.x * number;
        Content.anchoredPosition = position;
    }
    public void OnFaceSelected()
    {
        ConfigWindowControllerRef.ShowOrHideChat(false);
        ScrollViewController.ReloadDecorateButton(PartType.FaceType, 1);
        UpdateItemSize();
    }
    public void OnHatSelected()
    {
        ConfigWindowControllerRef.ShowOrHideChat(false);
        ScrollViewController.ReloadDecorateButton(PartType.HatType, 1);
        UpdateItemSize();
    }
    public void OnGlassesSelected()
    {
        ConfigWindowControllerRef.ShowOrHideChat(false);
        ScrollViewController.ReloadDecorateButton(PartType.GlassType, 1);
        UpdateItemSize();
    }
    public void OnChatSelected()
    {
        ConfigWindowControllerRef.ShowOrHideChat(true);
        ScrollViewController.ReloadDecorateButton(PartType.ChatType, 1);
        UpdateItemSize();
    }
    /// <summary>
    /// Uses the preferred size of the first LayoutElement under the scroll content, so the reload
    /// must already have created the buttons. With none present, centerItem is null and the next
    /// line throws.
    /// </summary>
    private void UpdateItemSize()
    {
        var centerItem = ScrollViewController.Content.GetComponentInChildren<LayoutElement>();
        _itemSize = new Vector2(centerItem.preferredWidth, centerItem.preferredHeight);
        // Refreshes the paging buttons as if scrolled to the left edge, before the counter is
        // reset.
        OnScrollViewChanged(Vector2.zero);
        number = 0;
    }
    public void OnClose()
    {
        ConfigWindowControllerRef.ShowOrHideChat(false);
        PlayerSettings.Instance.SavePlayerSettings();
        // The window name passed here must match the one the window manager opened this window
        // under.
        WindowManager.Instance.CloseWindow("DecorationWindow", null);
    }


    /// <summary>
    /// The open context is expected to be the HeroConfigWindowController. Any other type makes the
    /// as-cast leave the reference null.
    /// </summary>
    private void OnWindowOpened(object obj)
    {
        ConfigWindowControllerRef = obj as HeroConfigWindowController;
    }


    public void OnWindowAnimationEnd()
    {
    }

    public void OnWindowBeginAnimationEnd()
    {
    }

    private void UpdateChatContent(string content)
    {
        ConfigWindowControllerRef.UpdateChatContent(content);
    }

    public void MoveToNextWindow()
    {
    }

}
