/*
 * Builds a horizontally snapping carousel of hero shapes, lets the player browse it, and routes to
 * other windows. Start loads the element prefabs and wires the share button, then LoadShape fills
 * ViewPanel with one element per shape item, placed between two hidden placeholders. Page changes
 * from the snap control and direct index writes both go through CurrentHeroIndex, which refreshes
 * the detail view and the owned or lottery panels. Each frame, Update rescales the avatars near
 * the scroll position. OnSelect and OnLottery store NextWindowId, which MoveToNextWindow later
 * opens.
 */
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Models;
using Assets.Code.Settings;
using Assets.Code.Utils;
using Assets.Code.Views.Common;
using Assets.Code.Views.FloatingWindow;
using SmartLocalization;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class HeroConfigWindowController : MonoBehaviour
{
    public Transform ViewPanel;
    public ScrollRect MyScroll;
    public UIAvatarDetailController DetailController;
    public HorizontalScrollSnap ScrollSnap;
    public RectTransform RectContent;
    public SkeletonGraphic Effect;

    public Button ShareButton;

    public GameObject OwnPanel;
    public GameObject LotterPanel;
    public GameObject UnlockPanel;
    public GameObject ChatPanel;
    public Text ChatContent;

    /// <summary>
    /// Static, so it is shared by every instance; LoadShape sets it to the number of hero elements,
    /// and every index clamp reads it.
    /// </summary>
    public static int MaxHeroCount = 0;
    private GameObject _prefabElemHero;
    private GameObject _prefabElemEmpty;
    private float _defaultX;
    private int _currentIdx = -1;
    /// <summary>
    /// Holds hero elements only, in shape-item order; the two placeholders are not in it, so index
    /// 0 is the first hero.
    /// </summary>
    private List<HeroElementController> _elementList = new List<HeroElementController>();
    private float _xspace = 300;
    /// <summary>
    /// Offset that HandleMoveEvent last scaled for; starting at -1 means an offset of 0 on the
    /// first frame still counts as a change.
    /// </summary>
    private float prevx = -1;

    // 当前选中英雄
    public int CurrentHeroIndex
    {
        get { return _currentIdx; }
        // Clamps into 0..MaxHeroCount-1, so the list must be filled and MaxHeroCount set before
        // any write; with 5 heroes, a value of 7 selects index 4. The element is refreshed on
        // every write, even when the index does not change.
        set
        {
            value = Mathf.Clamp(value, 0, MaxHeroCount - 1);
            if (_currentIdx != value)
            {
                _currentIdx = value;
            }
            SetCurrentElement(_elementList[_currentIdx]);
        }
    }

    void Start()
    {
        _prefabElemHero = Resources.Load<GameObject>("Prefabs/UI/HeroElement");
        _prefabElemEmpty = Resources.Load<GameObject>("Prefabs/UI/HeroElementEmpty");
        // RectContent is overwritten with ViewPanel's RectTransform, and its starting x is kept in
        // _defaultX.
        RectContent = ViewPanel.GetComponent<RectTransform>();
        _defaultX = RectContent.anchoredPosition.x;

        // The share text fills the localized template with the hero name currently shown in the
        // detail view.
        ShareButton.onClick.AddListener(() => {
            var context = new ShareContentEvent();
            Analytics.CustomEvent(context.EventName, context.GetContent());
            var desText = string.Format(LanguageManager.Instance.GetTextValue("HeroConfigShareText"), DetailController.Name.text);
            var desSubject = LanguageManager.Instance.GetTextValue("HeroConfigShareSubject");

            Analytics.CustomEvent(context.EventName, context.GetContent());
            var windowContext = new FloatingWindowContext();
            windowContext.BackgroundType = FloatingWindowType.Gray;
            windowContext.Content = LanguageManager.Instance.GetTextValue("ShareFloatingTip");
            windowContext.Content2 = desText;
            windowContext.Content3 = desSubject;
            windowContext.FloatingSpeed = 10f;
            windowContext.WaitTimeOut = 2;
            // Subject and text travel in the floating window's context as Content3 and Content2,
            // and the window callback reads them back to start the native screenshot share with
            // the configured share URL.
            WindowManager.Instance.OpenWindow("QuitFloatingWindow", null, (wnd, obj) =>
            {
                var context2 = wnd.RawContext as FloatingWindowContext;
                StartCoroutine(NativeShare.Instance.ShareScreenshotWithImage(context2.Content3, context2.Content2,
                    GameSettings.ServerUrlConfig.ShareURL));
            }, windowContext, LoadSceneMode.Additive);
        });

        // Runs after both prefabs are loaded, because LoadShape instantiates them.
        LoadShape();
    }

	void OnDestroy()
	{
    }


    void Update()
    {
        HandleMoveEvent();
    }

    void LoadShape()
    {
        Dictionary<int, Dictionary<int, ProductItem>> dict = ProductSetting.Instance.ProductTypeDictionary;
        // Only the items stored under key 1 are used; if that key is missing, the Dictionary
        // indexer throws KeyNotFoundException.
        var itemDict = dict[1];
        var length = itemDict.Count;
        int i = 0;
        int currentPos = 0;
        // One hidden placeholder goes before the heroes and another after them, so they become the
        // first and last children of ViewPanel.
        AddEmpty(true);
        foreach (KeyValuePair<int, ProductItem> entry in itemDict)
        {
            ProductItem item = entry.Value;
            var controller = AddHero(item.Id);
            controller.IsOwned = item.IsOwned;
            controller.ShapeId = item.Id;
            controller.Quality = item.ShapeInfo.Quality;
            _elementList.Add(controller);
            // currentPos becomes the list index of the hero whose shape matches the player's
            // shape, and stays 0 if none matches.
            if (controller.ShapeId == PlayerSettings.Instance.ShapeId) {
                currentPos = i;
            }
            i++;
        }
        MaxHeroCount = i;
        AddEmpty(false);
        
        // Both the page-changed and the change-end events go through OnPageChange into the
        // CurrentHeroIndex setter.
        ScrollSnap.OnSelectionPageChangedEvent.AddListener(arg0 => { OnPageChange(arg0); });
        ScrollSnap.OnSelectionChangeEndEvent.AddListener(arg0 => { OnPageChange(arg0); });

        // Set only after MaxHeroCount is known, because the setter clamps against it.
        CurrentHeroIndex = currentPos;
        // The snap control gets its start page before it reads the children from the scene; it is
        // then laid out and moved to the selected page.
        ScrollSnap.StartingScreen = currentPos;
        ScrollSnap.InitialiseChildObjectsFromScene();
        ScrollSnap.UpdateLayout();
        ScrollSnap.GoToScreen(CurrentHeroIndex);
    }

    /// <summary>
    /// Placeholders get a green (first) or magenta (last) image, which is then deactivated; the
    /// element itself stays active under ViewPanel.
    /// </summary>
    void AddEmpty(bool first) {
        var go = (GameObject)GameObject.Instantiate(_prefabElemEmpty);
        var image = go.GetComponentInChildren<Image>();
        if (first)
        {
            image.color = Color.green;
        }
        else {
            image.color = Color.magenta;
        }
        image.gameObject.SetActive(false);
        go.transform.SetParent(ViewPanel.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Each hero shows the given shape with the player's current face, hat and glasses. Non-player
    /// avatars subscribe to the PlayerSettings change events, so later decoration changes reach
    /// them.
    /// </summary>
    HeroElementController AddHero(int id)
    {
        var go = (GameObject)GameObject.Instantiate(_prefabElemHero);
        go.transform.SetParent(ViewPanel.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        var controller = go.GetComponent<HeroElementController>();
        var avatar = controller.AvatarController;
        avatar.ShapeId = id;
        avatar.FaceId = PlayerSettings.Instance.FaceId;
        avatar.HatId = PlayerSettings.Instance.HatId;
        avatar.GlassesId = PlayerSettings.Instance.GlassId;
        if (!avatar.IsPlayer)
        {
            PlayerSettings.Instance.OnFaceChanged += avatar.OnFaceChanged;
            PlayerSettings.Instance.OnHatChanged += avatar.OnHatChanged;
            PlayerSettings.Instance.OnGlassChanged += avatar.OnGlassChanged;
        }
        return controller;
    }

    /// <summary>
    /// Not owned: the lottery panel shows and the quality effect is hidden. Owned: the own panel
    /// shows and the effect loops an animation on track 0 chosen by quality (1 green, 2 blue, 3 or
    /// any other value purple). UnlockPanel is hidden in both cases.
    /// </summary>
    void SetCurrentElement(HeroElementController controller)
    {
        DetailController.AvatarController = controller.AvatarController;
        DetailController.UpdateDetail();

        if (!controller.IsOwned)
        {
            OwnPanel.SetActive(false);
            LotterPanel.SetActive(true);
            UnlockPanel.SetActive(false);

            Effect.gameObject.SetActive(false);
        }
        else
        {
            OwnPanel.SetActive(true);
            LotterPanel.SetActive(false);
            UnlockPanel.SetActive(false);

            Effect.gameObject.SetActive(true);
            var type = controller.Quality;
            switch (type)
            {
                case 1:
                    Effect.AnimationState.SetAnimation(0, "green", true);
                    break;
                case 2:
                    Effect.AnimationState.SetAnimation(0, "blue", true);
                    break;
                case 3:
                    Effect.AnimationState.SetAnimation(0, "purple", true);
                    break;
                default:
                    Effect.AnimationState.SetAnimation(0, "purple", true);
                    break;
            }
        }
    }
    public void OnPageChange(int pageIndex)
    {
        CurrentHeroIndex = pageIndex;
    }

    /// <summary>
    /// Changes only the content's anchored x and keeps y.
    /// </summary>
    public void UpdateRect(float x) {
        Vector2 pos = RectContent.anchoredPosition;
        pos.x = x;
        RectContent.anchoredPosition = pos;
    }

    private void HandleMoveEvent() {
            // Content moves left as the player scrolls forward, so x is the negated anchored x.
            // Each page spans 300 units, and integer truncation gives the page, which is then
            // clamped to the hero range.
            float x = -RectContent.anchoredPosition.x;
            var pos = ((int)x) / 300;
            var index = Mathf.Clamp(pos, 0, MaxHeroCount-1);
            // Scaling is redone only when the offset has changed since the last frame.
            if (!Mathf.Approximately(x, prevx))
            {
                prevx = x;
                var preIndex = index - 1;
                var nextIndex = index + 1;
                // Scale is (3 - distance in pages) * 20, clamped to 40..60. At x = 450 the index
                // is 1: heroes 1 and 2 are half a page away and get 50, and hero 0 is 1.5 pages
                // away and gets 40. A centred hero gets 60. Elements beyond the two neighbours
                // keep their last scale.
                float size = 1;
                if (preIndex >= 0)
                {
                    size = Mathf.Clamp((3 - Mathf.Abs(x - preIndex * 300) / 300) * 20, 40, 60);
                    _elementList[preIndex].AvatarController.gameObject.transform.localScale = new Vector3(size, size, 1);
                }
                if (nextIndex <= MaxHeroCount-1)
                {
                    size = Mathf.Clamp((3 - Mathf.Abs(nextIndex * 300 - x) / 300) * 20, 40, 60);
                    _elementList[nextIndex].AvatarController.gameObject.transform.localScale = new Vector3(size, size, 1);
                }
                size = Mathf.Clamp((3 - Mathf.Abs(x - index * 300) / 300) * 20, 40, 60);
                _elementList[index].AvatarController.gameObject.transform.localScale = new Vector3(size, size, 1);
            }
    }

    public void OnSelect()
    {
        // Only an owned hero can be chosen. Its shape is saved as the preview shape, the window
        // closes, and NextWindowId points to the login window.
        var controller = _elementList[CurrentHeroIndex];
        if (controller.IsOwned)
        {
            PlayerSettings.Instance.PreviewShapeId = controller.ShapeId;
            PlayerSettings.Instance.SavePlayerSettings();
            WindowManager.Instance.CloseWindow(Windows.HeroConfigWindow.ToString());
            WindowManager.Instance.NextWindowId = Windows.LoginWindow.ToString();
        }
    }

    /// <summary>
    /// Allowed whatever the selected hero; it queues the lottery window as the next one.
    /// </summary>
    public void OnLottery() {
        WindowManager.Instance.CloseWindow(Windows.HeroConfigWindow.ToString());
        WindowManager.Instance.NextWindowId = Windows.LotteryWindow.ToString();
    }

    public void OnShowDetail() {
        // The detail window receives the shape part type and the shape currently shown in the
        // detail view.
        var context = new HeroDetailContext();
        context.ShapeType = PartType.ShapeType;
        context.ShapeId = DetailController.AvatarController.ShapeId;
        WindowManager.Instance.OpenWindow(Windows.HeroDetailWindow.ToString(), null, null, context, LoadSceneMode.Additive);

    }

    public void OnShowDecoration() {
        // Passes this controller itself as the window context.
        WindowManager.Instance.OpenWindow(Windows.DecorationWindow.ToString(), null, null, this, LoadSceneMode.Additive);

    }

    public void ShowOrHideChat(bool needshow)
    {
        ChatPanel.gameObject.SetActive(needshow);
    }

    public void UpdateChatContent(string content)
    {
        ChatContent.text = content;
    }

    public void MoveToNextWindow()
    {
        // Opens whatever OnSelect or OnLottery last stored in NextWindowId.
        WindowManager.Instance.OpenWindow(WindowManager.Instance.NextWindowId, null, null, null, LoadSceneMode.Additive);
    }

}
