/*
 * Shows the death panel with the killer text, a respawn countdown and a marker at the respawn
 * point, and wires the respawn button to a message handler. ShowUI takes a DeadUIContext, fills
 * the texts from its PlayerRespawnRsp, binds the handler and shows a banner ad. Update then counts
 * the respawn time down and hides the panel and banner at zero. Awake keeps the first instance in
 * the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

using MeltaLin.Protocol;

using Assets.Code.Control;
using GoogleMobileAds;

public class DeadUIContext
{
    public PlayerRespawnRsp Message;
    public HeroMessageHandler MessageHandler;
}

public class DeadUIManager : MonoBehaviour
{
    public static DeadUIManager Instance = null;
    /// <summary>
    /// The countdown text is refreshed every 0.95 s, not every frame; _leftInterval holds the time
    /// left until the next refresh.
    /// </summary>
    private static float _interval = 0.95f;
  

    public Text DeadText;
    public Text RespawnCountDownText;
    public GameObject WatchAdPromptPanel;
    public Button RespawnButton;
    public GameObject AvatarIcon;
    public Vector2 RespawnPosition;

    private HeroMessageHandler _heroMessageHandler;
    private GoogleMobileAds.Api.BannerView _bannerView;

    private float _respawnTime;
    private float _leftInterval = _interval;

    public HeroMessageHandler HeroMessageHandler
    {
        get
        {
            return _heroMessageHandler;
        }
        // Removing all listeners first means a button press calls only the latest handler and adds
        // one manual respawn to the stats.
        private set
        {
            _heroMessageHandler = value;

            RespawnButton.onClick.RemoveAllListeners();
            RespawnButton.onClick.AddListener(() =>
            {
                _heroMessageHandler.SendRespawnImmediately();

                BattleStatsManager.Instance.ManualRespownCount += 1;
            });
        }
    }

    void Start()
    {
        HideUI();
    }

    void OnDestroy()
    {
        DeadUIManager.Instance = null;
    }

    public void SetDeadMessage(PlayerRespawnRsp message)
    {
        if (message == null)
        {
            Logger.LogWarning("respawn message is null");
            return;
        }

        // An empty KillerId picks the self-death text; otherwise the killer's name is formatted
        // into the localized template.
        if (message.KillInfo.KillerId != string.Empty)
        {
            string killerName = HeroManager.Instance.GetHeroName(message.KillInfo.KillerId);
            DeadText.text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("BNDW_DiePromptText"), killerName);
        }
        else
        {
            DeadText.text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("BNDW_DieBySelfPromptText"));
        }

        RespawnCountDownText.text = message.RespawnTime.ToString();
        RespawnPosition = new Vector2(message.RespawnPosition.X, message.RespawnPosition.Y);

        // The countdown in Update starts from this value; zero or less hides the panel on the next
        // frame.
        _respawnTime = message.RespawnTime;
    }

    void CheckRespawn()
    {
        
    }

    void Update()
    {
        if (this.gameObject.activeSelf)
        {

            // Clamping to 0 makes the text read "0", not a negative number, before the panel is
            // hidden.
            if (_respawnTime <= 0)
            {
                HideUI();

                _respawnTime = 0;
                RespawnCountDownText.text = _respawnTime.ToString("F0");
            }
            else
            {
                // The marker follows the respawn point's screen position every frame, so it stays
                // in place while the camera moves.
                AvatarIcon.transform.position = Camera.main.WorldToScreenPoint(RespawnPosition);

                _leftInterval -= Time.deltaTime;
                _respawnTime -= Time.deltaTime;

                // Starting at 5, the first refresh comes after 0.95 s and shows 4.05 as "4".
                if (_leftInterval <= 0)
                {
                    _leftInterval = _interval;
                    RespawnCountDownText.text = _respawnTime.ToString("F0");
                }
            }
        }
    }

    void Awake()
    {
        if (DeadUIManager.Instance == null)
        {
            DeadUIManager.Instance = this;
        }
    }

    public void ShowUI(object obj)
    {
        // obj must be a DeadUIContext; anything else gives null and the next line throws.
        var context = obj as DeadUIContext;
        SetDeadMessage(context.Message);
        HeroMessageHandler = context.MessageHandler;
        this.gameObject.SetActive(true);

        AdsManager.Instance.ShowBanner();
        // The ad prompt is hidden only when a video is still needed; otherwise it keeps its
        // current state.
        if (BattleStatsManager.Instance.NeedPlayAdsVideo)
        {
            WatchAdPromptPanel.SetActive(false);
        }
    }

    public void HideUI()
    {
        this.gameObject.SetActive(false);
        AdsManager.Instance.DestroyBanner();
    }

    /// <summary>
    /// Refreshes the message and handler without activating the panel or showing an ad.
    /// </summary>
    void OnWindowOpened(object obj)
    {
        var context = obj as DeadUIContext;
        SetDeadMessage(context.Message);
        HeroMessageHandler = context.MessageHandler;
    }

    void OnWindowClose()
    {
        
    }
}
