/*
 * Shows one lottery page per quality in a horizontal scroll snap, where page index
 * 0..MaxLotteryCount-1 maps to quality index+1. Setting CurrentIndex refreshes the cost and
 * description. It also decides, through CheckCollectionBy, whether the draw button or the
 * all-collected note is shown. CheckCollectionBy also marks full shapes and zeroes their drop
 * weights. A draw runs PlayerSettings.Lottery and then shows the gained hero through an
 * animation-event callback into GainPanelController. Every frame, page elements are scaled from
 * the content's scroll offset.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Settings;
using Assets.Core;
using Assets.Code.Settings.TemplateData;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class LotteryWindowController : MonoBehaviour {

    public Button QualityButton;

    public Text QualityText;
    public Text Descript;
    public Text AllCollectDescript;

    public GameObject GainedHero;
    public IconAvatarController AvatarController;
    public GainPanelController GainHeroController;

    public Transform MasterLevelTrans;
    public Transform GemTrans;

    public Transform CoinTrans;
    public Transform CurrentPanel;

    public HorizontalScrollSnap ScrollSnap;

    public RectTransform RectContent;

    public List<Image> ElementList = new List<Image>();

    /// <summary>
    /// Shared by all instances; it bounds CurrentIndex and the element scaling, so ElementList
    /// needs at least this many entries.
    /// </summary>
    public static int MaxLotteryCount = 3;

    /// <summary>
    /// Quality of the page on display, set by SetCurrentElement and read by UpdateUIStatus.
    /// </summary>
    private int _currentLottery;



    private float _xspace = 300.0f;
    public int CurrentIndex
    {
        set
        {
            // Out-of-range pages are clamped, e.g. 5 becomes 2, and the texts are refreshed even
            // when the index is unchanged.
            value = Mathf.Clamp(value, 0, MaxLotteryCount - 1);

            if (_currentIdx != value)
            {
                _currentIdx = value;
               
            }

            this.SetCurrentElement();
        }

        get
        {
            return _currentIdx;
        }
    }

    /// <summary>
    /// Starts at -1 so the first assignment in Start always counts as a change.
    /// </summary>
    private int _currentIdx = -1;
    private float _defaultX = 0.0f;
    // Use this for initialization
    void Start () {

        QualityButton.onClick.AddListener(() =>
        {
            this.OnQualitySelected();
        });

        // Assigned before the scroll snap is initialised, so the first page's cost and status are
        // filled in during Start.
        CurrentIndex = 0;

        // Both the page-changed and change-end events route to OnPageChange, which sets
        // CurrentIndex.
        ScrollSnap.OnSelectionPageChangedEvent.AddListener((arg0) =>
        {
            OnPageChange(arg0);
        });

        ScrollSnap.OnSelectionChangeEndEvent.AddListener((arg0) =>
        {
            OnPageChange(arg0);
        });


        ScrollSnap.InitialiseChildObjectsFromScene();
        ScrollSnap.UpdateLayout();      
        ScrollSnap.GoToScreen(CurrentIndex);

        _defaultX = RectContent.anchoredPosition.x;

        // All three qualities are checked on open, so shapes that are already full get a zero drop
        // weight before any draw.
        this.CheckCollectionBy(1);
        this.CheckCollectionBy(2);
        this.CheckCollectionBy(3);
    }

    private void OnDestroy()
    {
      
    }

    /// <summary>
    /// Last scroll offset that was processed; HandleMoveEvent rescales only when this changes.
    /// </summary>
    private float prevx = -1;
    private void Update()
    {
        this.HandleMoveEvent();
    }

    private void OnQualitySelected()
    {
        this.OnLottery((ItemQuality)(CurrentIndex+1));
    }

    private void OnLottery(ItemQuality quality)
    {
        List<SimpleItemNum> gainedList = null;
        // The draw itself happens in PlayerSettings.Lottery; the hero shown comes from the
        // animation event handled in OnHeroGained.
        PlayerSettings.Instance.Lottery((int)quality,out gainedList);
        AnimationEventManager.Instance.CheckAndExecuteAnimateEvent(this.OnHeroGained);
    }

    private void OnHeroGained(AnimateEvent ae)
    {

        // A null event means there is nothing to show, so the gain panel stays hidden.
        if (ae == null)
        {
            return;
        }
        var evt = ae as HeroCountAnimateEvent;

        int itemId = evt.ItemId;
        int itemType = evt.ItemType;

        GainedHero.SetActive(true);
        AvatarController.OnlyShowType(PartType.ShapeType);
        IconAvatarController.LoadAvatar(AvatarController, itemId, 1);

        // Product type 1 holds the shapes here, as it does in CheckCollectionBy.
        var productItem = ProductSetting.Instance.GetProduct(1, itemId);

        var itemInfo = TemplateDataManager.ItemTemplateManager.Get(productItem.ShapeInfo.ItemId);
        // The upgrade template for the shape's quality and current level supplies UpgradeNeedNum,
        // which becomes the y in the panel's x/y count.
        var upgradeInfo = TemplateDataManager.ShapeUpgradeTemplateManager.Get(productItem.ShapeInfo.Quality, productItem.Level);
        GainHeroInfo info = new GainHeroInfo()
        {
            HeroName = itemInfo.Name,
            Level = productItem.Level.ToString(),
            CurShapeCount = productItem.Count,
            MaxShapeCount = upgradeInfo.UpgradeNeedNum,
            Quality = productItem.ShapeInfo.Quality,
        };
        GainHeroController.UpdateInfo(info);
    }

    public void MoveToNextWindow()
    {
        WindowManager.Instance.OpenWindow(WindowManager.Instance.NextWindowId,null,null,null, UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }

    public void HideHeroGainedPanel()
    {
        GainedHero.SetActive(false);
        // Settings are saved on close, and the status is refreshed because the draw may have
        // completed the collection.
        PlayerSettings.Instance.SaveSettings();
        this.UpdateUIStatus();
    }

    private void SetCurrentElement()
    {
        var lotteryInfo = TemplateDataManager.LotteryInfoTemplateManager.GetByQuality(CurrentIndex + 1);
        // Only the first cost entry's amount is displayed.
        QualityText.text = lotteryInfo.Cost[0].Num.ToString();

        // Each quality gets a fixed description, and any quality other than 1 or 2 uses the third
        // one.
        if (lotteryInfo.Quality == 1)
        {
            Descript.text = "随机获取一个英雄";
        }
        else if (lotteryInfo.Quality == 2)
        {
            Descript.text = "随机获取一个<color=blue>稀有级</color>或更高级别英雄";
        }
        else
        {
            Descript.text = "随机获取一个<color=fuchsia>史诗级</color>英雄";
        }
       
        _currentLottery = lotteryInfo.Quality;

        this.UpdateUIStatus();
    }

    /// <summary>
    /// 检查当前品质是否收集完全
    /// </summary>
    private bool UpdateUIStatus()
    {
        bool collectionFull = this.CheckCollectionBy(_currentLottery);

        if (collectionFull)
        {
            QualityButton.gameObject.SetActive(false);
            AllCollectDescript.gameObject.SetActive(true);
        }
        else
        {
            QualityButton.gameObject.SetActive(true);
            AllCollectDescript.gameObject.SetActive(false);
        }

        return collectionFull;
    }

    /// <summary>
    /// 检查指定品质是否收集完全
    /// </summary>
    /// <param name="quality">品质</param>
    /// <returns>是否已满</returns>
    private bool CheckCollectionBy(int quality)
    {
        int totalCount = 0;
        int collectedCount = 0;
        var shapeInfos = ProductSetting.Instance.ProductTypeDictionary[1];

        // Remembers the most recent drop box tied to a full shape, or -1 if none is found.
        int fullWeightDropBoxId = -1; //检测到收集完全可将权重设置为0的DropBoxId，

        foreach (var shape in shapeInfos.Values)
        {
            if (shape.ShapeInfo.Quality == quality)
            {
                totalCount++;
                // A shape that is not yet full counts as collected only when it is owned and its
                // Count reaches UpgradeNeedNum for its current level. It is then marked full, and
                // its item weight is set to 0.
                if (!shape.IsFull)
                {

                    if (shape.IsOwned)
                    {
                        var level = shape.Level;
                        var upgradeInfo = TemplateDataManager.ShapeUpgradeTemplateManager.Get(shape.ShapeInfo.Quality, level);
                        if (upgradeInfo.UpgradeNeedNum <= shape.Count)
                        {
                            collectedCount++;
                            if (!shape.IsFull)
                            {
                                shape.IsFull = true;
                                fullWeightDropBoxId = GameSettings.DropManager.UpdateDropBoxItemWeight(shape.ShapeInfo.ItemId, 0);
                            }
                        }
                    }
                }
                else
                {
                    // A shape already marked full counts as collected, and its drop box is looked
                    // up so the whole bag can be zeroed below.
                    fullWeightDropBoxId = GameSettings.DropManager.GetDropBoxIdByItemId(shape.ShapeInfo.ItemId);
                    collectedCount++;
                }
            }
        }

        // When every shape of this quality is collected, the bag weight for the remembered drop
        // box is set to 0. With no shapes of this quality both counts are 0, so this branch runs
        // with the id still -1.
        if (totalCount == collectedCount)
        {
            //整个抽签集合已经收集完成，可以将权重设置为0；

            GameSettings.DropManager.UpdateDropBagItemWeight(fullWeightDropBoxId, 0);
        }

        return totalCount == collectedCount;


    }

    public void OnPageChange(int pageIndex)
    {
        CurrentIndex = pageIndex;
    }

    private void HandleMoveEvent()
    {
        // The content moves left as pages advance, so the negated x is the scroll distance, with
        // pages 300 units apart.
        float moveValue = -RectContent.anchoredPosition.x;
        // Integer division picks the page, e.g. 450 gives page 1; negative offsets clamp to page
        // 0.
        int idx = Mathf.Clamp((int)moveValue / 300,0,MaxLotteryCount - 1);

        if (Mathf.Approximately(moveValue, prevx) == false)
        {
            prevx = moveValue;
            int prevIdx = idx - 1;
            int nextIdx = idx + 1;

            float scale = 1.0f;
            if (prevIdx >= 0)
            {           
                // Scale is (3 - distance/300) * 0.5, clamped to [1, 1.2]. At an offset of 450 with
                // idx 1, page 0 is 450 away and gets 1.0, while pages 1 and 2 are 150 away and get
                // 1.2. Pages farther away keep their last scale.
                scale = Mathf.Clamp(((3.0f - Mathf.Abs(moveValue - prevIdx * 300) / 300.0f) * 0.5f), 1.0f, 1.2f);

                ElementList[prevIdx].gameObject.transform.localScale = new Vector3(scale,scale,1);
            }

            if (nextIdx <= MaxLotteryCount - 1)
            {
                scale = Mathf.Clamp(((3.0f - Mathf.Abs(nextIdx * 300 - moveValue) / 300.0f) * 0.5f), 1.0f, 1.2f);

                ElementList[nextIdx].gameObject.transform.localScale = new Vector3(scale, scale, 1);
            }

            scale = Mathf.Clamp(((3.0f - Mathf.Abs(moveValue - idx * 300) / 300.0f) * 0.5f),1.0f, 1.2f);
            ElementList[idx].gameObject.transform.localScale = new Vector3(scale, scale, 1);
        }

    }
}
