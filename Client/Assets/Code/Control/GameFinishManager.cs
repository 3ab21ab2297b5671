/*
 * Drives the end-of-battle results window. When the window opens, the GameFinishRsp passed to it
 * fills in the local player's rank, score, kills, deaths and coin texts. A chain of handlers then
 * steps GameFinishAnimator through ShowRank, MoveRank, ShowScore and ShowBest, then ShowDaily or
 * ShowMain, adding rank coins, score coins and ad coins along the way. _myRank, _myScore, _coin,
 * _rankCoin and AdsCoin are set once in OnGameFinish and read by the later steps, so the
 * window-init callback has to run first. Leaving goes through OnAgain, OnGoBack or OnLottery,
 * which choose nextWindow and close this window, and OnWindowAnimationEnd opens that scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Models;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Utils;
using Assets.Code.Views.FloatingWindow;
using Assets.Core;
using GoogleMobileAds.Api;
using MeltaLin.Protocol;
using Lidgren.Network;
using Newtonsoft.Json;
using ProtoBuf;
using Code.Views.Common;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils = Assets.Code.Utils.Utils;

namespace Assets.Code.Control
{
    /// <summary>
    /// Implementing IWindowAnimationHandler lets OnWindowBeginAnimationEnd start the result
    /// sequence and OnWindowAnimationEnd perform the scene switch chosen by nextWindow.
    /// </summary>
    public class GameFinishManager : MonoBehaviour, IWindowAnimationHandler
    {

        public String GoBackSceneName;
        public Text MyRankInfoText;
        public Text AdsCoinText;
        public Text CoinText;
        public Text EarnedCoinText;
        public Animator GameFinishAnimator;
        public Animator AdButtonAnimator;
        public GameObject AdButtonObject;
        public StartGameButton AgainButton;
        public Button BackButton;
        public Button ShareButton;
        public Text BestLabel;
        public Text NewBestLabel;
        public Text CurrentScore;
        public Text BestScore;

        public Button LotteryButton;
        public Image LotteryFg;

        public GameObject LeftToGoObject;
        public GameObject LotteryShownObject;

        public AudioClip WinAudioSource;

        public DailyTaskPanelController DailyTaskController;
        public FreeGiftPanel FreeGiftPanelController;

        public GameObject MaskPanel;

        public Text KillCount;
        public Text DeadCount;
        public Text RankCount;
        public Image MedalImage;

        public GameObject AnimationMask;

        public Text ExtraCoinText;
        public Text Formula;

        /// <summary>
        /// Rank and score of the local player, copied from the matching GameFinishRsp entry; they
        /// keep their previous values if no entry matches.
        /// </summary>
        private int _myRank;
        private int _myScore;
        /// <summary>
        /// Set once the main panel has finished showing; CheckLottery starts the lottery guide only
        /// after this is true.
        /// </summary>
        private bool _mainshown;
        private bool _isAlreadyShowedAd;
        /// <summary>
        /// Guards HandleReward so the ad coins are added at most once, even when several callbacks
        /// reach it.
        /// </summary>
        public bool IsAlreadyAdCoin;

        /// <summary>
        /// Three separate coin amounts: _rankCoin is added in OnShowRank, _coin in OnShowScoreEnd
        /// and AdsCoin in HandleReward.
        /// </summary>
        private int _coin;
        public int AdsCoin;
        private int _rankCoin;

        private Queue<Task> _dailyTaskList = new Queue<Task>();

        /// <summary>
        /// Scene opened by OnWindowAnimationEnd; each exit handler overwrites it, and it starts as
        /// the login window.
        /// </summary>
        private String nextWindow = "LoginWindow";

        // Use this for initialization
        void Awake()
        {
            // The window system hands its context object to OnWindowOpened, which expects a
            // GameFinishRsp.
            var windowInitializer = GetComponent<WindowContextInitializer>();
            windowInitializer.OnWindowInit += OnWindowOpened;

            //Add destroy hide UI list
            BattleCanvasController battleCanvasController = 
                GameObject.Find("BattleCanvas").gameObject.GetComponent<BattleCanvasController>();
            battleCanvasController.DestroyHideList();

            // Each button falls back to a lookup by child path when it is not assigned in the
            // Inspector; if the child is missing, .gameObject on the null result throws.
            if (AgainButton == null)
            {
                AgainButton =
                    this.transform.Find("bg/PlayAgainButton").gameObject.GetComponent<StartGameButton>();
            }
            AgainButton.onClick.AddListener((() =>
            {
                OnAgain();
            }));

            if (BackButton == null)
            {
                BackButton = this.transform.Find("bg/GoBackButton").gameObject.GetComponent<Button>();
            }
            BackButton.onClick.AddListener((() =>
            {
                OnGoBack();
            }));
            if (ShareButton == null)
            {
                ShareButton = this.transform.Find("ShareButton").gameObject.GetComponent<Button>();
            }
            ShareButton.onClick.AddListener((() =>
            {
                // Builds a floating tip whose Content2 and Content3 carry the share text,
                // formatted with _myScore, and the subject; the open callback reads them back from
                // the window's context and starts the screenshot share with the configured share
                // URL.
                ShareContentEvent shareContentEvent=new ShareContentEvent();
                string shareContent = string.Format(LanguageManager.Instance.GetTextValue("BNEW_ShareText"),_myScore);
                string shareSubject = LanguageManager.Instance.GetTextValue("BNEW_ShareSubject");
                Analytics.CustomEvent(shareContentEvent.EventName, shareContentEvent.GetContent());
                FloatingWindowContext floatingWindowContext = new FloatingWindowContext();
                floatingWindowContext.BackgroundType = FloatingWindowType.Gray;
                floatingWindowContext.Content = LanguageManager.Instance.GetTextValue("ShareFloatingTip");
                floatingWindowContext.Content2 = shareContent;
                floatingWindowContext.Content3 = shareSubject;
                floatingWindowContext.FloatingSpeed = 10;
                floatingWindowContext.WaitTimeOut = 2;
                WindowManager.Instance.OpenWindow("QuitFloatingWindow",null,(window, o) =>
                    {
                        var context = window.RawContext as FloatingWindowContext;
                        StartCoroutine( NativeShare.Instance.ShareScreenshotWithImage(context.Content3, context.Content2, GameSettings.ServerUrlConfig.ShareURL));
                    },
                    floatingWindowContext, LoadSceneMode.Additive);
            }));
            if (AdButtonObject == null)
            {
                AdButtonObject = transform.Find("bg/ButtonBg").gameObject;
            }
            if (AdButtonAnimator == null)
            {
                AdButtonAnimator = AdButtonObject.GetComponent<Animator>();
            }
            
            
            // All three subscriptions are removed in OnDestroy; PlayerSettings.Instance outlives
            // this window, so a leftover OnGoldChanged handler would keep calling CheckLottery on
            // this destroyed component.
            DailyTaskController.OnNoTask += OnTaskEnd;
            DailyTaskController.OnCompleteTask += OnShowTask;
            PlayerSettings.Instance.OnGoldChanged += CheckLottery;
            
            MaskPanel.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
            // Stops the battle before showing results: the camera listener stops, BattleEnd is
            // broadcast and the top bar opens on top of the current scene.
            if (BattleCameraController.Instance != null)
            {
                BattleCameraController.Instance.OnListenerStop();
            }
            GlobalEvent.Instance.SendEvent("BattleEnd", this);
            WindowManager.Instance.OpenWindow("TopBarWindow",null,null,null,LoadSceneMode.Additive);

            DeadUIManager.Instance.HideUI();
            GameEndEvent gameEndEvent=new GameEndEvent();
            gameEndEvent.DeadCount = BattleStatsManager.Instance.DeadCount;
            gameEndEvent.ManualRespownCount = BattleStatsManager.Instance.ManualRespownCount;
            gameEndEvent.Skill1Count = BattleStatsManager.Instance.Skill1Count;
            gameEndEvent.SKill2Count = BattleStatsManager.Instance.Skill2Count;
            Analytics.CustomEvent(gameEndEvent.EventName,gameEndEvent.GetContent());
            // In ManualUpdate mode ProCamera2D no longer updates on its own.
            if (Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance != null)
            {
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.UpdateType = Com.LuisPedroFonseca.ProCamera2D.UpdateType.ManualUpdate;
            }
            // _mainshown is still false here, so this only sets the progress bar and never starts
            // the lottery guide.
            CheckLottery(0);
            
            
            RuneController.RuneList.Clear();
            AnimationMask.SetActive(false);
        }

        public void OnDestroy()
        {
            DailyTaskController.OnNoTask -= OnTaskEnd;
            DailyTaskController.OnCompleteTask -= OnShowTask;
            PlayerSettings.Instance.OnGoldChanged -= CheckLottery;

        }

        /// <summary>
        /// Runs pending animation events, then asks the daily-task panel to check for finished
        /// tasks; that panel's OnCompleteTask and OnNoTask events are wired to OnShowTask and
        /// OnTaskEnd in Awake.
        /// </summary>
        IEnumerator DelayCallback(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            AnimationEventManager.Instance.CheckAndExecuteAnimateEvent(arg =>
            {
                DailyTaskController.CheckFinishTask();
            });
        }

        /// <summary>
        /// Final step when no daily task is left to show: enables the animation mask and plays
        /// ShowMain. With ads removed, the ad button is hidden, because OnAllAnimationDone grants
        /// the ad coins without it.
        /// </summary>
        public void OnTaskEnd()
        {
            AnimationMask.SetActive(true);
            GameFinishAnimator.SetTrigger("ShowMain");
            if (PlayerSettings.Instance.IsAdsRemoved)
            {
                AdButtonObject.SetActive(false);
            }
        }

        /// <summary>
        /// Marks the main panel as shown and re-checks the lottery so the guide can now appear,
        /// then ends the sequence.
        /// </summary>
        public void OnMainShownEnd()
        {
            _mainshown = true;
            CheckLottery(0);
            OnAllAnimationDone();
        }

        public void OnShowTask()
        {
            
            GameFinishAnimator.SetTrigger("ShowDaily");
        }

        /// <summary>
        /// Broadcasts BattleRoomEnter at once, but closes the window only after a one-second delay.
        /// </summary>
        public void OnAgain()
        {
            GlobalEvent.Instance.SendEvent("BattleRoomEnter", this);

            
            
            StartCoroutine(DelayTask(1.0f));
        }

        /// <summary>
        /// Closes the window, then selects BattleNet, which makes OnWindowAnimationEnd open it
        /// without reopening the top bar.
        /// </summary>
        IEnumerator DelayTask(float delay)
        {
            yield return new WaitForSeconds(delay);
            CloseMe();


            nextWindow = "BattleNet";
        }

        /// <summary>
        /// Reverts the battle-time settings and broadcasts BattleRoomQuit before returning to the
        /// login window; OnLottery does the same steps but targets the lottery window.
        /// </summary>
        public void OnGoBack()
        {
            GameSettings.RevertSettings();

            GlobalEvent.Instance.SendEvent("BattleRoomQuit", this);
            nextWindow = "LoginWindow";
            CloseMe();
        }

        public void OnLottery()
        {

            GameSettings.RevertSettings();
            GlobalEvent.Instance.SendEvent("BattleRoomQuit", this);
            nextWindow = "LotteryWindow";
            CloseMe();
        }

        /// <summary>
        /// Uses only the first InfoList entry whose PlayerId matches the local client; if none
        /// matches, no text is set.
        /// </summary>
        public void OnGameFinish(GameFinishRsp message)
        {
            foreach (var info in message.InfoList)
            {
                if (info.PlayerId == NetworkManager.Instance.Client.PlayerId)
                {
                    int point = info.Score;
                    _myRank = info.Rank;
                    _myScore = point;
                    _coin = info.GoldCoin;
                    AdsCoin = info.AdsGold;
                    _rankCoin = info.RankGold;


                    AdsCoinText.text = string.Format("+{0}", AdsCoin);
                    ExtraCoinText.text = AdsCoinText.text;

                    EarnedCoinText.text = _coin.ToString();
                    BestScore.text = PlayerSettings.Instance.BestScore.ToString();
                    BattleStatsManager.Instance.Score = point;
                    
                    // Counts each finished game in which the local player has an entry.
                    PlayerSettings.Instance.GameFinishCount++;
                    
                    // Only a strictly higher score replaces and saves the stored best; an equal or
                    // lower score shows the stored value instead.
                    if (PlayerSettings.Instance.BestScore < point)
                    {

                        BestScore.text =
                              string.Format("最新\n记录");
                        PlayerSettings.Instance.BestScore = point;
                        PlayerSettings.Instance.SaveSettings();
                        
                        
                    }
                    else
                    {
                        BestScore.text =
                            string.Format("最佳\n{0}",PlayerSettings.Instance.BestScore.ToString());                       
                    }
                    
                    CurrentScore.text = point.ToString();

                    RankCount.text = info.Rank.ToString();
                    KillCount.text = info.KillNum.ToString();
                    DeadCount.text = info.DeadNum.ToString();
                    // Shows the coin multiplier from a percent value: ExtraCoinPercent 50 gives 1
                    // + 50/100 = 1.5, written as x1.5 =.
                    Formula.text = string.Format("x{0} =", 1 + (float) info.ExtraCoinPercent / 100);


                    // Ranks 1 to 3 get their own medal and hide the rank number. Any rank of 4 or
                    // more shares Medal4 and keeps the number visible, e.g. rank 7 clamps to r =
                    // 4. A rank of 0 or below clamps to 1.
                    int r = Mathf.Clamp(info.Rank, 1, 4);
                    if (r < 4)
                    {
                        RankCount.enabled = false;
                    }
                    
                    // Loads the Medal{r} prefab under UI/GameEnd as an Image and copies its
                    // sprite.
                    MedalImage.sprite = Resources.Load<Image>("UI/GameEnd/Medal" + r).sprite;
                    break;
                }
            }


            // Hides every Hero-tagged object whether or not a matching entry was found.
            foreach (var hero in GameObject.FindGameObjectsWithTag("Hero"))
            {
                hero.SetActive(false);
            }
        }

        /// <summary>
        /// Plays the win sound for ranks up to 3 and adds the rank coins, then sets MoveRank once
        /// pending animation events have run.
        /// </summary>
        public void OnShowRank()
        {
            if (_myRank <= 3)
            {
                SoundManager.Instance.PlayEffect(WinAudioSource);
            }

            PlayerSettings.Instance.AddItem((int)ItemType.Coin, _rankCoin);
            AnimationEventManager.Instance.CheckAndExecuteAnimateEvent(arg =>
            {
                GameFinishAnimator.SetTrigger("MoveRank");
            });
        }

        /// <summary>
        /// Continues the sequence with ShowScore.
        /// </summary>
        public void OnMoveRankEnd()
        {
            GameFinishAnimator.SetTrigger("ShowScore");
        }

        /// <summary>
        /// Ends the sequence by releasing the animation mask; with ads removed, the ad coins are
        /// credited here without watching an ad.
        /// </summary>
        public void OnAllAnimationDone()
        {
            AnimationMask.SetActive(false);

            if (PlayerSettings.Instance.IsAdsRemoved)
            {
                HandleReward(this);
            }
            
        }

        public void OnShowRandomBox()
        {
            WindowManager.Instance.OpenWindow("EquipWindow",null,null,null,LoadSceneMode.Additive);
        }



        /// <summary>
        /// Logs the watch event, then requests a rewarded ad. Both callbacks call HandleReward. The
        /// second one first falls back to an interstitial when the rewarded ad failed to load, so
        /// the coins are still credited; HandleReward's flag stops them being added twice.
        /// </summary>
        public void ShowAds()
        {
            WatchAVEvent watchAVEvent = new WatchAVEvent();
            Analytics.CustomEvent(watchAVEvent.EventName,watchAVEvent.GetContent());
            if (_isAlreadyShowedAd)
            {
                return;
            }

            AdsManager.Instance.RequestReward(delegate(object obj, Reward reward)
            {
                HandleReward(this);
            }, true, true, delegate(Window arg1, object arg2)
            {
                if (AdsManager.Instance.RewardAdStatus == AdsManager.LoadStatus.LoadFailed)
                {
                    AdsManager.Instance.RequestInterstitialAndShow();
                }
                HandleReward(this);
            });
        }


        /// <summary>
        /// Gold 200 is the lottery threshold. Below it the bar shows progress: Gold 150 leaves 50
        /// to go and fills 1 - 50/200 = 0.75, and Clamp01 keeps the fill at 0 if Gold is negative.
        /// </summary>
        private void CheckLottery(int coin)
        {
            
            if (PlayerSettings.Instance.Gold >= 200)
            {
                LeftToGoObject.SetActive(false);
                LotteryShownObject.SetActive(true);
                LotteryButton.enabled = true;
                LotteryFg.fillAmount = 1;
                CoinText.text = "去抽奖";
                // Runs once, and only after the main panel is shown: moves the lottery button
                // under MaskPanel and saves GuideLotteryFinish so it does not repeat.
                if (!PlayerSettings.Instance.GuideLotteryFinish && _mainshown)
                {
                    MaskPanel.SetActive(true);
                    LotteryButton.transform.SetParent(MaskPanel.transform);
                    
                    PlayerSettings.Instance.GuideLotteryFinish = true;
                    PlayerSettings.Instance.SaveSettings();
                }
            }
            else
            {
                LeftToGoObject.SetActive(true);
                LotteryShownObject.SetActive(false);
                LotteryButton.enabled = false;
                CoinText.text = string.Format("还差{0}",200 - PlayerSettings.Instance.Gold);
                LotteryFg.fillAmount = Mathf.Clamp01(1 - (200 - PlayerSettings.Instance.Gold) / 200f);
            }
        }

        /// <summary>
        /// Credits AdsCoin, hides the ad button and runs pending animation events; later calls
        /// return at once because IsAlreadyAdCoin is set.
        /// </summary>
        private void HandleReward(GameFinishManager obj)
        {
            if (obj.IsAlreadyAdCoin)
            {
                return;
            }
            Logger.Log("The ad was successfully shown.");
            obj.IsAlreadyAdCoin = true;
            PlayerSettings.Instance.AddItem((int)ItemType.Coin, obj.AdsCoin);
           
            obj.AdButtonObject.SetActive(false);
            Logger.Log("Handle reward end");
            AnimationEventManager.Instance.CheckAndExecuteAnimateEvent();

        }

        /// <summary>
        /// The context must be a GameFinishRsp; otherwise the as-cast gives null, and OnGameFinish
        /// reads message.InfoList from it.
        /// </summary>
        private void OnWindowOpened(object obj)
        {
            GameFinishRsp message = obj as GameFinishRsp;
            
            OnGameFinish(message);
        }

        /// <summary>
        /// Runs when the window's opening animation ends: removes the banner ad and starts the
        /// result sequence with ShowRank.
        /// </summary>
        public void OnWindowBeginAnimationEnd()
        {
            Logger.Log("Begin animation end");

            AdsManager.Instance.DestroyBanner();
            GameFinishAnimator.SetTrigger("ShowRank");
        }

        /// <summary>
        /// Opens nextWindow as a single scene, replacing the current scenes; every target except
        /// BattleNet also gets the top bar reopened additively.
        /// </summary>
        public void OnWindowAnimationEnd()
        {
            
            WindowManager.Instance.OpenWindow(nextWindow,null,null,null,LoadSceneMode.Single);
            if (nextWindow !="BattleNet")
            {
                WindowManager.Instance.OpenWindow("TopBarWindow",null,null,null,LoadSceneMode.Additive);
            }
        }

        /// <summary>
        /// Starts the daily-task check through DelayCallback with no wait.
        /// </summary>
        public void OnShowBestEnd()
        {
            
            StartCoroutine(DelayCallback(0));
        }

        /// <summary>
        /// Credits the score coins, then plays ShowBest after pending animation events.
        /// </summary>
        public void OnShowScoreEnd()
        {
            PlayerSettings.Instance.AddItem((int)ItemType.Coin, _coin);
            AnimationEventManager.Instance.CheckAndExecuteAnimateEvent(arg =>
            {
                GameFinishAnimator.SetTrigger("ShowBest");
            });
            
        }

        /// <summary>
        /// Closes the top bar and this results window; the scene switch itself happens in
        /// OnWindowAnimationEnd.
        /// </summary>
        private void CloseMe()
        {
            WindowManager.Instance.CloseWindow("TopBarWindow");
            WindowManager.Instance.CloseWindow("BattleNetEndWindow");
        }

		
    }
}
