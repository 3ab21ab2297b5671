/*
 * Runs a paged tutorial window with two guides, basic and advanced, each a scrolling content strip
 * whose children are the pages. Paging moves the active content's anchored position by one page
 * width plus the grid spacing. The page count properties set which of Prev, Next, Play and Close
 * are visible, and they raise events that the notice panel uses to draw its page dots. Awake
 * caches the context hook, the starting content position and the page width. Start wires the
 * buttons and swipes and then calls SwitchTo, which picks the content, resets its position and
 * sets the maximum page count before the current page.
 */
namespace Assets.Code.Views.Guide
{
    using Assets.Code.Core.Window;
    using Assets.Code.Settings;
    using System;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public class GuideWindowController : MonoBehaviour
    {
        [SerializeField]
        public Button NextButton;

        [SerializeField]
        public Button PrevButton;

        [SerializeField]
        public StartGameButton PlayButton;

        [SerializeField]
        public Button CloseButton;

        [SerializeField]
        public Button Switch;

        [SerializeField]
        public RectTransform Rect;

        [SerializeField]
        public GameObject AdvanceGuide;

        [SerializeField]
        public GameObject BasicGuide;

        [SerializeField]
        public NoticePanelController GuideNoticeController;

        [SerializeField]
        public SlideViewController SlideViewController;

        public GuideWindowType CurrentWindowType;

        [SerializeField]
        public Text SwitchTitle;

        [SerializeField]
        public Text Title;

        /// <summary>
        /// Width of one page; Awake raises it to the inspector Rect's width when that is wider, so
        /// a 700-wide rect pages in steps of 700 plus the spacing.
        /// </summary>
        private float _defaultWidth = 605f;

        /// <summary>
        /// Gap between pages, replaced in Awake by the spacing.x of the GridLayoutGroup on the
        /// content; one page step is width plus gap, e.g. 605 + 5 = 610.
        /// </summary>
        private float _xspace = 5f;

        /// <summary>
        /// Anchored position of the content at page 1, captured once in Awake and reapplied to
        /// whichever guide content SwitchTo selects.
        /// </summary>
        private Vector3 _originRectPosition;

        private GameObject _currentGuide;

        /// <summary>
        /// Set through the WindowContextInitializer's init event; stays null when the passed
        /// context is not a GuideWindowContext, which makes the last page show Close instead of
        /// Play.
        /// </summary>
        private GuideWindowContext _context;

        private WindowContextInitializer _windowIniter;

        private int _currentPageCount;

        private int _maxPageCount;

        public event Action<int> OnMaxPageCountChanged;

        public event Action<int> OnCurrentPageCountChanged;

        public GameObject CurrentGuide
        {
            get
            {
                return this._currentGuide;
            }
            set
            {
                // Acts only on a change; the old guide is hidden before the new one is shown, so
                // one guide is active at a time.
                if (this._currentGuide != value)
                {
                    if (this._currentGuide != null)
                    {
                        this._currentGuide.gameObject.SetActive(false);
                    }

                    this._currentGuide = value;
                    this._currentGuide.SetActive(true);
                }
            }
        }

        public int MaxPageCount
        {
            get
            {
                return this._maxPageCount;
            }

            private set
            {
                // The event fires only on a change, so setting the same count again does not
                // rebuild the notice dots.
                if (this._maxPageCount != value)
                {
                    this._maxPageCount = value;
                    if (this.OnMaxPageCountChanged != null)
                    {
                        this.OnMaxPageCountChanged(this._maxPageCount);
                    }
                }
            }
        }

        public int CurrentPageCount
        {
            get
            {
                return this._currentPageCount;
            }

            private set
            {
                // When the value is unchanged, no button changes and no event fires.
                if (this._currentPageCount != value)
                {
                    this._currentPageCount = value;
                    // Prev is shown by default and hidden again below only on page 1 or lower.
                    this.PrevButton.gameObject.SetActive(true);
                    // On the last page the forward control becomes Close when there is no next
                    // window to open, and Play otherwise; with MaxPageCount 3 and no next window,
                    // page 1 shows only Next, page 2 shows Prev and Next, and page 3 shows Prev
                    // and Close.
                    if (this._currentPageCount == this._maxPageCount)
                    {
                        if (this._context == null || this._context.NextWindowId == null)
                        {
                            this.CloseButton.gameObject.SetActive(true);
                            this.PlayButton.gameObject.SetActive(false);
                            this.NextButton.gameObject.SetActive(false);
                        }
                        else
                        {
                            this.CloseButton.gameObject.SetActive(false);
                            this.PlayButton.gameObject.SetActive(true);
                            this.NextButton.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        this.CloseButton.gameObject.SetActive(false);
                        this.PlayButton.gameObject.SetActive(false);
                        this.NextButton.gameObject.SetActive(true);
                        if (this._currentPageCount <= 1)
                        {
                            this.PrevButton.gameObject.SetActive(false);
                        }
                    }

                    // Once the guide has been finished, Close is offered on every page alongside
                    // the other buttons.
                    if (PlayerSettings.Instance.GuideFinish)
                    {
                        this.CloseButton.gameObject.SetActive(true);
                    }

                    if (this.OnCurrentPageCountChanged != null)
                    {
                        this.OnCurrentPageCountChanged(this._currentPageCount);
                    }
                }
            }
        }

        private void Awake()
        {
            this._windowIniter = this.GetComponent<WindowContextInitializer>();
            // The stored context supplies NextWindowId to OnPlay and to the last-page button
            // check.
            this._windowIniter.OnWindowInit += this.OnWindowInited;
            this.OnMaxPageCountChanged += this.GuideNoticeController.OnMaxCountChanged;
            this.OnCurrentPageCountChanged += this.GuideNoticeController.OnCurrentChanged;
            this.CurrentGuide = this.BasicGuide;
            this.AdvanceGuide.SetActive(false);
            // Players who have finished the guide start in the advanced guide and keep the Switch
            // button; others see only the basic guide, with no way to switch.
            if (PlayerSettings.Instance.GuideFinish)
            {
                this.CurrentWindowType = GuideWindowType.AdvanceGuide;
            }
            else
            {
                this.CurrentWindowType = GuideWindowType.BasicGuide;
                this.Switch.gameObject.SetActive(false);
            }

            // These are read from the Rect assigned in the inspector, before SwitchTo replaces
            // Rect with the active guide's content.
            this._originRectPosition = this.Rect.anchoredPosition;
            this._defaultWidth = this._defaultWidth < this.Rect.rect.width ? this.Rect.rect.width : this._defaultWidth;
            this._xspace = this.Rect.transform.gameObject.GetComponent<GridLayoutGroup>().spacing.x;
        }

        private void Start()
        {
            // Both stay hidden until the page setter decides which one to show.
            this.PlayButton.gameObject.SetActive(false);
            this.CloseButton.gameObject.SetActive(false);
            this.CloseButton.onClick.AddListener(() => { this.OnClosed(); });
            this.PlayButton.onClick.AddListener(() => { this.OnPlay(); });
            this.NextButton.onClick.AddListener(() => { this.OnNext(); });
            this.PrevButton.onClick.AddListener(() => { this.OnPrev(); });
            // Swipes page the same way the buttons do, but OnLeft and OnRight keep them within
            // 1..MaxPageCount.
            this.SlideViewController.OnLeftEvent += this.OnLeft;
            this.SlideViewController.OnRightEvent += this.OnRight;
            this.SwitchTo(this.CurrentWindowType);
        }

        private void OnDestroy()
        {
            this.SlideViewController.OnLeftEvent -= this.OnLeft;
            this.SlideViewController.OnRightEvent -= this.OnRight;
            this.OnMaxPageCountChanged -= this.GuideNoticeController.OnMaxCountChanged;
            this.OnCurrentPageCountChanged -= this.GuideNoticeController.OnCurrentChanged;
        }

        private void OnNext()
        {
            var position = this.Rect.anchoredPosition;
            // Moving the content left by one step brings the next page into view.
            position.x -= this._defaultWidth + this._xspace;
            this.Rect.anchoredPosition = position;
            this.CurrentPageCount++;
        }

        private void OnPrev()
        {
            var position = this.Rect.anchoredPosition;
            position.x += this._defaultWidth + this._xspace;
            this.Rect.anchoredPosition = position;
            this.CurrentPageCount--;
        }

        private void OnClosed()
        {
            WindowManager.Instance.CloseWindow("GuideWindow", null);
        }

        private void OnPlay()
        {
            // Opens the window named by the context with LoadSceneMode.Single, then records the
            // guide as finished and saves it, so later openings start in the advanced guide with
            // Close always available.
            WindowManager.Instance.OpenWindow(this._context.NextWindowId, null, null, null, LoadSceneMode.Single);
            PlayerSettings.Instance.GuideFinish = true;
            PlayerSettings.Instance.SaveSettings();
        }

        private void OnWindowInited(object context)
        {
            this._context = context as GuideWindowContext;
        }

        private void OnLeft(float delta, float deltaTime)
        {
            // The swipe delta and time are ignored; any left swipe goes back one page unless
            // already on page 1.
            if (this._currentPageCount > 1)
            {
                this.OnPrev();
            }
        }

        private void OnRight(float delta, float deltaTime)
        {
            if (this._currentPageCount < this._maxPageCount)
            {
                this.OnNext();
            }
        }

        private void SwitchTo(GuideWindowType type)
        {
            // Cleared first so the Switch button carries only the handler that toggles to the
            // other guide, instead of stacking handlers.
            this.Switch.onClick.RemoveAllListeners();
            switch (type)
            {
                case GuideWindowType.AdvanceGuide:
                    this.CurrentGuide = this.AdvanceGuide;
                    this.Switch.onClick.AddListener(() => { this.SwitchTo(GuideWindowType.BasicGuide); });
                    this.Title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Guide_advancetitle");
                    this.SwitchTitle.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Guide_basicbutton");
                    break;
                case GuideWindowType.BasicGuide:
                    this.CurrentGuide = this.BasicGuide;
                    this.Switch.onClick.AddListener(() => { this.SwitchTo(GuideWindowType.AdvanceGuide); });
                    this.Title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Guide_basictitle");
                    this.SwitchTitle.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Guide_advancebutton");
                    break;
            }

            // The pages are the children of Viewport/Content under the chosen guide, and their
            // number becomes MaxPageCount.
            this.Rect = this.CurrentGuide.transform.Find("Viewport").Find("Content").GetComponent<RectTransform>();
            this.Rect.anchoredPosition = this._originRectPosition;
            // MaxPageCount is set before CurrentPageCount so the notice dots exist before one is
            // highlighted, and so the last-page check compares against the new count.
            this.MaxPageCount = this.Rect.transform.childCount;
            this.CurrentPageCount = 1;
        }
    }
}
