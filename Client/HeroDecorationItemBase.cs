/*
 * Shared base for decoration list items. It turns toggle changes into a click sound plus
 * background, label and buy-button updates, and it attaches to its scroll view controller through
 * the ControllerRef setter. Subclasses override the register hooks, OnClicked and
 * UpdateBackground.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroDecorationItemBase : MonoBehaviour
{
    public bool IsOwned;
    public Text Description;
    public Text CoinText;
    public Image Coin;
    public Image Background;
    public Image LabelBackground;
    public bool NeedHighlight;
    public Toggle ToggleButton;
    public Button BuyButton;
    public Text BuyCoin;
    /// <summary>
    /// Assigning a new controller stores it and then calls OnRegisterScrollView. Clearing it calls
    /// OnUnregisterScrollView while the old controller is still stored, so subclasses can
    /// unsubscribe. Assigning the current value does nothing.
    /// </summary>
    public DecorationScrollViewController ControllerRef
    {
        get
        {
            return _controller;
        }
        set
        {
            if (value != _controller)
            {
                if (value != null)
                {
                    _controller = value;
                    OnRegisterScrollView();
                }
                else
                {
                    OnUnregisterScrollView();
                    _controller = value;
                }
            }
        }
    }

    private DecorationScrollViewController _controller;
    /// <summary>
    /// Set only when the item starts highlighted. The first selection after that plays no sound.
    /// </summary>
    private bool isFirstClickSound;

    // Use this for initialization
    public virtual void Start()
    {
        ToggleButton.onValueChanged.AddListener(arg0 => OnClicked(arg0));
        if (NeedHighlight)
        {
            isFirstClickSound = true;
            this.GetComponent<Toggle>().isOn = true;
        }
        BuyButton.gameObject.SetActive(false);
    }
    public virtual void OnDestroy()
    {
        // Clearing through the setter runs OnUnregisterScrollView.
        ControllerRef = null;
    }
    public virtual void OnRegisterScrollView()
    {
    }
    public virtual void OnUnregisterScrollView()
    {
    }
    public virtual void OnClicked(bool selected)
    {
        if (selected)
        {
            if (isFirstClickSound)
            {
                isFirstClickSound = false;
                // Returning here also skips UpdateBackground for that first selection.
                return;
            }
            else
            {
                if (IsOwned)
                {
                    SoundManager.Instance.PlayEffect("Facelift");
                }
                else
                {
                    SoundManager.Instance.PlayEffect("NO");
                }
            }
        }
        UpdateBackground(selected);
    }

    /// <summary>
    /// When selected and unowned, it shows the buy button, copies the price from CoinText and hides
    /// the label background. When unselected, it always hides the buy button. Each call reloads a
    /// slot prefab to take its sprite.
    /// </summary>
    public virtual void UpdateBackground(bool selected)
    {
        LabelBackground.enabled = true;
        if (selected)
        {
            if (!IsOwned)
            {
                BuyButton.gameObject.SetActive(true);
                BuyCoin.text = CoinText.text;
                Background.sprite = (Resources.Load("Prefabs/UI/EquipWindow/DecorationSlot1") as GameObject).GetComponent<Image>().sprite;
                LabelBackground.enabled = false;
            }
            else
            {
                Background.sprite = (Resources.Load("Prefabs/UI/EquipWindow/DecorationSlot2") as GameObject).GetComponent<Image>().sprite;
            }
        }
        else
        {
            BuyButton.gameObject.SetActive(false);
            if (IsOwned)
            {
                Background.sprite = (Resources.Load("Prefabs/UI/EquipWindow/DecorationSlot3") as GameObject).GetComponent<Image>().sprite;
            }
            else
            {
                Background.sprite = (Resources.Load("Prefabs/UI/EquipWindow/DecorationSlot1") as GameObject).GetComponent<Image>().sprite;
            }
        }
    }
}
