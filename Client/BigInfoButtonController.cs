/*
 * A grid button that shows an item's title, name, detail and icon. Each click flips IsClicked and
 * then notifies OnClickAction listeners. The list controllers that own it call ChangeWidth. At or
 * above the group's DefaultWidth the button expands, showing name, detail and highlight with the
 * avatar moved to the left. Below that it collapses to the title and a centred avatar. Start
 * caches the avatar rect and the slot background sprites, so it must run before ChangeWidth or
 * SetSelectedEnable.
 */
using Assets.Code.Settings;
using Code.Utils;
using UnityEngine;
using UnityEngine.UI;

public class BigInfoButtonController : MonoBehaviour {
    public Text Title;
    public Text Name;
    public Text Detail;
    public Image Avatar;
    public Image RandomIcon;
    public Image SelectedImage;
    public RectTransform LabelTitleBgRect;
    public RectTransform LabelHighLightBgRect;
    public LayoutElement MyLayout;
    /// <summary>
    /// Set by the controller that creates the button; ChangeWidth compares against its
    /// DefaultWidth.
    /// </summary>
    public MyGridLayoutGroup MyGroup;
    public int ItemId;
    public Image MainBg;
    public Image ExtendBg;
    private RectTransform rect;

    /// <summary>
    /// Flipped before OnClickAction fires, so handlers see the new state.
    /// </summary>
    public bool IsClicked = false;

    /// <summary>
    /// Static slot images shared by all buttons and loaded only by the first Start that finds them
    /// null.
    /// </summary>
    private static Image _mainSlot1;
    private static Image _mainSlot2;
    private static Image _extendSlot1;
    private static Image _extendSlot2;

    public event System.Action<BigInfoButtonController> OnClickAction;

    private void Start() {
        MyLayout = GetComponent<LayoutElement>();

        var btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            IsClicked = !IsClicked;
            if (OnClickAction != null) {
                OnClickAction(this);
            }
        });

        rect = Avatar.GetComponent<RectTransform>();

        RandomIcon.gameObject.SetActive(false);
        SelectedImage.gameObject.SetActive(false);

        if (_mainSlot1 == null) {
            _mainSlot1 = Resources.Load<Image>("Prefabs/UI/EquipWindow/MainSlot1");
        }

        if (_mainSlot2 == null) {
            _mainSlot2 = Resources.Load<Image>("Prefabs/UI/EquipWindow/MainSlot2");
        }

        if (_extendSlot1 == null) {
            _extendSlot1 = Resources.Load<Image>("Prefabs/UI/EquipWindow/ExtendSlot1");
        }

        if (_extendSlot2 == null) {
            _extendSlot2 = Resources.Load<Image>("Prefabs/UI/EquipWindow/ExtendSlot2");
        }
    }

    public void ChangeWidth(int width) {
        MyLayout.minWidth = width;
        var rectPos = rect.anchoredPosition;
        var titlePos = Title.transform.localPosition;

        // Example with an 80-wide avatar and width 400: the avatar x becomes 50 and the title x
        // becomes 50 - 200 = -150. The highlight gets width 400 - 100 = 300 and x = (100 - 400) /
        // 2 + 50 = -100.
        if (width >= MyGroup.DefaultWidth) {
            HideOrShow(true);
            rectPos.x = rect.sizeDelta.x / 2 + 10;
            // width / 2 is integer division, so an odd width such as 401 uses 200.
            titlePos.x = rectPos.x - width / 2;

            var bgSizeDelta = LabelHighLightBgRect.sizeDelta;
            var bgPos = LabelHighLightBgRect.anchoredPosition;
            bgSizeDelta.x = width - (rect.sizeDelta.x + 20);
            bgPos.x = (rect.sizeDelta.x + 20 - width) / 2 + rectPos.x;
            LabelHighLightBgRect.sizeDelta = bgSizeDelta;
            LabelHighLightBgRect.anchoredPosition = bgPos;
        } else {
            HideOrShow(false);
            // Centre of the collapsed cell, also by integer division: a width of 101 gives 50.
            rectPos.x = width / 2;
            titlePos.x = 0;
        }

        rect.anchoredPosition = rectPos;
        Title.transform.localPosition = titlePos;
    }

    public void HideOrShow(bool needHide) {
        // Quietly does nothing on buttons that lack any of these parts.
        if (Name == null || Detail == null || LabelHighLightBgRect == null) {
            return;
        }

        // true makes name, detail and highlight visible, and false hides them.
        Name.gameObject.SetActive(needHide);
        Detail.gameObject.SetActive(needHide);
        LabelHighLightBgRect.gameObject.SetActive(needHide);
    }

    public void UpdateUI(string title, string name, string detail, string image) {
        Title.text = title;
        Name.text = name;
        Detail.text = detail;
        // Loads an Image prefab under UI/Icon and takes its sprite.
        Avatar.sprite = Resources.Load<Image>("UI/Icon/" + image).sprite;
    }

    public void SetRandomEnable(bool enable) {
        RandomIcon.gameObject.SetActive(enable);
    }

    public void SetSelectedEnable(bool enable) {
        SelectedImage.gameObject.SetActive(enable);
        // Selected buttons use the second slot sprites, and unselected ones the first.
        if (enable) {
            MainBg.sprite = _mainSlot2.sprite;
            ExtendBg.sprite = _extendSlot2.sprite;
        } else {
            MainBg.sprite = _mainSlot1.sprite;
            ExtendBg.sprite = _extendSlot1.sprite;
        }
    }
}
